/*
 * Holds five public arrays set outside this class: one array of Tile and four float arrays.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileInformation : MonoBehaviour
{
    public Tile[] _tile;
    public float[] _depthMin;
    public float[] _depthMax;
    public float[] _perlinSpeed;
    public float[] _perlinLevel;
}
