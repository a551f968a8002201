namespace SYVERIO.CalneDor
{
    /// <summary>
    /// The bike models the UI can be labelled for; the number is stored as text under
    /// TUNING_MODE_DEFAULT, and -1 means no model has been chosen yet.
    /// </summary>
    public enum TuningMode
    {
        TUNING_MODE_NONE = -1,
        TUNING_MODE_RD0901_RD0601 = 0,
        TUNING_MODE_R15 = 1,
        TUNING_MODE_ENFIELD = 2,
        TUNING_MODE_Powertune = 3,
        TUNING_MODE_KTM_Duke = 4
    }
}
