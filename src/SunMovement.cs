/*
 * Moves the sun object around an ellipse each frame. _timeCounter advances by deltaTime × _speed,
 * then x = cos(counter) × _width and y = sin(counter) × _height. Outside the main scene, x is also
 * offset by the player's x. The counter is stored through SaveSystem's SunData, and at Start it is
 * restored for slot Load._newGame, so the sun resumes where it was.
 */
using System.IO;
using UnityEngine;

public class SunMovement : MonoBehaviour
{
    public GameObject _sun;
    public GameObject _player;
    public float _speed;
    public float _width;
    public float _height;
    public bool _mainScene;
    [HideInInspector]
    public float _publicSpeed;
    [HideInInspector]
    public float _timeCounter;
    private int _newGame;

    void Start()
    {
        _newGame = Load._newGame;
        // Checks the same path SaveSystem.SaveSunData writes to; the main scene never loads a
        // saved counter.
        if (File.Exists(Application.persistentDataPath + "/Sun" + _newGame + "/" + "sundata") == true && _mainScene == false)
        {
            LoadData();
        }
    }

    void Update()
    {
        MoveSun();
    }

    void MoveSun()
    {
        if (Input.GetKey(KeyCode.T))
        {
            // Holding T adds 0.1 to the counter each frame, on top of the normal advance.
            _timeCounter = _timeCounter + 0.1f;
        }
        // Example: with _speed 0.1, the counter gains 0.1 per second, so one full orbit of 2π
        // takes about 63 seconds.
        _timeCounter = _timeCounter + Time.deltaTime * _speed;
        _publicSpeed = _speed;
        float x, y, z;
        if (_mainScene == false)
        {
            // Example: at counter π/2, x equals the player's x and y equals _height, the top of
            // the arc.
            x = Mathf.Cos(_timeCounter) * _width + _player.transform.position.x;
            y = Mathf.Sin(_timeCounter) * _height;
            z = 0;
            _sun.transform.position = new Vector3(x, y, z);
        }
        else
        {
            x = Mathf.Cos(_timeCounter) * _width;
            y = Mathf.Sin(_timeCounter) * _height;
            z = 0;
            _sun.transform.position = new Vector3(x, y, z);
        }
    }

    public void SaveData()
    {
        SaveSystem.SaveSunData(this, _newGame);
    }

    /// <summary>
    /// Checks for the file again, so it can be called directly; when the file is missing, the
    /// counter is left unchanged.
    /// </summary>
    public void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + "/Sun" + _newGame + "/" + "sundata") == true)
        {
            SunData data = SaveSystem.LoadSunData(_newGame);

            _timeCounter = data._timeCounter;
        }
    }
}
