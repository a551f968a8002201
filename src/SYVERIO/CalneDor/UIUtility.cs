/*
 * Provides one shared helper that applies table edits and stores the chosen engine model. A cell
 * edit passes the current value, the operand, a whole-number flag and the table's bounds from
 * getMaxValueForGrid and getMinValueForGrid into one of the inc/dec/set methods, which compute the
 * new value, truncate or round it, then clamp it through validateRange. The model is kept as an
 * integer string in the executable's appSettings; setConfiguredTuningMode writes it and updates
 * CurrentTuningMode, while the getters read it back and map it to display text or to that model's
 * ResourceManager. ResizeGrid rescales visible table columns in proportion when a grid's width
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CalneDor.Utils;
using System.Configuration;
using System.Reflection;
using System.Resources;

namespace SYVERIO.CalneDor
{
    /// <summary>
    /// Singleton: the constructor is private, so every caller shares the instance from GetInstance
    /// and with it CurrentTuningMode and GraphConfig.
    /// </summary>
    public class UIUtility
    {
        private static readonly Object syncObject = new Object();
        /// <summary>
        /// volatile, so a thread that sees a non-null reference outside the lock also sees the
        /// fully constructed object.
        /// </summary>
        private static volatile UIUtility _instance = null;
        private GraphConfiguration graphConfig;
        /// <summary>
        /// -1 until set through the property or setConfiguredTuningMode; nothing here loads it from
        /// the settings file.
        /// </summary>
        private int currentTuningMode = -1;

        /// <summary>
        /// One resource set per engine model, each opened by base name from the executing assembly;
        /// ResourceManager reads the resources on the first GetString, not here.
        /// </summary>
        private ResourceManager rmRD0901;
        private ResourceManager rmR15;        
        private ResourceManager rmEnfield;
        private ResourceManager rmPowerTune;
        private ResourceManager rmDuke;

        private UIUtility() {
            rmEnfield = new ResourceManager("SYVERIO.CalneDor.resources.enfield_resources_en", Assembly.GetExecutingAssembly());
            rmR15 = new ResourceManager("SYVERIO.CalneDor.resources.R15_resources_en", Assembly.GetExecutingAssembly());
            rmRD0901 = new ResourceManager("SYVERIO.CalneDor.resources.RD0901_resources_en", Assembly.GetExecutingAssembly());
            rmPowerTune = new ResourceManager("SYVERIO.CalneDor.resources.Powertune_resources_en", Assembly.GetExecutingAssembly());
            rmDuke = new ResourceManager("SYVERIO.CalneDor.resources.KTM_Duke_resources_en", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from building two instances.
        /// </summary>
        public static UIUtility GetInstance()
        {
            if (_instance == null)
            {
                lock (syncObject)
                {
                    if (_instance == null)
                    {
                        _instance = new UIUtility();
                    }
                }
            }
            return _instance;
        }

        public int CurrentTuningMode
        {
            get { return currentTuningMode; }
            set { currentTuningMode = value; }
        }

        /// <summary>
        /// Only stored here; no method in this class reads or sets it.
        /// </summary>
        public GraphConfiguration GraphConfig
        {
            get { return graphConfig; }
            set { graphConfig = value; }
        }

        /// <summary>
        /// Scales a by opVal percent: 20 up by 15 gives 20 + 3 = 23. With isWhole the int cast cuts
        /// toward zero (23.7 becomes 23, -2.5 becomes -2) and the int overload clamps; otherwise
        /// decimal.Round's default banker's rounding keeps one place (2.25 becomes 2.2) and the
        /// decimal overload clamps.
        /// </summary>
        public decimal incPercent(decimal a, decimal opVal, bool isWhole, int max, int min)
        {
            decimal newVal = a + (a * (opVal / 100));

            if (isWhole)
            {
                // The cast throws OverflowException if newVal lies outside the int range.
                return validateRange((int)newVal, max, min);
            }
            else
            {
                return validateRange(decimal.Round(newVal, UIConstants.decimalPlaces), max, min);
            }
        }

        /// <summary>
        /// Same steps as incPercent but subtracts: 20 down by 15 gives 17, and opVal 100 gives 0
        /// before clamping.
        /// </summary>
        public decimal decPercent(decimal a, decimal opVal, bool isWhole, int max, int min)
        {
            decimal newVal = a - (a * (opVal / 100));

            if (isWhole)
            {
                return validateRange((int)newVal, max, min);
            }
            else
            {
                return validateRange(decimal.Round(newVal, UIConstants.decimalPlaces), max, min);
            }
        }

        /// <summary>
        /// Adds opVal as an absolute amount: 48 + 5 = 53, which comes back as 50 on the fuel table.
        /// </summary>
        public decimal incVal(decimal a, decimal opVal, bool isWhole, int max, int min)
        {
            decimal newVal = a + (opVal);

            if (isWhole)
            {
                return validateRange((int)newVal, max, min);
            }
            else
            {
                return validateRange(decimal.Round(newVal, UIConstants.decimalPlaces), max, min);
            }
        }

        /// <summary>
        /// Subtracts opVal; on a table with minimum 0, 3 - 5 = -2 comes back as 0.
        /// </summary>
        public decimal decVal(decimal a, decimal opVal, bool isWhole, int max, int min)
        {
            decimal newVal = a - (opVal);

            if (isWhole)
            {
                return validateRange((int)newVal, max, min);
            }
            else
            {
                return validateRange(decimal.Round(newVal, UIConstants.decimalPlaces), max, min);
            }
        }

        /// <summary>
        /// Ignores the current cell value; opVal itself is truncated or rounded and clamped, so
        /// setting 300 on the idle table yields 255.
        /// </summary>
        public decimal setVal(decimal opVal, bool isWhole, int max, int min)
        {
            decimal newVal = opVal;

            if (isWhole)
            {
                return validateRange((int)newVal, max, min);
            }
            else
            {
                return validateRange(decimal.Round(newVal, UIConstants.decimalPlaces), max, min);
            }
        }

        /// <summary>
        /// Clamps to the inclusive range [min, max]; the final return 0 is never reached, because a
        /// value outside the range is either above max or below min.
        /// </summary>
        public int validateRange(int inVal, int max, int min)
        {
            if (inVal <= max && inVal >= min)
            {
                return inVal;
            }
            else if (inVal > max)
            {
                return (max);
            }
            else if (inVal < min)
            {
                return (min);
            }
            return 0;
        }

        /// <summary>
        /// Decimal counterpart used for non-whole edits; callers pass int bounds, which convert to
        /// decimal.
        /// </summary>
        public decimal validateRange(decimal inVal, decimal max, decimal min)
        {
            if (inVal <= max && inVal >= min)
            {
                return inVal;
            }
            else if (inVal > max)
            {
                return (max);
            }
            else if (inVal < min)
            {
                return (min);
            }
            return 0;
        }

        /// <summary>
        /// Looks the bound up by the trimmed grid name; a null name throws from Trim, and an
        /// unknown name returns 0, which together with the matching 0 minimum clamps every edit to
        /// 0.
        /// </summary>
        public int getMaxValueForGrid(string gridName)
        {
            switch (gridName.Trim())
            {
                case UIConstants.FUEL1_GRID_NAME: 
                    return UIConstants.FUEL1_GRID_MAX;

                case UIConstants.IGNITION1_GRID_NAME:
                    return UIConstants.IGNITION1_GRID_MAX;

                case UIConstants.COOLANT_INJECTION_ENRICH_GRID_NAME:
                    return UIConstants.COOLANT_INJECTION_ENRICH_GRID_MAX;

                case UIConstants.COOLANT_IGNITION_COMP_GRID_NAME: 
                    return UIConstants.COOLANT_IGNITION_COMP_GRID_MAX;

                case UIConstants.AIRTEMP_INJECTION_GRID_NAME: 
                    return UIConstants.AIRTEMP_INJECTION_GRID_MAX;
                
                case UIConstants.AIRTEMP_IGNITION_COMP_GRID_NAME: 
                    return UIConstants.AIRTEMP_IGNITION_COMP_GRID_MAX;

                case UIConstants.BATT_INJECTOR_GRID_NAME:
                    return UIConstants.BATT_INJECTOR_GRID_MAX;
                
                case UIConstants.BATT_IGNITION_GRID_NAME:
                    return UIConstants.BATT_IGNITION_GRID_MAX;

                case UIConstants.IDLE_CONTROL_GRID_NAME:
                    return UIConstants.IDLE_CONTROL_GRID_MAX;

                case UIConstants.ACCEL_ENRICH_GRID_NAME:
                    return UIConstants.ACCEL_ENRICH_GRID_MAX;

                case UIConstants.ALT_INJECTOR_CORR_GRID_NAME: 
                    return UIConstants.ALT_INJECTOR_CORR_GRID_MAX;
                
                case UIConstants.ALT_IGNITION_CORR_GRID_NAME:
                    return UIConstants.ALT_IGNITION_CORR_GRID_MAX;

            }
            return 0;

        }

        /// <summary>
        /// Mirror of getMaxValueForGrid; both must list the same names, or a table would get one
        /// real bound and one 0.
        /// </summary>
        public int getMinValueForGrid(string gridName)
        {
            switch (gridName.Trim())
            {
                case UIConstants.FUEL1_GRID_NAME:
                    return UIConstants.FUEL1_GRID_MIN;

                case UIConstants.IGNITION1_GRID_NAME:
                    return UIConstants.IGNITION1_GRID_MIN;

                case UIConstants.COOLANT_INJECTION_ENRICH_GRID_NAME:
                    return UIConstants.COOLANT_INJECTION_ENRICH_GRID_MIN;

                case UIConstants.COOLANT_IGNITION_COMP_GRID_NAME:
                    return UIConstants.COOLANT_IGNITION_COMP_GRID_MIN;

                case UIConstants.AIRTEMP_INJECTION_GRID_NAME:
                    return UIConstants.AIRTEMP_INJECTION_GRID_MIN;

                case UIConstants.AIRTEMP_IGNITION_COMP_GRID_NAME:
                    return UIConstants.AIRTEMP_IGNITION_COMP_GRID_MIN;

                case UIConstants.BATT_INJECTOR_GRID_NAME:
                    return UIConstants.BATT_INJECTOR_GRID_MIN;

                case UIConstants.BATT_IGNITION_GRID_NAME:
                    return UIConstants.BATT_IGNITION_GRID_MIN;

                case UIConstants.IDLE_CONTROL_GRID_NAME:
                    return UIConstants.IDLE_CONTROL_GRID_MIN;

                case UIConstants.ACCEL_ENRICH_GRID_NAME:
                    return UIConstants.ACCEL_ENRICH_GRID_MIN;

                case UIConstants.ALT_INJECTOR_CORR_GRID_NAME:
                    return UIConstants.ALT_INJECTOR_CORR_GRID_MIN;

                case UIConstants.ALT_IGNITION_CORR_GRID_NAME:
                    return UIConstants.ALT_IGNITION_CORR_GRID_MIN;

            }
            return 0;

        }
        /// <summary>
        /// prevWidth is the caller's record of the width at the last layout; 0 means none yet, so
        /// the first call only records the current width and changes nothing.
        /// </summary>
        public void ResizeGrid(DataGridView dataGrid, ref int prevWidth)
        {
            if (prevWidth == 0)
   	            prevWidth = dataGrid.Width;

            if (prevWidth != dataGrid.Width)
            {
                // w is the fixed overhead (vertical scrollbar, row headers and a 2-pixel margin)
                // that is left out of the scaling.
                int w = SystemInformation.VerticalScrollBarWidth + dataGrid.RowHeadersWidth + 2;
                // f is the new-to-old content width ratio in percent, in integer arithmetic: old
                // 500, new 720 and w 60 give 100*660/440 = 150.
                int f = (100 * (dataGrid.Width - w)) / (prevWidth - w);

                int newWidth;
                int allocatedWidth = 0;
                DataGridViewColumn last = null;

                for (int i = 0; i < dataGrid.ColumnCount; i++)
                {
                    if (dataGrid.Columns[i].Visible)
                    {
                        // Adding 50 before dividing by 100 rounds to the nearest pixel: a width of
                        // 81 at f 150 gives (12150+50)/100 = 122.
                        newWidth = ((dataGrid.Columns[i].Width * f) + 50) / 100;
                        dataGrid.Columns[i].Width = Math.Max(newWidth, dataGrid.Columns[i].MinimumWidth);
                        allocatedWidth += dataGrid.Columns[i].Width;
                        last = dataGrid.Columns[i];
                    }
                }

                if (last != null)
                {
                    // The last visible column takes whatever width is left, so rounding and
                    // minimum widths leave no gap or overflow: with width 720, w 60 and 640
                    // allocated including a 120-wide last column, it becomes 720-640+120-60 = 140.
                    newWidth = ((dataGrid.Width - allocatedWidth) + last.Width) - w;
                    last.Width = Math.Max(newWidth, last.MinimumWidth);

                    // prevWidth is only updated when some column is visible; with none, the next
                    // call still scales from the older width.
                    prevWidth = dataGrid.Width;
                }
            }
        }
        /// <summary>
        /// Returns the stored model number, or -1 when the value is empty, the key is missing (the
        /// null setting throws and is caught) or the text is not an integer. The number is not
        /// checked against TuningMode.
        /// </summary>
        public int getConfiguredTuningMode()
        {
            try
            {
                Configuration calnedorConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string deafultTuningModeValue = calnedorConfig.AppSettings.Settings[UIConstants.TUNING_MODE_DEFAULT_NAME].Value;
                if (deafultTuningModeValue.Length > 0)
                {
                    return Int32.Parse(deafultTuningModeValue);
                }
                else
                {
                    return -1;
                }

            }
            catch (System.Exception)
            {
                return -1;
            } 
        }
        /// <summary>
        /// Display text for a model; TUNING_MODE_NONE and unknown numbers give an empty string, and
        /// the Powertune text differs from the one in getConfiguredTuningModeString.
        /// </summary>
        public string getTuningModeString(int tuningMode)
        {
            switch (tuningMode)
            {
                case (int)TuningMode.TUNING_MODE_RD0901_RD0601:
                    return "RD0901/RD0601";
                case (int)TuningMode.TUNING_MODE_R15:
                    return "R15";
                case (int)TuningMode.TUNING_MODE_ENFIELD:
                    return "Enfield";
                case (int)TuningMode.TUNING_MODE_Powertune:
                    return "Power Tune";
                case (int)TuningMode.TUNING_MODE_KTM_Duke:
                    return "KTM-Duke";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Picks the ResourceManager for the model; any other number, including -1, reads the
        /// RD0901 resources. A key missing from the chosen set yields null.
        /// </summary>
        public string getResourceStringForKey(string key, int tuningMode) 
        {

            switch (tuningMode)
            {
                case (int)TuningMode.TUNING_MODE_RD0901_RD0601:
                    return rmRD0901.GetString(key);
                case (int)TuningMode.TUNING_MODE_R15:
                    return rmR15.GetString(key);
                case (int)TuningMode.TUNING_MODE_ENFIELD:
                    return rmEnfield.GetString(key);
                case (int)TuningMode.TUNING_MODE_Powertune:
                    return rmPowerTune.GetString(key);
                case (int)TuningMode.TUNING_MODE_KTM_Duke:
                    return rmDuke.GetString(key);
                default:
                    return rmRD0901.GetString(key);                    
            }
        }
        /// <summary>
        /// Unlike getConfiguredTuningMode, an empty value means RD0901/RD0601 rather than -1, any
        /// read or parse failure gives "Error", and a number with no case gives an empty string.
        /// </summary>
        public string getConfiguredTuningModeString()
        {
            try
            {
                Configuration calnedorConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                int tuningMode = (int)TuningMode.TUNING_MODE_RD0901_RD0601;
                string tuningModeStr = "";
                string deafultTuningModeValue = calnedorConfig.AppSettings.Settings[UIConstants.TUNING_MODE_DEFAULT_NAME].Value;
                if (deafultTuningModeValue.Length > 0)
                {
                    tuningMode = Int32.Parse(deafultTuningModeValue);
                }
                switch (tuningMode)
                {
                    case (int)TuningMode.TUNING_MODE_NONE:
                        tuningModeStr = "None";
                        break;
                    case (int)TuningMode.TUNING_MODE_RD0901_RD0601:
                        tuningModeStr = "RD0901/RD0601";
                        break;
                    case (int)TuningMode.TUNING_MODE_R15:
                        tuningModeStr = "R15";
                        break;
                    case (int)TuningMode.TUNING_MODE_ENFIELD:
                        tuningModeStr = "Enfield";
                        break;
                    case (int)TuningMode.TUNING_MODE_Powertune:
                        tuningModeStr = "Powertune";
                        break;
                    case (int)TuningMode.TUNING_MODE_KTM_Duke:
                        tuningModeStr = "KTM-Duke";
                        break;
                    default:
                        break;

                }
                return tuningModeStr;
            }
            catch (System.Exception)
            {
                return "Error";
            } 
        }
        /// <summary>
        /// Updates CurrentTuningMode before touching the file, so the in-memory mode changes even
        /// when saving fails; failures are swallowed with no signal to the caller.
        /// </summary>
        public void setConfiguredTuningMode(int defaultValue)
        {
            try
            {
                CurrentTuningMode = defaultValue;
                Configuration calnedorConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Removing first leaves the key holding only the new value instead of adding to an
                // existing entry.
                calnedorConfig.AppSettings.Settings.Remove(UIConstants.TUNING_MODE_DEFAULT_NAME);
                calnedorConfig.AppSettings.Settings.Add(UIConstants.TUNING_MODE_DEFAULT_NAME, defaultValue.ToString());
                calnedorConfig.Save();
                // Drops the cached appSettings section so later ConfigurationManager reads see the
                // saved value.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (System.Exception)
            {
            } 
        }
    }
}
