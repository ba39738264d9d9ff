/*
 * One part of the player's look: the colour button sets the part's colour and saves it for the
 * slot; Start shows the colour saved for it.
 */
using UnityEngine;

public class PlayerEditor : MonoBehaviour
{
    public SpriteRenderer _part;
    public string _saveName;
    public Color[] _colors;

    void Start()
    {
        PlayerLookData data = SaveSystem.LoadPlayerLook(_saveName, Load._newGame);
        if (data != null)
        {
            _part.color = new Color(data._color[0], data._color[1], data._color[2], data._color[3]);
        }
    }

    public void SetColor(int color)
    {
        _part.color = _colors[color];
        SaveSystem.SavePlayerLook(this, _saveName, Load._newGame);
    }
}
