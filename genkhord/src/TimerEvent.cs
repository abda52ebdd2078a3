namespace genkhord
{
    /// <summary> Argument of BufferStream's TimerEventHandler </summary>
    public class TimerEvent
    {
    }
}
