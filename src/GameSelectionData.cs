/// <summary>
/// Holds one slot's saved name, read from Load._gameTexts at Load._newGame minus one.
/// </summary>
[System.Serializable]
public class GameSelectionData
{
    public string _name;

    public GameSelectionData(Load load)
    {
        _name = load._gameTexts[Load._newGame - 1];
    }
}
