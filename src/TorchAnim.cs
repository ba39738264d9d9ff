/*
 * Animates a torch. Every 0.2 seconds it hides every object in _anims and shows one picked at
 * random from indices not yet shown this round. It also alternately shrinks and grows the first
 * child's Light2D radius by a factor of 1.1. Once every index has been shown, clearAll refills the
 * pool of indices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class TorchAnim : MonoBehaviour
{
    public SunLight sl;
    public Light2D _torchLight;
    public List<GameObject> _anims = new List<GameObject>();
    private List<int> _nums = new List<int>();
    private float _time;
    private bool _low;

    private void Awake()
    {
        // The first child of this object must carry the Light2D that flickers.
        _torchLight = transform.GetChild(0).GetComponent<Light2D>();
    }

    void Update()
    {
        _time = _time + Time.deltaTime;
        // The timer is reset to 0 instead of being reduced by 0.2, so any time past the limit is
        // dropped.
        if (_time > 0.2)
        {
            _time = 0;
            // clearAll must come before the pick, since it refills _nums when it is empty; on the
            // first tick this is how the pool gets filled at all. If _anims is empty, the pool
            // stays empty and reading _nums[k] throws.
            clearAll();
            int k = Random.Range(0, _nums.Count);
            _anims[_nums[k]].SetActive(true);
            // Removing by value takes out the chosen index, because each index appears once.
            // Example: with 3 objects, each of 0, 1 and 2 is shown once before the pool refills.
            _nums.Remove(_nums[k]);
            if (_low == true)
            {
                _low = false;
                // Multiplying and dividing by 1.1 on alternate ticks brings the radius back to its
                // earlier value every 0.4 seconds, relative to whatever radius it had before.
                _torchLight.pointLightOuterRadius = _torchLight.pointLightOuterRadius * 1.1f;
            }
            else if (_low == false)
            {
                _low = true;
                _torchLight.pointLightOuterRadius = _torchLight.pointLightOuterRadius / 1.1f;
            }
        }
    }

    public void clearAll()
    {
        for (int i = 0; i < _anims.Count; i++)
        {
            _anims[i].SetActive(false);
        }
        if (_nums.Count < 1)
        {
            _nums = new List<int>();
            for (int i = 0; i < _anims.Count; i++)
            {
                _nums.Add(i);
            }
        }
    }
}
