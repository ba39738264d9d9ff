/// <summary>
/// Hotbar save record: keeps Inventory's item code and count arrays themselves, not copies.
/// </summary>
[System.Serializable]
public class InventoryData
{
    public string[] _items;
    public int[] _itemNumber;

    public InventoryData(Inventory inventory)
    {
        _items = inventory._items;
        _itemNumber = inventory._itemNumber;
    }
}
