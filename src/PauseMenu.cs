/*
 * The pause button toggles _isPaused, which stops tile actions and light changes. The save button
 * writes the sun's time, the player, the inventory and every chunk under ChunkRoot.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public SunMovement sm;
    public PlayerMovement pm;
    public Inventory i;
    [HideInInspector]
    public bool _isPaused;

    public void Pause()
    {
        _isPaused = !_isPaused;
    }

    public void SaveGame()
    {
        sm.SaveData();
        pm.SaveData();
        i.SaveData();
        foreach (Transform chunk in GameObject.FindGameObjectWithTag("ChunkRoot").transform)
        {
            SaveSystem.SaveMap(chunk.GetComponent<Chunk>(), chunk.name, Load._newGame);
        }
    }
}
