/*
 * Turns the pointer into tile edits each frame: a mouse click in PC mode, or else the first touch,
 * is converted to a world tile, the chunk holding it is found among the children of ChunkRoot, and
 * that chunk is read or written. The held item's code string picks the action: a first character
 * '1' places the tile indexed by its second digit, "20" mines, and "22" or "23" call axe or sword
 * animations on pa. Placing and mining both subtract one from the selected slot's count and
 * refresh the inventory slots.
 */
using System;
using UnityEngine;

public class BlockPlacement : MonoBehaviour
{
    /* Caches Game Systems */
    public Generation g;
    public TileInformation ti;
    public PlayerMovement pm;
    public Inventory i;
    public PauseMenu psm;
    public ItemRegistry ir;
    public PlayerAnims pa;

    /// <summary>
    /// While true, Update skips all tile actions.
    /// </summary>
    public bool _playMenu;

    [HideInInspector]
    public Vector3 _playerPos;
    /// <summary>
    /// Counts qualifying mining frames; shared by the mouse and touch paths and reset only when a
    /// tile breaks.
    /// </summary>
    private float _timer;
    private GameObject _itemsRoot;
    private GameObject _chunkRoot;
    private GameObject _player;

    /// <summary>
    /// Objects tagged ItemsRoot, ChunkRoot and Player must exist when this wakes, or the cached
    /// references are null and Update fails.
    /// </summary>
    private void Awake()
    {
        _itemsRoot = GameObject.FindGameObjectWithTag("ItemsRoot");
        _chunkRoot = GameObject.FindGameObjectWithTag("ChunkRoot");
        _player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
        _playerPos = _player.transform.position;
        // Lowered by one unit so the 2, 10 and 100 unit distance checks measure from there rather
        // than the player's pivot.
        _playerPos.y -= 1;
        
        if (!_playMenu && !i._follow)
        {
            blockPlacement();
        }
    }
    
    public void blockPlacement()
    {
        
        // PC mode reads the mouse and ignores any frame with a touch; otherwise the first touch
        // drives the actions, and frames without a touch do nothing.
        if (pm._pc) /* PC Version */
        {
            if (Input.touchCount < 1)
            {
                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                
                // Placing needs a '1' item, a non-zero stack, no pause and the cursor more than 2
                // units from _playerPos; GetMouseButton is true while held, so dragging fills each
                // empty tile crossed.
                if (Input.GetMouseButton(0) && i._currentItem[0] == '1' && i._itemNumber[i._currentPosition] > 0 && !psm._isPaused && Vector2.Distance(point, _playerPos) > 2f)
                {
                    // ScreenToWorldPoint keeps the camera's depth, so z is zeroed before the point
                    // is used.
                    point.z = 0;

                    // Math.Floor rather than a cast, so x = -0.5 maps to tile -1, not 0.
                    int tileX = (int)Math.Floor(point.x);
                    int tileY = (int)Math.Floor(point.y);
                    Vector3Int blockTilePos = new Vector3Int(tileX, tileY, 0);
                    
                    // Steps originX down to a multiple of g._size, the chunk origin; setting the
                    // counter to g._size acts as a break. With size 16, 37 becomes 32, and -3
                    // becomes -16 because C# % keeps the sign. The counter i shadows the Inventory
                    // field i only inside the loop.
                    int originX = tileX;
                    for (int i = 0; i < g._size; i++)
                    {
                        if (originX % g._size == 0)
                        {
                            i = g._size;
                        }
                        else
                        {
                            originX -= 1;
                        }
                    }

                    // Same snapping for y.
                    int originY = tileY;
                    for (int i = 0; i < g._size; i++)
                    {
                        if (originY % g._size == 0)
                        {
                            i = g._size;
                        }
                        else
                        {
                            originY -= 1;
                        }
                    }
                
                    // Every chunk under ChunkRoot is scanned and matched on its _position origin.
                    foreach (Transform child in _chunkRoot.transform)
                    {
                        Chunk chunk = child.GetComponent<Chunk>();

                        int chunkX = chunk._position.x;
                        int chunkY = chunk._position.y;
                        
                        // GetChunkTile takes coordinates relative to the chunk origin, 37 - 32 = 5
                        // in the example above; only a result of -1 allows placing.
                        if (chunkX == originX && chunkY == originY && chunk.GetChunkTile(new Vector3Int(blockTilePos.x - chunkX, blockTilePos.y - chunkY, 0)) == -1)
                        {
                            // Subtracting '0' turns the second character into its digit, so item
                            // "13" selects ti._tile[3]; only one digit is read.
                            int tileIndex = i._currentItem[1] - '0';

                            chunk.SetChunkTile(blockTilePos, ti._tile[tileIndex]);
                            
                            // The stack shrinks per placed tile, so the count check above stops
                            // placing once it reaches 0.
                            i._itemNumber[i._currentPosition] -= 1;
                            i.UpdateSlots();
                        }
                    }
                }  

                if (Input.GetMouseButton(0) && i._currentItem[0] == '2' && !psm._isPaused)
                {
                    if (i._currentItem == "20")
                    {
                        point.z = 0;

                        int tileX = (int)Math.Floor(point.x);
                        int tileY = (int)Math.Floor(point.y);
                        Vector3Int blockTilePos = new Vector3Int(tileX, tileY, 0);
                        
                        int originX = tileX;
                        for (int i = 0; i < g._size; i++)
                        {
                            if (originX % g._size == 0)
                            {
                                i = g._size;
                            }
                            else
                            {
                                originX -= 1;
                            }
                        }

                        int originY = tileY;
                        for (int i = 0; i < g._size; i++)
                        {
                            if (originY % g._size == 0)
                            {
                                i = g._size;
                            }
                            else
                            {
                                originY -= 1;
                            }
                        }

                        foreach (Transform child in _chunkRoot.transform)
                        {
                            Chunk chunk = child.GetComponent<Chunk>();
                            
                            int chunkX = chunk._position.x;
                            int chunkY = chunk._position.y;

                            if (chunkX == originX && chunkY == originY)
                            {
                                // Tests the cell against each tile index; only the j equal to the
                                // stored value passes, so a cell holding -1 never matches.
                                for (int j = 0; j < ti._tile.Length; j++)
                                {
                                    if (chunk.GetChunkTile(new Vector3Int(blockTilePos.x - chunkX, blockTilePos.y - chunkY, 0)) == j && !pa._block)
                                    {
                                        // Each qualifying frame adds 1 and calls PickAxeAnim; the
                                        // third pushes _timer past 2 and breaks the tile. Frames
                                        // with pa._block true are not counted.
                                        _timer += 1;
                                        pa.PickAxeAnim();

                                        if (_timer > 2)
                                        {
                                            _timer = 0;
                                            
                                            i._itemNumber[i._currentPosition] -= 1;
                                            i.UpdateSlots();
                                            // Called with only the position once mined; j still
                                            // holds the old tile's index, which picks the drop.
                                            chunk.SetChunkTile(blockTilePos);
                                            
                                            // ir._blocks needs an entry for every index in
                                            // ti._tile; the drop spawns at the cursor under
                                            // ItemsRoot.
                                            Instantiate(ir._blocks[j], point, transform.rotation, _itemsRoot.transform);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (i._currentItem == "22")
                    {
                        // Axe and sword only call their animation while the matching flag on pa is
                        // false; no tile is touched.
                        if (!pa._tree)
                        {
                            pa.AxeAnim();
                        }
                    }
                    else if (i._currentItem == "23")
                    {
                        if (!pa._sword)
                        {
                            pa.SwordAnim();
                        }
                    }
                }
            }
        }
        
        else if (Input.touchCount > 0) /* Mobile Version */
        {
            // touchCount > 0 guarantees index 0 exists; later touches are ignored.
            Touch touch = Input.GetTouch(0);
            Vector3 point = Camera.main.ScreenToWorldPoint(touch.position);
            
            // Touch placing needs no button and adds an upper bound: the touch must be between 2
            // and 100 units from _playerPos.
            if (i._currentItem[0] == '1' && i._itemNumber[i._currentPosition] > 0 && !psm._isPaused && Vector2.Distance(point, _playerPos) < 100f && Vector2.Distance(point, _playerPos) > 2f)
            {
                point.z = 0;

                int tileX = (int)Math.Floor(point.x);
                int tileY = (int)Math.Floor(point.y);
                Vector3Int blockTilePos = new Vector3Int(tileX, tileY, 0);
                
                // Same chunk-origin snapping as the mouse path.
                int originX = tileX;
                for (int i = 0; i < g._size; i++)
                {
                    if (originX % g._size == 0)
                    {
                        i = g._size;
                    }
                    else
                    {
                        originX -= 1;
                    }
                }

                int originY = tileY;
                for (int i = 0; i < g._size; i++)
                {
                    if (originY % g._size == 0)
                    {
                        i = g._size;
                    }
                    else
                    {
                        originY -= 1;
                    }
                }
            
                foreach (Transform child in _chunkRoot.transform)
                {
                    Chunk chunk = child.GetComponent<Chunk>();

                    int chunkX = chunk._position.x;
                    int chunkY = chunk._position.y;
                    
                    if (chunkX == originX && chunkY == originY && chunk.GetChunkTile(new Vector3Int(blockTilePos.x - chunkX, blockTilePos.y - chunkY, 0)) == -1)
                    {
                        // Same digit as the mouse path, via Convert.ToInt32 on a one-character
                        // string; a non-digit throws FormatException.
                        int tileIndex = Convert.ToInt32(new string(i._currentItem[1], 1));

                        chunk.SetChunkTile(blockTilePos, ti._tile[tileIndex]);
                        
                        i._itemNumber[i._currentPosition] -= 1;
                        i.UpdateSlots();
                    }
                }
            }  
            
            // Touch mining only reaches cells within 10 units of _playerPos.
            if (!psm._isPaused && Vector2.Distance(point, _playerPos) < 10f)
            {
                if (i._currentItem == "20")
                {
                    point.z = 0;

                    int tileX = (int)Math.Floor(point.x);
                    int tileY = (int)Math.Floor(point.y);
                    Vector3Int blockTilePos = new Vector3Int(tileX, tileY, 0);
                        
                    int originX = tileX;
                    for (int i = 0; i < g._size; i++)
                    {
                        if (originX % g._size == 0)
                        {
                            i = g._size;
                        }
                        else
                        {
                            originX -= 1;
                        }
                    }

                    int originY = tileY;
                    for (int i = 0; i < g._size; i++)
                    {
                        if (originY % g._size == 0)
                        {
                            i = g._size;
                        }
                        else
                        {
                            originY -= 1;
                        }
                    }

                    foreach (Transform child in _chunkRoot.transform)
                    {
                        Chunk chunk = child.GetComponent<Chunk>();
                            
                        int chunkX = chunk._position.x;
                        int chunkY = chunk._position.y;

                        if (chunkX == originX && chunkY == originY)
                        {
                            for (int j = 0; j < ti._tile.Length; j++)
                            {
                                // Same three-count rule as the mouse path, sharing _timer.
                                if (chunk.GetChunkTile(new Vector3Int(blockTilePos.x - chunkX, blockTilePos.y - chunkY, 0)) == j && !pa._block)
                                {
                                    _timer += 1;
                                    pa.PickAxeAnim();

                                    if (_timer > 2)
                                    {
                                        _timer = 0;
                                            
                                        i._itemNumber[i._currentPosition] -= 1;
                                        i.UpdateSlots();
                                        chunk.SetChunkTile(blockTilePos);
                                        
                                        // Unlike the mouse path, the drop spawns at the tile's
                                        // integer corner, not the raw touch point.
                                        Instantiate(ir._blocks[j], blockTilePos, transform.rotation, _itemsRoot.transform);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (i._currentItem == "22")
                {
                    if (!pa._tree)
                    {
                        pa.AxeAnim();
                    }
                }
                else if (i._currentItem == "23")
                {
                    if (!pa._sword)
                    {
                        pa.SwordAnim();
                    }
                }
            }
        }
    }
}
