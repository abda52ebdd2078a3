// SHELLS: placeholders for types that other files name in declarations; each is to be written
// (and moved out of this file) by the work that owns it.
namespace genkhord
{
    /// <summary> ScratchPad's chord item (ScratchPad work) </summary>
    public class ChordItem { }
    /// <summary> Graph's node (tool windows work) </summary>
    public class Node { }
}
