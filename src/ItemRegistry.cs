/*
 * The drop objects: _blocks[k] is what mining tile ti._tile[k] leaves under ItemsRoot.
 */
using UnityEngine;

public class ItemRegistry : MonoBehaviour
{
    public GameObject[] _blocks;
}
