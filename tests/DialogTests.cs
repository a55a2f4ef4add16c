using System.Reflection;
using System.Windows.Forms;
using TextPlusEx;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Opens the dialog on a token with no field at its default, or on none, then swaps in a new
    /// token, so that only what the dialog's controls hold reaches it on OK.
    /// </summary>
    [Theory]
    [InlineData(true, DialogResult.OK)]
    [InlineData(false, DialogResult.OK)]
    [InlineData(true, DialogResult.Cancel)]
    public void CarriesEveryFieldIntoTheTokenOnOkOnly(bool handed, DialogResult button)
    {
        EffectPluginConfigToken set = new EffectPluginConfigToken { style = 5, tptext = "one\ntwo", font = "Serif", size = 12.5m, aspratio = 1.5f, bold = true, italic = true, colorB = 1, colorG = 2, colorR = 3, lspacecheck = true, linespace = 40, lheadcheck = true, linehead = 5, mpitchcheck = true, munualpitch = 30, position = true, positionX = 7, positionY = 8, equalspace = 150, rotate = 45, canvasclear = false };
        EffectPluginConfigDialog dialog = new EffectPluginConfigDialog();
        if (handed)
        {
            dialog.EffectToken = set;
        }
        dialog.Shown += (sender, e) =>
        {
            dialog.EffectToken = new EffectPluginConfigToken();
            (button == DialogResult.OK ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
        };
        Assert.Equal(button, dialog.ShowDialog());
        object expected = handed && button == DialogResult.OK ? set : new EffectPluginConfigToken();
        object clone = dialog.EffectToken.Clone();
        foreach (FieldInfo field in typeof(EffectPluginConfigToken).GetFields())
        {
            Assert.Equal(field.GetValue(expected), field.GetValue(clone));
        }
    }
}
