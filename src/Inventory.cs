/*
 * The hotbar: an item code and a count per slot. Picking a slot holds its item; the press that
 * picked it follows the pointer until released, so it is not also taken as a tile action.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public string[] _items;
    public int[] _itemNumber;
    public Text[] _slotTexts;
    [HideInInspector]
    public bool _follow;
    [HideInInspector]
    public string _currentItem;
    [HideInInspector]
    public int _currentPosition;

    void Start()
    {
        InventoryData data = SaveSystem.LoadInventory(Load._newGame);
        if (data != null)
        {
            _items = data._items;
            _itemNumber = data._itemNumber;
        }
        _currentItem = _items[_currentPosition];
        UpdateSlots();
    }

    void Update()
    {
        if (_follow && !Input.GetMouseButton(0) && Input.touchCount < 1)
        {
            _follow = false;
        }
    }

    public void SelectSlot(int slot)
    {
        _currentPosition = slot;
        _currentItem = _items[slot];
        _follow = true;
    }

    public void UpdateSlots()
    {
        for (int k = 0; k < _slotTexts.Length; k++)
        {
            _slotTexts[k].text = _items[k] + " x" + _itemNumber[k];
        }
    }

    public void SaveData()
    {
        SaveSystem.SaveInventory(this, Load._newGame);
    }
}
