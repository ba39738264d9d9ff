/*
 * One square of the world, _position its origin cell; its tiles stand on its Tilemap in world cells.
 */
using System;
using UnityEngine;
using UnityEngine.Tilemaps;

public class Chunk : MonoBehaviour
{
    public TileInformation ti;
    public Generation g;
    public Tilemap _tilemap;
    public Vector3Int _position;

    /// <summary>
    /// The index in ti._tile of the tile at a cell relative to the origin, or -1 where it is empty.
    /// </summary>
    public int GetChunkTile(Vector3Int cell)
    {
        return Array.IndexOf(ti._tile, _tilemap.GetTile(_position + cell) as Tile);
    }

    public void SetChunkTile(Vector3Int cell, Tile tile)
    {
        _tilemap.SetTile(cell, tile);
    }

    public void SetChunkTile(Vector3Int cell)
    {
        _tilemap.SetTile(cell, null);
    }
}
