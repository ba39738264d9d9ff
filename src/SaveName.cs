/*
 * Naming a slot: while _renameActive, the check button gives the selected slot the typed name,
 * saves it, and shows again the menu that SaveSettings.openSettings() hid.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveName : MonoBehaviour
{
    public Load l;
    public SaveSettings ss;
    public InputField _nameField;
    [HideInInspector]
    public bool _renameActive;

    public void Check()
    {
        if (_renameActive && _nameField.text != "")
        {
            _renameActive = false;
            Load._newGame = ss._settings;
            l._gameTexts[Load._newGame - 1] = _nameField.text;
            SaveSystem.SaveGameSelection(l, Load._newGame);

            l._player.SetActive(true);
            ss._playMenuButtons.SetActive(true);
            ss._gameSelectionText.SetActive(true);
            ss._saveMenu.SetActive(true);
            ss._checkButton.SetActive(false);
            ss._saveButton.SetActive(true);
            ss._back.gameObject.SetActive(true);
            ss.openSetting();
        }
    }
}
