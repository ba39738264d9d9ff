/*
 * Runs the save-slot menu by choosing, for slot rows 1 to 3, between showing the slot's action
 * buttons and showing the create button. The choice depends on whether the slot's entry in
 * l._gameTexts equals "New Game". Update makes this choice once for slot 1, as soon as the first
 * slot text is filled in. openSettings(int) makes it again whenever another slot is picked. The
 * parameterless openSettings and openSettings2 set _settingsMenu to 1, and a coroutine puts it
 * back to 0 after a tenth of a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveSettings : MonoBehaviour
{
    public Load l;
    public SaveName sn;
    public Button _back;
    public GameObject _buttons;
    public GameObject _createButton;
    public GameObject _saveMenu;
    public GameObject _playMenuButtons;
    public GameObject _saveButton;

    public GameObject _checkButton;
    public GameObject _gameSelectionText;
    [HideInInspector] public int _button;
    [HideInInspector] public int _settings;
    [HideInInspector] public int _settingsMenu;

    /// <summary>
    /// Set to true once the first non-empty slot text has been handled, so the setup in Update runs
    /// a single time.
    /// </summary>
    private bool start;

    // Start is called before the first frame update
    void Start()
    {
        _buttons.SetActive(false);
        start = false;

        // Slot 1 is selected at first, and the static Load._newGame is set to match; the file
        // paths in SaveSystem and SunMovement are built from that number.
        _settings = 1;
        Load._newGame = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // While the first slot text is still empty the check simply repeats on the next frame.
        if (start == false && l._gameTexts[0] != "")
        {
            start = true;
            // Slot 1 already holds a game, so its buttons go on row y = 300, the same spot
            // openSettings(1) uses.
            if(l._gameTexts[0] != "New Game")
            {
                _buttons.SetActive(true);
                _createButton.SetActive(false);
                _buttons.transform.localPosition = new Vector3(1200, 300, 0);
                // Turning the menu off and straight back on fires its disable and enable callbacks
                // within this frame.
                _saveMenu.SetActive(false);
                _saveMenu.SetActive(true);
            }
            else
            {
                _createButton.SetActive(true);
                _createButton.transform.localPosition = new Vector3(1500, 300, -10);
            }
        }
    }

    /// <summary>
    /// Applies openSettings again to the slot stored in _settings, which starts at 1.
    /// </summary>
    public void openSetting()
    {
        openSettings(_settings);
    }

    /// <summary>
    /// i is the 1-based slot number; l._gameTexts is read at i - 1, so i = 0 throws an index error.
    /// Slots 1, 2 and 3 map to rows y = 300, 0 and -300. Any other value still switches the buttons
    /// on or off, but leaves their position unchanged.
    /// </summary>
    public void openSettings(int i)
    {
        _settings = i;
        // A saved slot gets the action buttons at x = 1200 and hides the create button.
        if(l._gameTexts[i-1] != "New Game")
        {
            _buttons.SetActive(true);
            _createButton.SetActive(false);
            _saveMenu.SetActive(true);
            if (i == 1)
            {
                _buttons.transform.localPosition = new Vector3(1200, 300, 0);
            }
            else if (i == 2)
            {
                _buttons.transform.localPosition = new Vector3(1200, 0, 0);
            }
            else if (i == 3)
            {
                _buttons.transform.localPosition = new Vector3(1200, -300, 0);
            }
        }
        else
        {
            _buttons.SetActive(false);
            _createButton.SetActive(true);
            // An empty slot gets the create button, placed at x = 1500 and z = -10 on the same row
            // heights.
            if (i == 1)
            {
                _createButton.transform.localPosition = new Vector3(1500, 300, -10);
            }
            else if (i == 2)
            {
                _createButton.transform.localPosition = new Vector3(1500, 0, -10);
            }
            else if (i == 3)
            {
                _createButton.transform.localPosition = new Vector3(1500, -300, -10);
            }
        }
    }

    /// <summary>
    /// Hides the player, the play-menu buttons, the selection text, the save menu, the save button
    /// and the back button, and shows the check button.
    /// </summary>
    public void openSettings() {
        l._player.SetActive(false);
        _playMenuButtons.SetActive(false);
        _gameSelectionText.SetActive(false);
        _saveMenu.SetActive(false);
        // Sets the rename flag on the SaveName component, which reads it.
        sn._renameActive = true;
        _checkButton.SetActive(true);
        _saveButton.SetActive(false);
        _back.gameObject.SetActive(false);
        _settingsMenu = 1;
        StartCoroutine(ClearSettingsMenu());
    }
    /// <summary>
    /// Shows the create button and raises the same short-lived _settingsMenu flag as
    /// openSettings().
    /// </summary>
    public void openSettings2()
    {
        _settingsMenu = 1;
        _createButton.SetActive(true);
        StartCoroutine(ClearSettingsMenu());
    }

    /// <summary>
    /// Waits 0.1 seconds of scaled time and then clears _settingsMenu. If openSettings runs twice
    /// in that window, both coroutines run, and the first one to finish clears the flag.
    /// </summary>
    IEnumerator ClearSettingsMenu()
    {
        yield return new WaitForSeconds(.1f);

        _settingsMenu = 0;
    }
}
