using System;
using System.Windows.Forms;

namespace CalneDor
{
    static class Program
    {
        /// <summary>
        /// The main entry point: logging from the exe config's log4net section, then the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
