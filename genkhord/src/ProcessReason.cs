namespace genkhord
{
    /// <summary>
    /// Values for the bass argument of MainForm.ClickChordButton: DontCare leaves the bass to the
    /// chord itself, as the -1 that the other callers pass does.
    /// </summary>
    public static class ProcessReason
    {
        public const int DontCare = -1;
    }
}
