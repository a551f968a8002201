/*
 * Help window: shows the keyboard shortcuts described in ShortcutsDescription.rtf, which ships in
 * the program folder. A missing or unreadable file leaves a note in the text box instead.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class HelpForm : Form
    {
        public HelpForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the file once the text box has its window: under Mono, loading RTF before that
        /// makes the handle creation throw.
        /// </summary>
        private void HelpForm_Load(object sender, EventArgs e)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UIConstants.SHORTCUTS_DESCRIPTION_FILE_NAME);
            try
            {
                rtbDescription.LoadFile(path, RichTextBoxStreamType.RichText);
            }
            catch (Exception)
            {
                // LoadFile throws FileNotFoundException or IOException for a missing or locked file
                // and ArgumentException for a file that is not RTF.
                rtbDescription.Text = "The shortcut description could not be read from " + path + ".";
            }
        }
    }
}
