/*
 * Application settings dialog (not to be confused with Properties.Settings, the stored user
 * settings it edits): theme back and fore colours, the light or dark style of the Metro controls,
 * and tool tips. Save stores them with Properties.Settings.Default.Save() and has every open main
 * window reapply its theme through changeMyTheme(); Cancel closes without storing anything. The
 * caller copies enableToolTip to its tool tips after the dialog closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class Settings : Form
    {
        public Settings()
        {
            InitializeComponent();
            showColor(btnThemeColor, global::SYVERIO.CalneDor.Properties.Settings.Default.myThemeColor);
            showColor(btnThemeForeColor, global::SYVERIO.CalneDor.Properties.Settings.Default.myThemeForeColor);
            chkControlsWhite.Checked = global::SYVERIO.CalneDor.Properties.Settings.Default.IsControlsWhite;
            chkEnableToolTip.Checked = global::SYVERIO.CalneDor.Properties.Settings.Default.enableToolTip;
        }

        /// <summary>
        /// The button's back colour holds the chosen colour until Save.
        /// </summary>
        private static void showColor(Button button, Color color)
        {
            button.BackColor = color;
            button.ForeColor = color.GetBrightness() < 0.5f ? Color.White : Color.Black;
            button.Text = color.IsNamedColor ? color.Name : string.Format("{0}, {1}, {2}", color.R, color.G, color.B);
        }

        private void pickColor(Button button)
        {
            colorDialog.Color = button.BackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                showColor(button, colorDialog.Color);
            }
        }

        private void btnThemeColor_Click(object sender, EventArgs e)
        {
            pickColor(btnThemeColor);
        }

        private void btnThemeForeColor_Click(object sender, EventArgs e)
        {
            pickColor(btnThemeForeColor);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            global::SYVERIO.CalneDor.Properties.Settings.Default.myThemeColor = btnThemeColor.BackColor;
            global::SYVERIO.CalneDor.Properties.Settings.Default.myThemeForeColor = btnThemeForeColor.BackColor;
            global::SYVERIO.CalneDor.Properties.Settings.Default.IsControlsWhite = chkControlsWhite.Checked;
            global::SYVERIO.CalneDor.Properties.Settings.Default.enableToolTip = chkEnableToolTip.Checked;
            global::SYVERIO.CalneDor.Properties.Settings.Default.Save();

            // changeMyTheme reads the saved settings again, so calling it applies the new theme.
            foreach (global::CalneDor.MainForm mainForm in Application.OpenForms.OfType<global::CalneDor.MainForm>().ToList())
            {
                mainForm.changeMyTheme();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
