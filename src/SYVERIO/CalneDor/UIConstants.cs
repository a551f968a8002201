/*
 * Holds the shared string keys and numeric limits the tuning UI looks up: settings and formula key
 * names, table control names, and inclusive min/max bounds per table. UIUtility maps a trimmed
 * table name to its bounds and reads or writes the chosen engine model under
 * TUNING_MODE_DEFAULT_NAME.
 */
namespace SYVERIO.CalneDor
{
    /// <summary>
    /// Every member is const, so its value is copied into the code that uses it at build time.
    /// </summary>
    public sealed class UIConstants
    {
        /// <summary>
        /// One digit after the decimal point; UIUtility rounds its decimal results to this many
        /// places.
        /// </summary>
        public const int decimalPlaces = 1;
        public const string TOOLTIP_ENABLE = "TOOLTIP_ENABLE_BOOLEAN";

        /// <summary>
        /// Key strings for the hotkey settings, one per edit kind, so percent, value and fixed-set
        /// edits each keep their own setting.
        /// </summary>
        public const string HOTKEY_INCREASE_DECREASE_PERCENT_NAME = "HOTKEY_INCREASE_DECREASE_PERCENT";
        public const string HOTKEY_INCREASE_DECREASE_VALUE_NAME = "HOTKEY_INCREASE_DECREASE_VALUE";
        public const string HOTKEY_SET_FIXED_NAME = "HOTKEY_SET_FIXED";
        /// <summary>
        /// A file name, not a setting key, unlike the names around it.
        /// </summary>
        public const string SHORTCUTS_DESCRIPTION_FILE_NAME = "ShortcutsDescription.rtf";

        public const string REALTIME_FILE_NAME = "REALTIME_FILE_NAME";

        #region Real-Time Functions (FORMULAS)
        /// <summary>
        /// Key strings for the real-time formula settings; each must stay distinct from the other
        /// keys so lookups do not collide.
        /// </summary>
        public const string RT_TPS_FUNCTION_NAME = "RT_TPS_FUNCTION";
        public const string RT_MAP_FUNCTION_NAME = "RT_MAP_FUNCTION";
        public const string RT_AIR_TEMP_FUNCTION_NAME = "RT_AIR_TEMP_FUNCTION";
        public const string RT_ENGINE_TEMP_FUNCTION_NAME = "RT_ENGINE_TEMP_FUNCTION";
        public const string RT_IGNITION_FINAL_FUNCTION_NAME = "RT_IGNITION_FINAL_FUNCTION";
        public const string RT_INJECTION_CORR_FUNCTION_NAME = "RT_INJECTION_CORR_FUNCTION";
        public const string RT_INJECTOR_DUTY_FUNCTION_NAME = "RT_INJECTOR_DUTY_FUNCTION";
        public const string RT_ENABLE_CUSTOM_FUNCTION_NAME = "RT_ENABLE_CUSTOM_FUNCTION";
        #endregion 

        #region Default Tuning Mode
        /// <summary>
        /// App settings key for the chosen engine model; UIUtility stores the model number as
        /// decimal text and reads it back with Int32.Parse.
        /// </summary>
        public const string TUNING_MODE_DEFAULT_NAME = "TUNING_MODE_DEFAULT";
        #endregion

        #region Graph Functions (FORMULAS)
        /// <summary>
        /// Keys for the graph formula settings; unlike the real-time set, this one has an O2 entry.
        /// </summary>
        public const string GRAPH_RPM_FUNCTION_NAME = "GRAPH_RPM_FUNCTION";
        public const string GRAPH_TPS_FUNCTION_NAME = "GRAPH_TPS_FUNCTION";
        public const string GRAPH_MAP_FUNCTION_NAME = "GRAPH_MAP_FUNCTION";
        public const string GRAPH_AIR_TEMP_FUNCTION_NAME = "GRAPH_AIR_TEMP_FUNCTION";
        public const string GRAPH_ENGINE_TEMP_FUNCTION_NAME = "GRAPH_ENGINE_TEMP_FUNCTION";
        public const string GRAPH_IGNITION_FINAL_FUNCTION_NAME = "GRAPH_IGNITION_FINAL_FUNCTION";
        public const string GRAPH_INJECTION_CORR_FUNCTION_NAME = "GRAPH_INJECTION_CORR_FUNCTION";
        public const string GRAPH_INJECTOR_DUTY_FUNCTION_NAME = "GRAPH_INJECTOR_DUTY_FUNCTION";
        public const string GRAPH_O2_FUNCTION_NAME = "GRAPH_O2_FUNCTION";
        public const string GRAPH_ENABLE_CUSTOM_FUNCTION_NAME = "GRAPH_ENABLE_CUSTOM_FUNCTION";
        #endregion 

        #region Grid Names
        /// <summary>
        /// These must match table control names exactly: getMaxValueForGrid and getMinValueForGrid
        /// compare a trimmed name case-sensitively, and a name not listed here gets 0 for both
        /// bounds.
        /// </summary>
        public const string FUEL1_GRID_NAME = "dgFuel11Grid";
        public const string IGNITION1_GRID_NAME = "dgIgnition1grid";
        public const string COOLANT_INJECTION_ENRICH_GRID_NAME = "dgCoolantInjectionEnrich";
        public const string COOLANT_IGNITION_COMP_GRID_NAME = "dgCoolantIgnitionComp";
        public const string AIRTEMP_INJECTION_GRID_NAME = "dgAirTempInjection";
        public const string AIRTEMP_IGNITION_COMP_GRID_NAME = "dgAirTempIgnitionComp";
        public const string BATT_INJECTOR_GRID_NAME = "dgBattInjector";
        public const string BATT_IGNITION_GRID_NAME = "dgBattIgnition";
        public const string IDLE_CONTROL_GRID_NAME = "dgIdleControl";
        public const string ACCEL_ENRICH_GRID_NAME = "dgAccelEnrich";
        public const string ALT_INJECTOR_CORR_GRID_NAME = "dgAltInjectionCorr";
        public const string ALT_IGNITION_CORR_GRID_NAME = "dgAltIgnitionCorr";
        #endregion

        # region Grid Value Validation
        /// <summary>
        /// Inclusive bounds used together by UIUtility.validateRange: a fuel value of 57 is stored
        /// as 50 and -3 as 0. Tables holding signed corrections allow negatives down to their MIN.
        /// </summary>
        public const int FUEL1_GRID_MAX = 50;
        public const int FUEL1_GRID_MIN = 0;
        public const int IGNITION1_GRID_MAX = 50;
        public const int IGNITION1_GRID_MIN = 0;
        public const int COOLANT_INJECTION_ENRICH_GRID_MAX = 127;
        public const int COOLANT_INJECTION_ENRICH_GRID_MIN = -127;
        public const int COOLANT_IGNITION_COMP_GRID_MAX = 127;
        public const int COOLANT_IGNITION_COMP_GRID_MIN = -127;
        public const int AIRTEMP_INJECTION_GRID_MAX = 127;
        public const int AIRTEMP_INJECTION_GRID_MIN = -127;
        public const int AIRTEMP_IGNITION_COMP_GRID_MAX = 127;
        public const int AIRTEMP_IGNITION_COMP_GRID_MIN = -127;
        public const int BATT_INJECTOR_GRID_MAX = 10;
        public const int BATT_INJECTOR_GRID_MIN = 0;
        public const int BATT_IGNITION_GRID_MAX = 10;
        public const int BATT_IGNITION_GRID_MIN = 0;
        public const int IDLE_CONTROL_GRID_MAX = 255;
        public const int IDLE_CONTROL_GRID_MIN = 0;
        public const int ACCEL_ENRICH_GRID_MAX = 100;
        public const int ACCEL_ENRICH_GRID_MIN = 0;
        public const int ALT_INJECTOR_CORR_GRID_MAX = 100;
        public const int ALT_INJECTOR_CORR_GRID_MIN = -100;
        public const int ALT_IGNITION_CORR_GRID_MAX = 100;
        public const int ALT_IGNITION_CORR_GRID_MIN = -100;

        #endregion
    }
}
