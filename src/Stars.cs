/*
 * Scatters star tiles over three tilemaps once, at Start. Each pass walks a grid from cell (0, 0)
 * to (_width, _height) inclusive and draws a whole number from 0 to 19 for each step. A 0 or 1
 * places a star, a 4 moves on to the next column, and any other value skips the next cell up. Each
 * tilemap gets its own tile and its own independent draws.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class Stars : MonoBehaviour
{
    public Tilemap _foreGround1;
    public Tilemap _foreGround2;
    public Tilemap _foreGround3;
    public Tile _star1;
    public Tile _star2;
    public Tile _star3;
    public float _height;
    public float _width;
    public bool _mainMenu;

    // Start is called before the first frame update
    void Start()
    {
        // In main-menu mode the inspector height is overridden with 70 before the grid is walked.
        if (_mainMenu)
        {
            _height = 70;
        }
        Generation();
    }

    void Generation()
    {
        for (int i = 0; i <= _width; i++)
        {
            for (int j = 0; j <= _height; j++)
            {
                // The integer overload of Random.Range returns 0 to 19, upper bound excluded, so
                // the float holds whole numbers and the equality tests are exact.
                float chance = Random.Range(0, 20);
                // Values 2, 3 and 5 to 19 (17 of 20) make j jump two cells instead of one.
                // Example: at j = 0 a draw of 7 sets j to 1, and the loop then moves on to j = 2.
                if (chance > 1 && chance != 4)
                {
                    j++;
                }
                else if (chance == 4)
                {
                    // Moving i here puts the rest of this column's cells into the next column; the
                    // outer loop's own i++ then skips that column.
                    i++;
                }
                else
                {
                    _foreGround1.SetTile(new Vector3Int(i, j, 0), _star1);
                }
            }
        }
        // The second and third passes repeat the walk with fresh draws, so the three star layers
        // differ.
        for (int i = 0; i <= _width; i++)
        {
            for (int j = 0; j <= _height; j++)
            {
                float chance = Random.Range(0, 20);
                if (chance > 1 && chance != 4)
                {
                    j++;
                }
                else if (chance == 4)
                {
                    i++;
                }
                else
                {
                    _foreGround2.SetTile(new Vector3Int(i, j, 0), _star2);
                }
            }
        }
        for (int i = 0; i <= _width; i++)
        {
            for (int j = 0; j <= _height; j++)
            {
                float chance = Random.Range(0, 20);
                if (chance > 1 && chance != 4)
                {
                    j++;
                }
                else if (chance == 4)
                {
                    i++;
                }
                else
                {
                    _foreGround3.SetTile(new Vector3Int(i, j, 0), _star3);
                }
            }
        }
    }
}
