/// <summary>
/// Saved colour of one player part as r, g, b, a floats, read back in that order by
/// PlayerEditor.Start.
/// </summary>
[System.Serializable]
public class PlayerLookData
{
    public float[] _color;

    public PlayerLookData(PlayerEditor playerEditor)
    {
        UnityEngine.Color c = playerEditor._part.color;
        _color = new float[] { c.r, c.g, c.b, c.a };
    }
}
