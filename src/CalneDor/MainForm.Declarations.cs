/*
 * Collects the shared declarations of the main form: a class logger, a menu color table, a hot-key
 * action enum, and many delegate types whose signatures pair a value with the control it targets.
 * That pairing is the shape Control.Invoke needs to run a UI update on the thread that owns the
 * control. The static fields at the end hold real-time state that every MainForm instance shares:
 * a builder, a reset event, two flags and a lock object.
 */
using System;
using System.Drawing;
using System.Management;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using CalneDor.Controls;
using CalneDor.Definition;
using CalneDor.Util;
using CalneDor.Lib;
using MRG.Controls.UI;

using System.IO.Ports;
using Framework.Controls;
using AquaControls;
using MetroFramework.Forms;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using System.Drawing.Text;
using System.Diagnostics.Eventing.Reader;
using CalneDor.Properties;

namespace CalneDor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The logger is named after the declaring type, found through reflection, so the log
        /// category follows the class without a hard-coded string; being static, all instances
        /// write through one logger.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Overrides only two colors of ProfessionalColorTable: the highlight of a selected menu
        /// item and the menu border. Every other menu color keeps the professional renderer's
        /// default.
        /// </summary>
        public class TestColorTable : ProfessionalColorTable
        {
                 public override Color MenuItemSelected { get { return Color.DodgerBlue; } }
                 /// <summary>
                 /// Dark gray, with red, green and blue each at 64 out of 255.
                 /// </summary>
                 public override Color MenuBorder { get { return System.Drawing.Color.FromArgb(64, 64, 64); } }
        }

        /// <summary>
        /// The explicit values pin each action to a fixed integer, so a value cast to or from int
        /// keeps its meaning even if members are reordered.
        /// </summary>
        public enum HotKeyType
        {
            IncreaseValue = 0,
            DecreaseValue = 1,
            IncreasePercent = 2,
            DecreasePercent = 3,
            SetValue = 4
        }

        /// <summary>
        /// Each delegate below names the value to apply first and the target control last, matching
        /// the argument order passed when the delegate is invoked.
        /// </summary>
        delegate void setTextDelegate(String text);
        delegate void setDialValueDelegate(float value, AGauge gauge);
        delegate void setADialValueDelegate(float value, AquaGauge gauge);
        delegate void setComboBoxDelegate(int index, ComboBox box);
        delegate void setComboBoxColorDelegate(Color backColor, Color foreColor, ComboBox box);
        delegate void setLabelForeColorDelegate(Color value, Label box);
        delegate void setLabelBackColorDelegate(Color value, Label box);
        delegate void setLabelBackForeColorDelegate(Color backColor, Color foreColor, Label box);
        delegate void setLabelTextBackForeColorDelegate(String value, Color backColor, Color foreColor, Label box);
        delegate void setNumericUpDownDelegate(decimal value, NumericUpDown box);
        delegate void setTrackbarDelegate(Int32 value, TrackBar bar);
        delegate void setMetroTrackBarDelegate(Int32 value, MetroTrackBar bar);
        delegate void setTrackbarBackColorDelegate(Color color, TrackBar bar);
        delegate void setMetroTrackBarBackColorDelegate(Color color, MetroTrackBar bar);
        delegate void setStatusDelegate(String text, Boolean isError);
        delegate void setLabelValueDelegate(String text, Label box);
        delegate void updateProgressDelegate();
        delegate void setCheckBoxColorDelegate(Color backColor, Color foreColor, CheckBox box);
        delegate void setTextToBoxDelegate(string text, TextBox box);
        delegate void setMetroTextToBoxDelegate(string text, MetroTextBox box);
        delegate void setRichTextBobValueDelegate(String text, RichTextBox box);
        delegate void setLabelFontSizeDelegate(int size, FontStyle style, Label lbl);
        delegate void setComboBoxFontSizeDelegate(int size, ComboBox control);
        delegate void allignRichTextBoxDelegateValue(RichTextBox box);
        delegate void setGridColorValueDelegate(Color backColor, Color foreColor, DataGridView grid);
        delegate void setSingleLineGridIndexDelegate(DataGridView grid, int col);
        delegate void setMultiLineGridIndexDelegate(DataGridView grid, int row, int col);
        delegate void setMultiLineGridIndex2Delegate(DataGridView grid, int row, int col);
        delegate void setSingleCellLineGridIndexDelegate(DataGridView grid, int col);
        /// <summary>
        /// The payload is a plain object, so whatever method is bound to this delegate must cast it
        /// to the real type itself.
        /// </summary>
        delegate void setRTDelegate(object data);
        delegate void setProgressbarDelegate(int value, string msg, XpProgressBar bar);
        delegate void setMetroProgressBarDelegate(int value, MetroColorStyle colorStyle, MetroProgressBar bar);
        /// <summary>
        /// The parameters match the standard EventHandler signature, so an existing button click
        /// handler can be bound and invoked through this delegate.
        /// </summary>
        delegate void callConnectDisconnect(object btn, EventArgs args);
        delegate void setComboStateDelegate(ComboBox box, Boolean enabled);


        delegate void setRowHeightSizeDelegate(int size, DataGridView dgv);
        delegate void enableDisableCircularProgressbarDelegate(Boolean isVisible, Boolean isActive, LoadingCircle control);
        delegate void setNumericUpDownFontSizeDelegate(int size, NumericUpDown control);

        delegate void setNumericUpDownColorDelegate(Color backColor, Color foreColor, NumericUpDown contrl);

        delegate void setTextBoxBackForeColorDelegate(Color backColor, Color foreColor, TextBox box);
        
        delegate void setTextBoxFontSizeDelegate(int size, TextBox control);
        delegate void setRichTextBoxFontColorValueDelegate(int fontSize, Color foreColor, RichTextBox box);

        delegate void setChartBoundariesDelegate(double min, double max);

        #region public
        public static StringBuilder sb = new StringBuilder();


        #endregion

        #region private
        /// <summary>
        /// Starts unsignaled; once Set it stays signaled until Reset, so every thread waiting on it
        /// is released rather than just one.
        /// </summary>
        private static ManualResetEvent stopRealTimeEvent = new ManualResetEvent(false);
        private static Boolean            stopReceived = false;
        private static Boolean            isRealtimeRunning = false;
        /// <summary>
        /// Private and static, so a single object is shared by all instances and no code outside
        /// this class can lock on it.
        /// </summary>
        private static Object             syncObject = new object();

        #endregion
    }
}
