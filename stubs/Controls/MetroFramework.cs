// Stand-in for the outside MetroFramework UI toolkit (no package registry serves it).
// Plain WinForms controls with only the members that CalneDor calls; each shows the value it holds.
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroThemeStyle { Default, Light, Dark }

    public enum MetroColorStyle { Default, Blue, Red, Yellow, Green }

    public enum MetroTileTextSize { Small, Medium, Tall }

    public enum MetroTabControlSize { Small, Medium, Tall }
}

namespace MetroFramework.Controls
{
    public class MetroProgressBar : ProgressBar
    {
        public new MetroColorStyle Style { get; set; }

        public MetroThemeStyle Theme { get; set; }
    }

    public class MetroTrackBar : TrackBar
    {
    }

    public class MetroTextBox : TextBox
    {
    }

    public class MetroTile : Button
    {
        public MetroTileTextSize TileTextFontSize { get; set; }
    }

    public class MetroTabControl : TabControl
    {
        public MetroThemeStyle Theme { get; set; }

        public MetroTabControlSize FontSize { get; set; }
    }
}

// Namespaces that CalneDor only names in using lines.
namespace MetroFramework.Forms
{
    internal class NamespacePlaceholder { }
}

namespace MetroFramework.Components
{
    internal class NamespacePlaceholder { }
}

namespace MetroFramework.Interfaces
{
    internal class NamespacePlaceholder { }
}

namespace DirectX.Capture
{
    internal class NamespacePlaceholder { }
}
