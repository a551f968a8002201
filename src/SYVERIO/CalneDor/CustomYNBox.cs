namespace SYVERIO.CalneDor
{
    /// <summary>
    /// Modal Yes/No question in the program's own message box (CustomMessageBox), safe to call
    /// from any thread.
    /// </summary>
    public static class CustomYNBox
    {
        /// <summary>
        /// Returns true when the user answers Yes; No, Escape or closing the box give false.
        /// </summary>
        public static bool showBox(string message, string title)
        {
            return CustomMessageBox.ShowModal(() => new CustomMessageBox(message, title, true))
                == System.Windows.Forms.DialogResult.Yes;
        }
    }
}
