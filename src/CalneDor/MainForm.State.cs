using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dx.SDK;
using SYVERIO.CalneDor;

namespace CalneDor
{
    /// <summary>
    /// The main form's constructor and the state that its other parts share.
    /// </summary>
    public partial class MainForm
    {
        public MainForm()
        {
            InitializeComponent();
            changeMyTheme();
            setDeviceIDToUI(global::SYVERIO.CalneDor.Properties.Settings.Default.deviceID);
            enableToolTipToolStripMenuItem.Checked = global::SYVERIO.CalneDor.Properties.Settings.Default.enableToolTip;
            toolTipCalibData.Active = enableToolTipToolStripMenuItem.Checked;
            toolTipRealTimeData.Active = enableToolTipToolStripMenuItem.Checked;
            showSplashScreen();
        }

        /// <summary>
        /// Lays the page out again for the new window size.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            InteractivePage();
        }

        // Live data: the last frame, and the recorded and the imported frames for playback.
        private RealTimeData data = new RealTimeData();
        private Queue<RealTimeData> storeRealData = new Queue<RealTimeData>();
        private Queue<RealTimeData> GatRealData = new Queue<RealTimeData>();
        private bool blnReal = true;
        private bool blnRecord = false;
        private bool blnPlay = false;
        private bool blnPlayStored = false;
        private int ms, ss, mm, MS, SS, MM;
        private int counter = 0;
        private Thread realTimethread;
        private CalneDor.Utils.QueueHandler realTimeQueue;
        private CalneDor.Utils.QueueHandler chartingQueue;
        private CalneDor.Utils.QueueHandler dialsQueue;
        private Stopwatch stopwatch = new Stopwatch();
        private StringBuilder timeElapsed = new StringBuilder();

        // Connection and map state.
        private bool ecuConnected = false;
        private bool isConnected = false;
        public static bool isECUConnected = false;
        public static bool readingFromECU = false;
        private static bool isFuelTab = false;
        private bool isMapLoaded = false;
        private bool isRestarting = false;
        private bool mapSelection = false;
        private bool CellValueChanged = false;
        private int cellValueChangeCount = 0;
        private int errorCount = 0;

        // Firmware upgrade and recovery. The key is the .frm file format's own XOR key.
        private string encryptionKey = "CalneDorFirmware";
        private byte[] bootLoaderFileData;
        private byte[] encryptedFileData;
        private List<byte[]> FileDataForProcOne = new List<byte[]>();
        private byte[] firmwareVersionECU;
        private List<byte> firmwareVersionList = new List<byte>();
        private int procOneFlag = 0;
        private int procTwoFlag = 0;
        private bool processerSelector = false;
        private bool processerSelector2 = false;

        // Theme, grid styles and settings read at start.
        private Color themeBackColor;
        private Color themeForeColor;
        private bool controlThemeSelection;
        private DataGridViewCellStyle highlightCellStyle = new DataGridViewCellStyle();
        private DataGridViewCellStyle normalCellStyle = new DataGridViewCellStyle();
        private DataGridViewCellStyle highlightCellColorStyle = new DataGridViewCellStyle();
        private List<CheckBox> checkBoxCollection = new List<CheckBox>();
        private decimal hotkeyIncreaseDecreasePercent;
        private decimal hotkeyIncreaseDecreaseValue;
        private decimal hotkeySetValue;
        private bool toolTipSetting;

        /// <summary>
        /// Load labels of the map rows; entry 0 labels the bottom row.
        /// </summary>
        private int[] rowHeaderValue = { 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90, 100 };

        /// <summary>
        /// After the ECU took a device number, the boxes show the next one for the next unit.
        /// Runs on the ECU library's thread, so the boxes are written through setTextBoxValue.
        /// </summary>
        private void IncrementDeviceID()
        {
            long deviceID;
            if (long.TryParse(GetDeviceIDFromUI(), out deviceID))
            {
                setDeviceIDToUI((deviceID + 1).ToString("D14"));
            }
        }

        private void setDeviceIDToUI(string deviceID)
        {
            TextBox[] boxes = { txtDeviceID1, txtDeviceID2, txtDeviceID3, txtDeviceID4, txtDeviceID5, txtDeviceID6, txtDeviceID7,
                                txtDeviceID8, txtDeviceID9, txtDeviceID10, txtDeviceID11, txtDeviceID12, txtDeviceID13, txtDeviceID14 };
            for (int i = 0; i < boxes.Length; i++)
            {
                setTextBoxValue(i < deviceID.Length ? deviceID[i].ToString() : "", boxes[i]);
            }
        }

        /// <summary>
        /// Opens the AutoTune wizard on the map grid whose context menu was used.
        /// </summary>
        private void autoTuneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            ContextMenuStrip menu = (ContextMenuStrip)tsmi.Owner;
            DataGridView grid = (DataGridView)menu.SourceControl;

            AutoTuneWizard form = new AutoTuneWizard(grid);
            form.ShowDialog();
        }

        /// <summary>
        /// Clears the step labels of both processors before an upgrade or a recovery.
        /// </summary>
        private void IntilizeFirmwareLabels()
        {
            Label[] labels = { label5, label15, lblP1US2, lblP1US3, lblP1US4, lblP1US5, lblP1US6, lblP1US7, lblP1US8, lblP1US9, lblP1US10,
                               lblP2US2, lblP2US3, lblP2US4, lblP2US5, lblP2US6, lblP2US7, lblP2US8, lblP2US9, lblP2US10 };
            foreach (Label label in labels)
            {
                setLabelValue("", label);
            }
        }
    }
}
