namespace SYVERIO.CalneDor
{
    /// <summary>
    /// Load-input calibration shared between the main form and AutoCalibrationSetting: the idle
    /// control readings taken as minimum and maximum load, whether the input is auto-calibrated,
    /// and which channel feeds the load input.
    /// </summary>
    public static class TpsSetting
    {
        public static int minLoad;
        public static int maxLoad;
        public static int ChannelInputLoadSelector;
        public static bool autoCalibInput;
    }
}
