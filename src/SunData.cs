/*
 * Serializable record holding only the sun's _timeCounter, copied from a SunMovement when it is
 * built.
 */
using UnityEngine;

[System.Serializable]
public class SunData
{
    public float _timeCounter;


    public SunData(SunMovement sunMovement)
    {
        _timeCounter = sunMovement._timeCounter;
    }
}
