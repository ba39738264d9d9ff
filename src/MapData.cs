/*
 * What SaveSystem writes for the world: a chunk's tile indices (row by row from its origin), the
 * seed, or the start position.
 */
[System.Serializable]
public class MapData
{
    public int[] _map;
    public int _seed;
    public float[] _startPos;

    public MapData(Chunk chunk)
    {
        int size = chunk.g._size;
        _map = new int[size * size];
        for (int k = 0; k < _map.Length; k++)
        {
            _map[k] = chunk.GetChunkTile(new UnityEngine.Vector3Int(k % size, k / size, 0));
        }
    }

    public MapData(Generation generation)
    {
        _seed = generation._seed;
    }

    public MapData(LoadManager loadManager)
    {
        UnityEngine.Vector3 pos = loadManager._player.position;
        _startPos = new float[] { pos.x, pos.y, pos.z };
    }
}
