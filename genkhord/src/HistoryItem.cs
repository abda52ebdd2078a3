namespace genkhord
{
    /// <summary> One chord of the main window's history: the button pressed </summary>
    public class HistoryItem
    {
        public int ButtonIndex;
    }
}
