/*
 * The menu's save slots: Start fills _gameTexts with each slot's saved name, or "New Game" where
 * it has none. Play starts the game scene in the selected slot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{
    /// <summary>
    /// The slot, from 1, that the game scene loads and saves.
    /// </summary>
    public static int _newGame;
    public SaveSettings ss;
    public GameObject _player;
    [HideInInspector]
    public string[] _gameTexts = { "", "", "" };

    void Start()
    {
        for (int k = 0; k < _gameTexts.Length; k++)
        {
            GameSelectionData data = SaveSystem.LoadGameSelection(k + 1);
            _gameTexts[k] = data != null ? data._name : "New Game";
        }
    }

    public void Play()
    {
        _newGame = ss._settings;
        SceneManager.LoadScene("Game");
    }
}
