/*
 * The world's start position: a new world saves where the player stands; later starts put the
 * player and the camera there when the slot has no saved player.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    public Transform _player;
    public Transform _camera;

    void Start()
    {
        MapData data = SaveSystem.LoadCameraStartPos(Load._newGame);
        if (data == null)
        {
            SaveSystem.SaveCameraStartPos(this, Load._newGame);
        }
        else if (SaveSystem.LoadPlayer(Load._newGame) == null)
        {
            _player.position = new Vector3(data._startPos[0], data._startPos[1], data._startPos[2]);
            _camera.position = new Vector3(data._startPos[0], data._startPos[1], _camera.position.z);
        }
    }
}
