/*
 * An empty borderless form that only runs its designer setup.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SYVERIO.CalneDor {
    public partial class RealDataView : Form {
        public RealDataView() {
            InitializeComponent();
        }
    }
}
