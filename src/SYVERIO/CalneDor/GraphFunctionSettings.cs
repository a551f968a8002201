/*
 * Edits the chart formulas (the GRAPH_* appSettings keys) and the switch that turns them on, like
 * RealtimeDataConfiguration does for the RT_* keys. loadFromConfiguration reads the keys into the
 * fields and then fills the controls; updateRealTimeConfiguration hands the fields to the charts
 * as UIUtility.GraphConfig; Save copies the controls into the fields, writes the keys to the
 * executable's configuration file and updates the charts. Formulas take the raw reading as x.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class GraphFunctionSettings : Form
    {
        private static readonly log4net.ILog logger =
                  log4net.LogManager.GetLogger(typeof(GraphFunctionSettings).Name);

        /// <summary>
        /// The formula keys; expressions[i] and formulaBoxes[i] belong to keys[i]. The first five
        /// are the ones GraphConfiguration evaluates.
        /// </summary>
        private static readonly string[] keys =
        {
            UIConstants.GRAPH_RPM_FUNCTION_NAME,
            UIConstants.GRAPH_TPS_FUNCTION_NAME,
            UIConstants.GRAPH_MAP_FUNCTION_NAME,
            UIConstants.GRAPH_AIR_TEMP_FUNCTION_NAME,
            UIConstants.GRAPH_ENGINE_TEMP_FUNCTION_NAME,
            UIConstants.GRAPH_IGNITION_FINAL_FUNCTION_NAME,
            UIConstants.GRAPH_INJECTION_CORR_FUNCTION_NAME,
            UIConstants.GRAPH_INJECTOR_DUTY_FUNCTION_NAME,
            UIConstants.GRAPH_O2_FUNCTION_NAME
        };
        private const int RPM = 0, TPS = 1, MAP = 2, AIR_TEMP = 3, ENGINE_TEMP = 4;

        /// <summary>
        /// The values last loaded or saved; updateRealTimeConfiguration reads only these.
        /// </summary>
        private readonly string[] expressions = new string[keys.Length];
        private bool isCustomFunctionEnabled;

        private readonly TextBox[] formulaBoxes;

        public GraphFunctionSettings()
        {
            InitializeComponent();
            formulaBoxes = new TextBox[]
            {
                txtRpmFunction, txtTpsFunction, txtMapFunction, txtAirTempFunction, txtEngineTempFunction,
                txtIgnitionFinalFunction, txtInjectionCorrFunction, txtInjectorDutyFunction, txtO2Function
            };
        }

        private void GraphFunctionSettings_Load(object sender, EventArgs e)
        {
            loadFromConfiguration();
        }

        /// <summary>
        /// Reads every key into the fields, then fills the controls. A missing formula key gives an
        /// empty formula; a missing or unreadable enable key gives false. The keys are read from
        /// the file as UIUtility reads its tuning mode, not from ConfigurationManager.AppSettings:
        /// under Mono, RefreshSection does not drop that cached copy, so a reopened dialog would
        /// show the values from before the last Save.
        /// </summary>
        public void loadFromConfiguration()
        {
            try
            {
                KeyValueConfigurationCollection settings =
                    ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                for (int i = 0; i < keys.Length; i++)
                {
                    expressions[i] = settings[keys[i]]?.Value;
                }
                bool.TryParse(settings[UIConstants.GRAPH_ENABLE_CUSTOM_FUNCTION_NAME]?.Value, out isCustomFunctionEnabled);

                for (int i = 0; i < keys.Length; i++)
                {
                    formulaBoxes[i].Text = expressions[i];
                }
                cbEnableFunctions.Checked = isCustomFunctionEnabled;
                setFormulaBoxesEnabled(isCustomFunctionEnabled);
            }
            catch (Exception er)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error loading graph configuration", er);
                CustomMessageBox.showBox("Error loading the graph settings", "Error");
            }
        }

        /// <summary>
        /// Gives the charts a new GraphConfiguration built from the fields.
        /// </summary>
        public void updateRealTimeConfiguration()
        {
            UIUtility.GetInstance().GraphConfig = new GraphConfiguration()
            {
                RpmFunction = expressions[RPM],
                TpsFunction = expressions[TPS],
                MapFunction = expressions[MAP],
                AirTempFunction = expressions[AIR_TEMP],
                EngineTempFunction = expressions[ENGINE_TEMP],
                EnableCustomFunction = isCustomFunctionEnabled
            };
        }

        /// <summary>
        /// On an error the dialog stays open and nothing is saved.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                for (int i = 0; i < keys.Length; i++)
                {
                    expressions[i] = formulaBoxes[i].Text;
                    configuration.AppSettings.Settings.Remove(keys[i]);
                    configuration.AppSettings.Settings.Add(keys[i], expressions[i]);
                }
                isCustomFunctionEnabled = cbEnableFunctions.Checked;
                configuration.AppSettings.Settings.Remove(UIConstants.GRAPH_ENABLE_CUSTOM_FUNCTION_NAME);
                configuration.AppSettings.Settings.Add(UIConstants.GRAPH_ENABLE_CUSTOM_FUNCTION_NAME, isCustomFunctionEnabled.ToString());

                updateRealTimeConfiguration();

                configuration.Save();
                ConfigurationManager.RefreshSection("appSettings");
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception er)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error saving graph configuration", er);
                CustomMessageBox.showBox("Error saving the graph settings", "Error");
            }
        }

        private void cbEnableFunctions_CheckedChanged(object sender, EventArgs e)
        {
            setFormulaBoxesEnabled(cbEnableFunctions.Checked);
        }

        private void setFormulaBoxesEnabled(bool enabled)
        {
            foreach (TextBox box in formulaBoxes)
            {
                box.Enabled = enabled;
            }
        }
    }
}
