/*
 * Makes the world at start: _chunksX by _chunksY chunks of _size tiles a side under ChunkRoot, the
 * top row above the ground (y >= 0). A chunk saved for this slot is read back; any other is filled from
 * TileInformation: tile k may stand where the depth (-y) lies between _depthMin[k] and _depthMax[k]
 * and the Perlin noise, scaled by _perlinSpeed[k] and shifted by the seed, reaches _perlinLevel[k];
 * the last tile that may stand there is placed. The seed is made and saved on the first start.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class Generation : MonoBehaviour
{
    public TileInformation ti;
    public int _size = 16;
    public int _chunksX = 4;
    public int _chunksY = 3;
    [HideInInspector]
    public int _seed;

    void Start()
    {
        MapData seed = SaveSystem.LoadSeed("seed", Load._newGame);
        if (seed != null)
        {
            _seed = seed._seed;
        }
        else
        {
            _seed = Random.Range(0, 10000);
            SaveSystem.SaveSeed(this, "seed", Load._newGame);
        }

        Transform chunkRoot = GameObject.FindGameObjectWithTag("ChunkRoot").transform;
        for (int x = -_chunksX / 2; x < _chunksX - _chunksX / 2; x++)
        {
            for (int y = 1 - _chunksY; y <= 0; y++)
            {
                GameObject go = new GameObject(x + "_" + y);
                go.transform.parent = chunkRoot;
                Chunk chunk = go.AddComponent<Chunk>();
                chunk._tilemap = go.AddComponent<Tilemap>();
                chunk.ti = ti;
                chunk.g = this;
                chunk._position = new Vector3Int(x * _size, y * _size, 0);

                MapData map = SaveSystem.LoadMap(go.name, Load._newGame);
                for (int k = 0; k < _size * _size; k++)
                {
                    Vector3Int cell = new Vector3Int(chunk._position.x + k % _size, chunk._position.y + k / _size, 0);
                    int tile = map != null ? map._map[k] : TileAt(cell);
                    if (tile >= 0)
                    {
                        chunk.SetChunkTile(cell, ti._tile[tile]);
                    }
                }
            }
        }
    }

    int TileAt(Vector3Int cell)
    {
        int tile = -1;
        for (int k = 0; k < ti._tile.Length; k++)
        {
            float noise = Mathf.PerlinNoise(cell.x * ti._perlinSpeed[k] + _seed, cell.y * ti._perlinSpeed[k] + _seed);
            if (-cell.y >= ti._depthMin[k] && -cell.y <= ti._depthMax[k] && noise >= ti._perlinLevel[k])
            {
                tile = k;
            }
        }
        return tile;
    }
}
