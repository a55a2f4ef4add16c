using System.Drawing;
using PaintDotNet;
using PaintDotNet.Effects;
using TextPlusEx;
using Xunit;

public class RenderTests
{
    /// <summary>
    /// Renders onto a 200 by 200 image, white and opaque, the way the host does: one call for each
    /// region of interest, two horizontal strips unless others are given, in the selection, the
    /// whole image unless one is given.
    /// </summary>
    private static Surface Render(EffectPluginConfigToken token, Rectangle selection = default(Rectangle), params Rectangle[] rois)
    {
        Bitmap image = new Bitmap(200, 200);
        using (Graphics graphics = Graphics.FromImage(image))
        {
            graphics.Clear(Color.White);
        }
        Surface src = new Surface(image);
        Surface dst = new Surface(new Bitmap(200, 200));
        EffectPlugin effect = new EffectPlugin();
        effect.EnvironmentParameters = new EffectEnvironmentParameters(new ColorBgra { A = 255 }, selection);
        if (rois.Length == 0)
        {
            rois = new[] { new Rectangle(0, 0, 200, 100), new Rectangle(0, 100, 200, 100) };
        }
        for (int i = 0; i < rois.Length; ++i)
        {
            effect.Render(token, new RenderArgs(dst), new RenderArgs(src), rois, i, 1);
        }
        return dst;
    }

    private static EffectPluginConfigToken Token(int style, string text)
    {
        return new EffectPluginConfigToken { style = style, tptext = text, colorR = 255, canvasclear = false };
    }

    /// <summary>
    /// The bounds of the pixels in the text's red.
    /// </summary>
    private static Rectangle Ink(Surface surface)
    {
        Rectangle ink = Rectangle.Empty;
        for (int y = 0; y < 200; ++y)
        {
            for (int x = 0; x < 200; ++x)
            {
                ColorBgra c = surface[x, y];
                if (c.A > 128 && c.R > 128 && c.G < 128)
                {
                    ink = ink.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(ink, new Rectangle(x, y, 1, 1));
                }
            }
        }
        return ink;
    }

    [Fact]
    public void DrawsEachLineInTheTextColourAtTheLineSpacing()
    {
        EffectPluginConfigToken token = Token(0, "Hi\nthere");
        token.lspacecheck = true;
        token.linespace = 100;
        Surface surface = Render(token);
        Rectangle ink = Ink(surface);
        Assert.InRange(ink.Top, 10, 15);
        Assert.InRange(ink.Height, 100, 130);
        Assert.Equal(255, surface[199, 199].B);
    }

    [Theory]
    [InlineData(true, 0)]
    [InlineData(false, 255)]
    public void ClearsTheCanvasToTransparentOrKeepsTheImage(bool canvasclear, int alpha)
    {
        EffectPluginConfigToken token = Token(0, "Hi");
        token.canvasclear = canvasclear;
        Surface surface = Render(token);
        Assert.Equal(alpha, surface[199, 199].A);
        Assert.False(Ink(surface).IsEmpty);
    }

    /// <summary>
    /// Without a set position left text starts at 5% across, centred text at 50% and right text
    /// ends at 95%.
    /// </summary>
    [Theory]
    [InlineData(0, 10, true, false)]
    [InlineData(1, 100, true, true)]
    [InlineData(2, 190, false, true)]
    public void LinesLieRightOfAroundOrLeftOfTheAnchor(int style, int anchor, bool rightOf, bool leftOf)
    {
        Rectangle ink = Ink(Render(Token(style, "Hi\nthere")));
        Assert.Equal(rightOf, ink.Right > anchor + 5);
        Assert.Equal(leftOf, ink.Left < anchor - 5);
    }

    /// <summary>
    /// The position is measured from the selection's top-left corner.
    /// </summary>
    [Fact]
    public void SetPositionAnchorsTheText()
    {
        EffectPluginConfigToken token = Token(0, "Hi");
        token.position = true;
        token.positionX = 60;
        token.positionY = 120;
        Rectangle selection = new Rectangle(40, 20, 160, 180);
        Rectangle ink = Ink(Render(token, selection, selection));
        Assert.InRange(ink.Left, 40 + 60, 40 + 66);
        Assert.InRange(ink.Top, 20 + 120, 20 + 126);
    }

    /// <summary>
    /// Letters are centred from the anchor at 50 to 150, the end of the spread width; a single
    /// letter in the middle.
    /// </summary>
    [Theory]
    [InlineData("ABCDE", 100)]
    [InlineData("I", 0)]
    public void SpreadsLettersOverTheSpreadWidth(string text, int span)
    {
        EffectPluginConfigToken token = Token(3, text);
        token.position = true;
        token.positionX = 50;
        token.equalspace = 100;
        Rectangle ink = Ink(Render(token));
        Assert.InRange(ink.Left + ink.Width / 2, 94, 106);
        Assert.InRange(ink.Width - span, 0, 25);
    }

    /// <summary>
    /// Vertical layout measures X from the right edge, so positionX 60 puts it in the right half.
    /// </summary>
    [Theory]
    [InlineData(4, 0, 100)]
    [InlineData(5, 100, 200)]
    public void VerticalLayoutsRunLettersDownwards(int style, int left, int right)
    {
        EffectPluginConfigToken token = Token(style, "ABCD");
        token.position = true;
        token.positionX = 60;
        token.positionY = 60;
        Rectangle ink = Ink(Render(token));
        Assert.True(ink.Height > 2 * ink.Width);
        Assert.InRange(ink.Left, left, right);
        Assert.InRange(ink.Right, left, right);
    }

    [Fact]
    public void PaintsEachRegionOfInterestOnlyInsideItself()
    {
        Rectangle roi = new Rectangle(0, 0, 200, 20);
        Surface surface = Render(Token(0, "Hi\nthere"), Rectangle.Empty, roi);
        Assert.Equal(roi.Bottom, Ink(surface).Bottom);
        for (int y = roi.Bottom; y < 200; ++y)
        {
            for (int x = 0; x < 200; ++x)
            {
                Assert.Equal(0, surface[x, y].A);
            }
        }
    }
}
