// Stands in for Paint.NET: the host's part. Loads an effect plugin, opens its dialog and renders
// onto an image, the whole image being the selection, in horizontal strips.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using PaintDotNet.Effects;

namespace PaintDotNet
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the plugin's DLL, the input PNG and the output PNG's path.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Image input = Image.FromFile(args[1]);
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                if (type.IsAbstract || !type.IsSubclassOf(typeof(Effect)))
                {
                    continue;
                }
                Effect effect = (Effect)Activator.CreateInstance(type);
                bool configurable = (effect.EffectFlags & EffectFlags.Configurable) != 0;
                Console.WriteLine("Effects > {0} > {1}, icon {2}x{3}, configurable: {4}", effect.SubMenuName, effect.Name, effect.Image.Width, effect.Image.Height, configurable);
                EffectConfigToken token = null;
                if (configurable)
                {
                    EffectConfigDialog dialog = effect.CreateConfigDialog();
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        Console.WriteLine("Cancelled: nothing written.");
                        continue;
                    }
                    token = dialog.EffectToken;
                }
                Surface src = new Surface(input);
                Surface dst = new Surface(input);
                // The primary colour here is always opaque black and no selection is passed.
                // Paint.NET instead passes the user's chosen primary colour and their actual
                // selection.
                effect.EnvironmentParameters = new EffectEnvironmentParameters(new ColorBgra { A = 255 });
                Rectangle[] rois = new Rectangle[4];
                for (int i = 0; i < rois.Length; ++i)
                {
                    int top = src.Bounds.Height * i / rois.Length;
                    rois[i] = new Rectangle(0, top, src.Bounds.Width, src.Bounds.Height * (i + 1) / rois.Length - top);
                }
                for (int i = 0; i < rois.Length; ++i)
                {
                    effect.Render(token, new RenderArgs(dst), new RenderArgs(src), rois, i, 1);
                }
                dst.bitmap.Save(args[2], ImageFormat.Png);
                Console.WriteLine("Saved " + args[2]);
            }
        }
    }
}
