/// <summary>
/// Saved player position: the transform's x, y and z as three floats, read back by
/// PlayerMovement.Start.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public float[] _position;

    public PlayerData(PlayerMovement player)
    {
        UnityEngine.Vector3 pos = player.transform.position;
        _position = new float[] { pos.x, pos.y, pos.z };
    }
}
