/*
 * A dialog that edits custom conversion formulas for seven engine readings, plus a switch that
 * turns them on or off. When the form loads, values are read from appSettings into private fields
 * and then copied into the text boxes. Save copies the controls back into the fields, writes each
 * one to the executable's configuration file and pushes a new RealTimeConfiguration to ECUManager.
 * The fields are the only state the loading, saving and pushing steps share, so each step must
 * fill them before the next one reads them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Dx.SDK;

namespace SYVERIO.CalneDor
{
    public partial class RealtimeDataConfiguration : Form
    {

        #region Logger
        /// <summary>
        /// The logger is named after the class's short name, not its full namespace-qualified name.
        /// </summary>
        private static readonly log4net.ILog logger =
                  log4net.LogManager.GetLogger(typeof(RealtimeDataConfiguration).Name);
        #endregion

        /// <summary>
        /// These fields hold the values last loaded or saved; updateRealTimeConfiguration reads
        /// only these fields, never the controls.
        /// </summary>
        private string tpsExpression;
        private string mapExpression;
        private string airTempExpression;
        private string engineTempExpression;
        private string iginitionFinalExpression;
        private string injectionCorrectedExpression;
        private string injectorDutyExpression;
        private bool isCustomFunctionEnabled;

        public RealtimeDataConfiguration()
        {
            InitializeComponent();
        }

        #region Getters and setters
        /// <summary>
        /// The setters change only the backing fields. The Load event overwrites them from
        /// configuration, and Save overwrites them from the text boxes, so values set before the
        /// form is shown do not survive.
        /// </summary>
        public string TpsExpression
        {
            get { return tpsExpression; }
            set { tpsExpression = value; }
        }

        public string MapExpression
        {
            get { return mapExpression; }
            set { mapExpression = value; }
        }

        public string AirTempExpression
        {
            get { return airTempExpression; }
            set { airTempExpression = value; }
        }

        public string EngineTempExpression
        {
            get { return engineTempExpression; }
            set { engineTempExpression = value; }
        }

        public string IginitionFinalExpression
        {
            get { return iginitionFinalExpression; }
            set { iginitionFinalExpression = value; }
        }

        public string InjectionCorrectedExpression
        {
            get { return injectionCorrectedExpression; }
            set { injectionCorrectedExpression = value; }
        }

        public string InjectorDutyExpression
        {
            get { return injectorDutyExpression; }
            set { injectorDutyExpression = value; }
        }

        public bool IsCustomFunctionEnabled
        {
            get { return isCustomFunctionEnabled; }
            set { isCustomFunctionEnabled = value; }
        }

        
        #endregion
        /// <summary>
        /// Each setting is copied from its control into its field and then written under a fixed
        /// RT_ key. The manager is updated next, and the file is written after that. The dialog
        /// closes only when every step succeeds; on an exception the error is logged, a message is
        /// shown and the dialog stays open.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // ConfigurationUserLevel.None opens the application's own executable configuration
                // rather than a per-user file.
                System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                tpsExpression = txtTpsFunction.Text;
                // Removing the key first means Add creates a fresh entry holding only the new
                // text; Remove does nothing when the key is absent.
                configuration.AppSettings.Settings.Remove("RT_TPS_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_TPS_FUNCTION", tpsExpression);
                
                mapExpression = txtMapFunction.Text;
                configuration.AppSettings.Settings.Remove("RT_MAP_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_MAP_FUNCTION", mapExpression);

                airTempExpression = txtAirTempFunction.Text;
                configuration.AppSettings.Settings.Remove("RT_AIR_TEMP_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_AIR_TEMP_FUNCTION", airTempExpression);

                engineTempExpression = txtEngineTempFunction.Text;
                configuration.AppSettings.Settings.Remove("RT_ENGINE_TEMP_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_ENGINE_TEMP_FUNCTION", engineTempExpression);

                iginitionFinalExpression = txtIgnitionFinalFunction.Text;
                configuration.AppSettings.Settings.Remove("RT_IGNITION_FINAL_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_IGNITION_FINAL_FUNCTION", iginitionFinalExpression);

                injectionCorrectedExpression = txtInjectionCorrFunction.Text;
                configuration.AppSettings.Settings.Remove("RT_INJECTION_CORR_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_INJECTION_CORR_FUNCTION", injectionCorrectedExpression);

                injectorDutyExpression = txtInjectorDutyFunction.Text;
                configuration.AppSettings.Settings.Remove("RT_INJECTOR_DUTY_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_INJECTOR_DUTY_FUNCTION", injectorDutyExpression);

                // bool.ToString writes "True" or "False", which Boolean.TryParse in
                // loadFromConfiguration accepts when the dialog is next opened.
                isCustomFunctionEnabled = cbEnableFunctions.Checked;
                configuration.AppSettings.Settings.Remove("RT_ENABLE_CUSTOM_FUNCTION");
                configuration.AppSettings.Settings.Add("RT_ENABLE_CUSTOM_FUNCTION", isCustomFunctionEnabled.ToString());

                // This call must come after all the fields are assigned, because it builds the
                // manager's configuration from the fields. It catches its own exceptions, so the
                // file is still saved even if this update fails.
                updateRealTimeConfiguration();

                configuration.Save();
                // Without the refresh, later ConfigurationManager.AppSettings reads would return
                // the cached values from before this save.
                ConfigurationManager.RefreshSection("appSettings");
                this.Close();
            }
            catch (Exception er)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error saving realtime configuration",er);
                MessageBox.Show("Error saving the configuration");
            }
        }

        /// <summary>
        /// Builds a new RealTimeConfiguration from the current fields, wrapping each formula string
        /// in its own RealTimeFunction. Because it is public, a caller can push whatever the fields
        /// hold without going through Save.
        /// </summary>
        public void updateRealTimeConfiguration()
        {
            try
            {
                RealTimeConfiguration realTimeConfig = new RealTimeConfiguration();

                realTimeConfig.TpsFunction = new RealTimeFunction()
                {
                    Expression = this.tpsExpression
                };
                realTimeConfig.MapFunction = new RealTimeFunction()
                {
                    Expression = this.mapExpression
                };
                realTimeConfig.AirTempFunction = new RealTimeFunction()
                {
                    Expression = this.airTempExpression
                };
                realTimeConfig.EngineTempFunction = new RealTimeFunction()
                {
                    Expression = this.engineTempExpression
                };
                realTimeConfig.IgnitionFinalFunction = new RealTimeFunction()
                {
                    Expression = this.iginitionFinalExpression
                };
                realTimeConfig.InjectionCorrectedFunction = new RealTimeFunction()
                {
                    Expression = this.injectionCorrectedExpression
                };
                realTimeConfig.InjectorDutyFunction = new RealTimeFunction()
                {
                    Expression = this.injectorDutyExpression
                };
                realTimeConfig.EnableCustomFunctions = this.isCustomFunctionEnabled;
                // The whole configuration object is replaced rather than changed in place.
                ECUManager.Instance.ConfigHandler.RealTimeConfig = realTimeConfig;
            }
            catch (Exception)
            {
                // Failures are reported here and not rethrown, so btnSave_Click carries on and
                // saves the file.
                if (logger.IsErrorEnabled)
                    logger.Error("Error updating realtime configuration");
                MessageBox.Show("Error updating realtime configuration");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void RealtimeDataConfiguration_Load(object sender, EventArgs e)
        {
            loadFromConfiguration();
        }

        /// <summary>
        /// Reads every setting into the fields and only then fills the controls, so a read failure
        /// leaves the controls unchanged.
        /// </summary>
        public void loadFromConfiguration()
        {
            try
            {
                // A key missing from appSettings yields null, which loadScreen turns into an empty
                // text box. The keys are read from the file that Save writes, since under Mono
                // RefreshSection leaves ConfigurationManager.AppSettings as it was before the save.
                KeyValueConfigurationCollection appSettings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                this.tpsExpression = appSettings["RT_TPS_FUNCTION"]?.Value;
                this.mapExpression = appSettings["RT_MAP_FUNCTION"]?.Value;
                this.airTempExpression = appSettings["RT_AIR_TEMP_FUNCTION"]?.Value;
                this.engineTempExpression = appSettings["RT_ENGINE_TEMP_FUNCTION"]?.Value;
                this.iginitionFinalExpression = appSettings["RT_IGNITION_FINAL_FUNCTION"]?.Value;
                this.injectionCorrectedExpression = appSettings["RT_INJECTION_CORR_FUNCTION"]?.Value;
                this.injectorDutyExpression = appSettings["RT_INJECTOR_DUTY_FUNCTION"]?.Value;
                // Boolean.TryParse accepts "True" or "False" in any letter case. A missing or
                // other value leaves the functions disabled, and the formulas are still shown.
                Boolean.TryParse(appSettings["RT_ENABLE_CUSTOM_FUNCTION"]?.Value, out this.isCustomFunctionEnabled);

                loadScreen();
            }
            catch (Exception er)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error loading Realtimedata configuration", er);
                MessageBox.Show("Error loading settings", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the fields into the controls. Assigning null to TextBox.Text shows an empty box.
        /// </summary>
        private void loadScreen()
        {
            txtTpsFunction.Text = tpsExpression;
            txtMapFunction.Text = mapExpression;
            txtAirTempFunction.Text = airTempExpression;
            txtEngineTempFunction.Text = engineTempExpression;
            txtIgnitionFinalFunction.Text = iginitionFinalExpression;
            txtInjectionCorrFunction.Text = injectionCorrectedExpression;
            txtInjectorDutyFunction.Text = injectorDutyExpression;
            cbEnableFunctions.Checked = isCustomFunctionEnabled;
        }

        /// <summary>
        /// Enables the seven formula boxes while the checkbox is ticked and disables them when it
        /// is cleared. The event fires only when Checked actually changes.
        /// </summary>
        private void cbEnableFunctions_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is cbEnableFunctions, the only control wired to this handler.
            CheckBox cb = sender as CheckBox;
            if (!cb.Checked)
            {
                txtTpsFunction.Enabled = false;
                txtMapFunction.Enabled = false;
                txtAirTempFunction.Enabled = false;
                txtEngineTempFunction.Enabled = false;
                txtIgnitionFinalFunction.Enabled = false;
                txtInjectionCorrFunction.Enabled = false;
                txtInjectorDutyFunction.Enabled = false;
            }
            else
            {
                txtTpsFunction.Enabled = true;
                txtMapFunction.Enabled = true;
                txtAirTempFunction.Enabled = true;
                txtEngineTempFunction.Enabled = true;
                txtIgnitionFinalFunction.Enabled = true;
                txtInjectionCorrFunction.Enabled = true;
                txtInjectorDutyFunction.Enabled = true;
            }
        }
    }
}
