// SHELLS: placeholders for types that other files name in declarations; each is to be written
// (and moved out of this file) by the work that owns it.
namespace genkhord
{
    /// <summary> A scale with its avoid tones (main window work) </summary>
    public class Scale { }
    /// <summary> One entry of the main window's chord history (main window work) </summary>
    public class HistoryItem { }
    /// <summary> Graph's node (tool windows work) </summary>
    public class Node { }
}
