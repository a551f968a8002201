namespace SYVERIO.CalneDor
{
    /// <summary>
    /// The main window's size, recorded at the end of its Load handler.
    /// </summary>
    public static class WindowDetails
    {
        public static int formWidth;
        public static int formHidth;
    }
}
