/*
 * Each frame, changes a global Light2D and the torch lights according to where the sun object sits
 * relative to the player. It uses SunMovement's _speed, _height and _width for this. Outside star
 * mode, the light dims while the sun is at or left of the player and torch radii grow; otherwise
 * it brightens and the torches shrink. Near the top of the arc both are reset. In star mode the
 * light rises and three star tilemaps are shown while the sun is well left of the player. When the
 * sun moves back to or right of the player, the light falls and the maps are hidden again. Start
 * picks the per-frame step sizes from the _pc and _mainMenu flags.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Tilemaps;

public class SunLight : MonoBehaviour
{
    public SunMovement sm;
    public PauseMenu psm;
    public PlayerMovement pm;
    public Stars s;
    public GameObject _sun;
    public GameObject _light;
    public TorchAnim ta;
    public GameObject _player;
    public Tilemap _foreGround1;
    public Tilemap _foreGround2;
    public Tilemap _foreGround3;
    public float darkLightIntensity;
    public bool _mainMenu;
    public bool _stars;
    public bool _pc;
    public float _startLightIntensity;
    /// <summary>
    /// _paused is copied from the pause menu each frame, and only outside the main menu.
    /// </summary>
    private bool _paused;
    /// <summary>
    /// _torchLight is the torch radius currently applied, and _addLight is how much it changes per
    /// frame.
    /// </summary>
    private float _torchLight;
    private float _addLight;

    void Start()
    {
        _paused = false;
        // All three star tilemaps start with their renderers turned off.
        _foreGround1.GetComponent<TilemapRenderer>().enabled = false;
        _foreGround2.GetComponent<TilemapRenderer>().enabled = false;
        _foreGround3.GetComponent<TilemapRenderer>().enabled = false;

        // With _pc set, intensity changes by _speed / 35 per frame and torches change by 0.8 ×
        // _speed. Example: _speed 0.5 gives about 0.014 intensity and 0.4 radius per frame.
        // Torches start with radius 0.1.
        if (_pc)
        {
            darkLightIntensity = 35;
            _addLight = sm._speed * 0.8f;
            _torchLight = _addLight;
            GameObject[] lights = GameObject.FindGameObjectsWithTag("TorchLight");
            foreach (GameObject l in lights)
            {
                l.GetComponent<Light2D>().pointLightOuterRadius = 0.1F;
            }
        }
        else if (_mainMenu == false && _pc == false)
        {
            darkLightIntensity = 10;
            _addLight = sm._speed * 2;
            _torchLight = _addLight;
            GameObject[] lights = GameObject.FindGameObjectsWithTag("TorchLight");
            foreach (GameObject l in lights)
            {
                l.GetComponent<Light2D>().pointLightOuterRadius = 2;
            }
        }
        else
        {
            // The main menu uses a divisor of 65 and sets up no torches, so _addLight stays 0.
            darkLightIntensity = 65;
        }
        // The global light always starts from _startLightIntensity, whatever the mode.
        _light.GetComponent<Light2D>().intensity = _startLightIntensity;
    }

    void Update()
    {
        Lighting();
    }

    void Lighting()
    {
        if (_mainMenu == false)
        {
            // psm is read only outside the main menu; in the menu, _paused keeps its false value
            // from Start.
            _paused = psm._isPaused;
        }

        Vector3 _sunPosition = _sun.transform.position;

        if (_stars == false)
        {
            // Changes happen only while the sun's y lies between -0.6 × _height and 0.6 × _height
            // (for _height 10, between -6 and 6, top bound included); outside that band the light
            // is left as it is.
            if (_sunPosition.y <= sm._height / 2 + sm._height / 10 && _sunPosition.y > sm._height / -2 - sm._height / 10)
            {
                Light2D _lightLevel = _light.GetComponent<Light2D>();

                // A difference of zero or less means the sun is at or left of the player.
                if (_sunPosition.x - _player.transform.position.x <= 0 && _paused == false)
                {
                    if (_lightLevel.intensity > 0.2)
                    {
                        // The step is per frame, not scaled by deltaTime. Because the check only
                        // looks at the value before subtracting, the intensity can end up one step
                        // below 0.2.
                        _lightLevel.intensity = _lightLevel.intensity - (sm._speed / darkLightIntensity);
                    }

                    // Torch radius grows by _addLight until it reaches 20, and can pass it by one
                    // step.
                    if (_mainMenu == false && _torchLight < 20)
                    {
                        _torchLight = _torchLight + _addLight;
                        UpdateTorchLights(_torchLight);
                    }
                }
                else if (_lightLevel.intensity < 1 && _paused == false)
                {
                    // While brightening, torch radius shrinks by _addLight each frame, with no
                    // lower bound.
                    _lightLevel.intensity = _lightLevel.intensity + (sm._speed / darkLightIntensity);
                    if (_mainMenu == false)
                    {
                        _torchLight = _torchLight - _addLight;
                        UpdateTorchLights(_torchLight);
                    }
                }
                // Above 0.4 × _height (y above 4 for _height 10), the resets below override
                // whatever the branches above did this frame. Intensity returns to the start value
                // and the torch radius to 2.
                if (_sunPosition.y > sm._height / 2 - sm._height / 10)
                {
                    _lightLevel.intensity = _startLightIntensity;

                    if (_mainMenu == false)
                    {
                        _torchLight = 2;
                        UpdateTorchLights(_torchLight);
                    }
                }
            }
        }

        else if (_stars == true)
        {
            if (_sunPosition.y <= sm._height / 2 + sm._height / 10 && _sunPosition.y > sm._height / -2 - sm._height / 10)
            {
                // Star mode waits until the sun is more than a tenth of _width left of the player;
                // for _width 20, that means a difference of -2 or less. Between -2 and 0, neither
                // branch runs.
                if (_sunPosition.x - _player.transform.position.x <= sm._width / -10 && _paused == false)
                {
                    _foreGround1.gameObject.SetActive(true);
                    _foreGround2.gameObject.SetActive(true);
                    _foreGround3.gameObject.SetActive(true);
                    Light2D _lightLevel = _light.GetComponent<Light2D>();
                    if (_lightLevel.intensity < 1.5f)
                    {
                        // Light rises by 1.5 × _speed / darkLightIntensity per frame and stops
                        // once it reaches 1.5, possibly after passing it by one step.
                        _lightLevel.intensity = _lightLevel.intensity + (sm._speed * 1.5f / darkLightIntensity);
                    }
                }
                else if (_sunPosition.x - _player.transform.position.x >= 0 && _paused == false)
                {
                    Light2D _lightLevel = _light.GetComponent<Light2D>();
                    // The drop has no floor of its own. The check below clamps the light back to
                    // the start intensity and hides the star maps.
                    _lightLevel.intensity = _lightLevel.intensity - (sm._speed * 1.5f / darkLightIntensity);
                    if (_lightLevel.intensity < _startLightIntensity)
                    {
                        _foreGround1.gameObject.SetActive(false);
                        _foreGround2.gameObject.SetActive(false);
                        _foreGround3.gameObject.SetActive(false);
                        _lightLevel.intensity = _startLightIntensity;
                    }
                    // In the menu, once the sun is above y = 0, the star renderers are also
                    // switched off.
                    if (_mainMenu == true && _sunPosition.y > 0)
                    {
                        _foreGround1.GetComponent<TilemapRenderer>().enabled = false;
                        _foreGround2.GetComponent<TilemapRenderer>().enabled = false;
                        _foreGround3.GetComponent<TilemapRenderer>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Searches for every object tagged "TorchLight" on each call and gives each one the same outer
    /// radius. Each of them must carry a Light2D.
    /// </summary>
    void UpdateTorchLights(float torchLight)
    {
        GameObject[] lights = GameObject.FindGameObjectsWithTag("TorchLight");
        foreach (GameObject l in lights)
        {
            l.GetComponent<Light2D>().pointLightOuterRadius = torchLight;
        }
    }
}
