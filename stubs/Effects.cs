// Stands in for Paint.NET: the effect types that a plugin derives from and the host drives.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PaintDotNet.Effects
{
    [Flags]
    public enum EffectFlags
    {
        Configurable = 1
    }

    public abstract class Effect
    {
        public Effect(string name, Image image, string subMenuName, EffectFlags effectFlags)
        {
            Name = name;
            Image = image;
            SubMenuName = subMenuName;
            EffectFlags = effectFlags;
        }

        public string Name { get; }
        public Image Image { get; }
        public string SubMenuName { get; }
        public EffectFlags EffectFlags { get; }

        /// <summary>
        /// Set by the host before it renders.
        /// </summary>
        public EffectEnvironmentParameters EnvironmentParameters { get; set; }

        public virtual EffectConfigDialog CreateConfigDialog()
        {
            return null;
        }

        public abstract void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length);
    }

    public class EffectEnvironmentParameters
    {
        private Rectangle selection;

        public EffectEnvironmentParameters(ColorBgra primaryColor, Rectangle selection = default(Rectangle))
        {
            PrimaryColor = primaryColor;
            this.selection = selection;
        }

        public ColorBgra PrimaryColor { get; }

        /// <summary>
        /// The user's selection; with none, the whole image, the bounds it is asked about.
        /// </summary>
        public PdnRegion GetSelection(Rectangle boundingRect)
        {
            return new PdnRegion(selection.IsEmpty ? boundingRect : selection);
        }
    }

    public abstract class EffectConfigToken
       : ICloneable
    {
        protected EffectConfigToken()
        {
        }

        protected EffectConfigToken(EffectConfigToken copyMe)
        {
        }

        public abstract object Clone();
    }

    /// <summary>
    /// The host sets EffectToken before showing the dialog and reads it back after OK.
    /// </summary>
    public class EffectConfigDialog
       : Form
    {
        public EffectConfigToken EffectToken { get; set; }

        protected virtual void InitialInitToken()
        {
        }

        protected virtual void InitDialogFromToken()
        {
        }

        protected virtual void InitTokenFromDialog()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            if (EffectToken == null)
            {
                InitialInitToken();
            }
            InitDialogFromToken();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                InitTokenFromDialog();
            }
            base.OnFormClosing(e);
        }
    }
}
