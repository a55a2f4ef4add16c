using System.Drawing;

namespace TextPlusEx.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The menu entry's icon; Icon.png is a blank placeholder for the missing art.
        /// </summary>
        internal static Bitmap Icon
        {
            get
            {
                return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("TextPlusEx.Properties.Icon.png"));
            }
        }
    }
}
