/*
 * Asks for the bike model (TuningMode 0..4) that the tuning screens are labelled for. OK stores
 * the choice through UIUtility.setConfiguredTuningMode; Cancel stores nothing, so a first start
 * cancelled here keeps -1. The stored mode labels the screens at the next start.
 */
using System;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class ModeSelection : Form
    {
        /// <summary>
        /// One button per TuningMode value: index i stands for mode i.
        /// </summary>
        private readonly RadioButton[] modeButtons;

        /// <summary>
        /// No mode is selected; OK stays disabled until the user picks one.
        /// </summary>
        public ModeSelection()
        {
            InitializeComponent();
            modeButtons = new RadioButton[] { rbMode0, rbMode1, rbMode2, rbMode3, rbMode4 };
            for (int mode = 0; mode < modeButtons.Length; mode++)
            {
                modeButtons[mode].Text = UIUtility.GetInstance().getTuningModeString(mode);
                modeButtons[mode].CheckedChanged += modeButton_CheckedChanged;
            }
            btnOk.Enabled = false;
        }

        /// <summary>
        /// Menu "configure default": shows configuredMode as selected; -1 or any other number
        /// outside 0..4 selects nothing.
        /// </summary>
        public ModeSelection(int configuredMode)
            : this()
        {
            lblPrompt.Text = "Choose the default bike model. It is used from the next start.";
            if (configuredMode >= 0 && configuredMode < modeButtons.Length)
            {
                modeButtons[configuredMode].Checked = true;
            }
        }

        private void modeButton_CheckedChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = Array.Exists(modeButtons, b => b.Checked);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int mode = Array.FindIndex(modeButtons, b => b.Checked);
            if (mode < 0)
            {
                return;
            }
            UIUtility.GetInstance().setConfiguredTuningMode(mode);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
