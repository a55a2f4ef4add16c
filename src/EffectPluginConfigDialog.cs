/*
 * Builds a fixed-size dialog of absolutely placed controls, one for each field of
 * EffectPluginConfigToken, and copies values between the controls and that token. The base dialog
 * calls InitialInitToken when no token was handed in, then InitDialogFromToken when loading, and
 * InitTokenFromDialog only when closing with OK. Because of that order, the token's values must
 * fit the control ranges set in the constructor before the dialog opens.
 */
using System.Drawing;
using System.Windows.Forms;

using PaintDotNet.Effects;

namespace TextPlusEx
{
    /// <summary>
    /// Shows and edits every field of EffectPluginConfigToken; OK leaves the edited values in the
    /// token, Cancel changes nothing.
    /// </summary>
    public class EffectPluginConfigDialog
        : EffectConfigDialog
    {
        /// <summary>
        /// Each control holds the token field of the same name. The check boxes lspacecheck,
        /// lheadcheck, mpitchcheck and position also act as the captions of the number boxes beside
        /// them.
        /// </summary>
        private TextBox tptext;
        private ComboBox font;
        private NumericUpDown size;
        private CheckBox bold;
        private CheckBox italic;
        private NumericUpDown colorR;
        private NumericUpDown colorG;
        private NumericUpDown colorB;
        private ComboBox style;
        private CheckBox lspacecheck;
        private NumericUpDown linespace;
        private CheckBox lheadcheck;
        private NumericUpDown linehead;
        private CheckBox mpitchcheck;
        private NumericUpDown munualpitch;
        private NumericUpDown equalspace;
        private CheckBox position;
        private NumericUpDown positionX;
        private NumericUpDown positionY;
        private NumericUpDown aspratio;
        private NumericUpDown rotate;
        private CheckBox canvasclear;

        public EffectPluginConfigDialog()
        {
            Text = EffectPlugin.StaticName;
            // Rows sit 30 pixels apart, from y 100 down to y 310, so the last row plus a default
            // control height fits inside 345. The fixed border keeps this layout from being
            // resized.
            ClientSize = new Size(470, 345);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Put keeps the control's default height, so the multiline box is given its own height
            // of 80. It then spans y 10 to 90, which ends above the Font row at 100.
            tptext = Put(new TextBox(), 10, 10, 450);
            tptext.Multiline = true;
            tptext.AcceptsReturn = true;
            tptext.Height = 80;
            Put(new Label { Text = "Font" }, 10, 100, 90);
            font = Put(new ComboBox(), 100, 100, 250);
            // The box keeps the editable drop-down style, so a typed name that is not an installed
            // family still goes into font.Text.
            foreach (FontFamily family in FontFamily.Families)
            {
                font.Items.Add(family.Name);
            }
            Put(new Label { Text = "Layout" }, 10, 130, 90);
            // SelectedIndex is the position in this list, from 0 for Left to 5 for Vertical. The
            // token's style must be -1 to 5, or assigning it throws.
            style = Put(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 100, 130, 250);
            style.Items.AddRange(new object[] { "Left", "Centred", "Right", "Spread", "Vertical pitch", "Vertical" });
            // With a minimum of 1, a token size of 0 would throw when InitDialogFromToken assigns
            // it.
            size = Number(new Label { Text = "Size" }, 10, 160, 1, 1000);
            size.DecimalPlaces = 1;
            lspacecheck = new CheckBox { Text = "Line space" };
            linespace = Number(lspacecheck, 10, 190, -10000, 10000);
            lheadcheck = new CheckBox { Text = "Line indent" };
            linehead = Number(lheadcheck, 10, 220, -10000, 10000);
            mpitchcheck = new CheckBox { Text = "Letter pitch" };
            munualpitch = Number(mpitchcheck, 10, 250, -10000, 10000);
            position = new CheckBox { Text = "Position X" };
            positionX = Number(position, 10, 280, -10000, 10000);
            // The box accepts 0 to 100 with two decimals and steps by 0.1, so 1.5 shows as 1.50.
            aspratio = Number(new Label { Text = "Width ratio" }, 10, 310, 0, 100);
            aspratio.DecimalPlaces = 2;
            aspratio.Increment = 0.1m;
            // Limiting the colour boxes to 0 to 255 keeps the byte casts in InitTokenFromDialog in
            // range.
            colorR = Number(new Label { Text = "Red" }, 190, 160, 0, 255);
            colorG = Number(new Label { Text = "Green" }, 190, 190, 0, 255);
            colorB = Number(new Label { Text = "Blue" }, 190, 220, 0, 255);
            equalspace = Number(new Label { Text = "Spread width" }, 190, 250, 0, 10000);
            positionY = Number(new Label { Text = "Position Y" }, 190, 280, -10000, 10000);
            rotate = Number(new Label { Text = "Rotate" }, 190, 310, -360, 360);
            bold = Put(new CheckBox { Text = "Bold" }, 370, 100, 90);
            italic = Put(new CheckBox { Text = "Italic" }, 370, 130, 90);
            canvasclear = Put(new CheckBox { Text = "Clear canvas" }, 370, 160, 100);
            // Each button closes the modal dialog with its own DialogResult. Enter inside the text
            // box adds a new line instead of pressing OK, because AcceptsReturn is set.
            AcceptButton = Put(new Button { Text = "OK", DialogResult = DialogResult.OK }, 370, 280, 90);
            CancelButton = Put(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, 370, 310, 90);
        }

        private T Put<T>(T control, int x, int y, int width)
            where T : Control
        {
            // Only the width is chosen; the height stays the control's own default.
            control.SetBounds(x, y, width, control.Height);
            Controls.Add(control);
            return control;
        }

        /// <summary>
        /// A number box to the right of its caption, a label or the check box that turns it on.
        /// </summary>
        private NumericUpDown Number(Control caption, int x, int y, decimal minimum, decimal maximum)
        {
            Put(caption, x, y, 90);
            // The caption takes 90 pixels at x and the box 70 after it. For example, the second
            // column's caption sits at 190 and its box spans 280 to 350.
            return Put(new NumericUpDown { Minimum = minimum, Maximum = maximum }, x + 90, y, 70);
        }

        protected override void InitialInitToken()
        {
            // Runs only when the host handed in no token, so the token class's own defaults fill
            // the dialog.
            EffectToken = new EffectPluginConfigToken();
        }

        protected override void InitDialogFromToken()
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)EffectToken;
            tptext.Text = token.tptext;
            font.Text = token.font;
            // Assigning Value outside Minimum to Maximum throws ArgumentOutOfRangeException, so
            // every number assigned here must lie in its constructor range.
            size.Value = token.size;
            bold.Checked = token.bold;
            italic.Checked = token.italic;
            colorR.Value = token.colorR;
            colorG.Value = token.colorG;
            colorB.Value = token.colorB;
            style.SelectedIndex = token.style;
            lspacecheck.Checked = token.lspacecheck;
            linespace.Value = token.linespace;
            lheadcheck.Checked = token.lheadcheck;
            linehead.Value = token.linehead;
            mpitchcheck.Checked = token.mpitchcheck;
            munualpitch.Value = token.munualpitch;
            equalspace.Value = token.equalspace;
            position.Checked = token.position;
            positionX.Value = token.positionX;
            positionY.Value = token.positionY;
            // The token holds a float while the box takes a decimal, so an explicit conversion is
            // needed.
            aspratio.Value = (decimal)token.aspratio;
            rotate.Value = token.rotate;
            canvasclear.Checked = token.canvasclear;
        }

        protected override void InitTokenFromDialog()
        {
            EffectPluginConfigToken token = (EffectPluginConfigToken)EffectToken;
            token.tptext = tptext.Text;
            // The font is stored exactly as it was typed or picked, even when empty.
            token.font = font.Text;
            token.size = size.Value;
            token.bold = bold.Checked;
            token.italic = italic.Checked;
            token.colorR = (byte)colorR.Value;
            token.colorG = (byte)colorG.Value;
            token.colorB = (byte)colorB.Value;
            // An empty selection stores -1.
            token.style = style.SelectedIndex;
            token.lspacecheck = lspacecheck.Checked;
            // The int casts drop fractions, but these boxes have no decimal places, so their
            // values are already whole.
            token.linespace = (int)linespace.Value;
            token.lheadcheck = lheadcheck.Checked;
            token.linehead = (int)linehead.Value;
            token.mpitchcheck = mpitchcheck.Checked;
            token.munualpitch = (int)munualpitch.Value;
            token.equalspace = (int)equalspace.Value;
            token.position = position.Checked;
            token.positionX = (int)positionX.Value;
            token.positionY = (int)positionY.Value;
            // The value is converted back to float, so 1.50 becomes 1.5f.
            token.aspratio = (float)aspratio.Value;
            token.rotate = (int)rotate.Value;
            token.canvasclear = canvasclear.Checked;
        }
    }
}
