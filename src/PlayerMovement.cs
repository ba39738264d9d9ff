/*
 * Moves the player sideways each frame: keys A and D in PC mode, the joystick otherwise, twice as
 * fast while sprinting. Starts at the position saved for the current slot.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Joystick _joystick;
    public float _speed = 5;
    public bool _pc;
    [HideInInspector]
    public bool _sprint;

    void Start()
    {
        PlayerData data = SaveSystem.LoadPlayer(Load._newGame);
        if (data != null)
        {
            transform.position = new Vector3(data._position[0], data._position[1], data._position[2]);
        }
    }

    void Update()
    {
        float move = _pc ? (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0) : _joystick.Horizontal;
        Vector3 pos = transform.position;
        pos.x += move * _speed * (_sprint ? 2 : 1) * Time.deltaTime;
        transform.position = pos;
    }

    public void SaveData()
    {
        SaveSystem.SavePlayer(this, Load._newGame);
    }
}
