namespace SYVERIO.CalneDor
{
    /// <summary>
    /// The modal warning shown before a firmware upgrade starts, safe to call from any thread.
    /// </summary>
    public static class FirmwareWarning
    {
        private const string Message =
            "The firmware upgrade replaces the firmware on the ECU.\n\n" +
            "Once started it must not be interrupted: do not disconnect the cable, switch off the " +
            "ignition or close the program until the upgrade reports that it has finished. An " +
            "interrupted upgrade can leave the ECU unable to run until its firmware is recovered.\n\n" +
            "Keep a copy of your current map, make sure the battery is charged, and use only a " +
            "firmware file meant for this ECU.\n\n" +
            "Start the firmware upgrade now?";

        /// <summary>
        /// Returns true when the user chooses to go on with the upgrade, false otherwise.
        /// </summary>
        public static bool showBox()
        {
            return CustomMessageBox.ShowModal(() => new CustomMessageBox(Message, "Firmware upgrade", true))
                == System.Windows.Forms.DialogResult.Yes;
        }
    }
}
