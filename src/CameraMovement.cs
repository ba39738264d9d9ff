/*
 * Starts the camera at the saved player position when the current slot has a save file, then eases
 * it toward the target plus offset each physics step.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float _smoothSpeed = 0.125f;
    public Vector3 _offset;
    public Transform target;

    private int _newGame;

    void Start()
    {
        _newGame = Load._newGame;
        
        if (System.IO.File.Exists(Application.persistentDataPath + "/Player" + _newGame + "/data"))
        {
            PlayerData data = SaveSystem.LoadPlayer(_newGame);
            
            Vector3 pos;
            pos.x = data._position[0];
            pos.y = data._position[1];
            pos.z = data._position[2] + 10;
            
            transform.position = pos;
        }
    }
    
    private void FixedUpdate()
    {
        Vector3 desiredPosition = target.position + _offset;
        // With 0.125 the camera closes an eighth of the remaining gap per step, approaching the
        // target without ever exactly reaching it.
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, _smoothSpeed);
        transform.position = smoothedPosition;
    }
}
