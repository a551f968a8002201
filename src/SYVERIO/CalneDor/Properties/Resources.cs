using System.Drawing;
using System.IO;

namespace SYVERIO.CalneDor.Properties
{
    /// <summary>
    /// Images embedded as SYVERIO.CalneDor.Properties.&lt;name&gt;.png. Each read returns a new
    /// Bitmap, as a generated resource class does; the resource stream stays open with it.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Connection indicator while the ECU is connected.
        /// </summary>
        internal static Bitmap real
        {
            get { return load("real"); }
        }

        /// <summary>
        /// Connection indicator while the ECU is disconnected.
        /// </summary>
        internal static Bitmap St
        {
            get { return load("St"); }
        }

        /// <summary>
        /// The logo that links to the website.
        /// </summary>
        internal static Bitmap logo
        {
            get { return load("logo"); }
        }

        private static Bitmap load(string name)
        {
            Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("SYVERIO.CalneDor.Properties." + name + ".png");
            return new Bitmap(stream);
        }
    }
}
