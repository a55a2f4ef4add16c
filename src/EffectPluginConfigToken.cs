/*
 * Holds the settings Render reads, after casting its parameters to this type. Clone duplicates a
 * token through the protected copy constructor, which must copy each field for a copy to match.
 */
using PaintDotNet;
using PaintDotNet.Effects;

namespace TextPlusEx
{
    public class EffectPluginConfigToken
       : EffectConfigToken
    {
        #region Initialization / Cloning Private Methods
        /// <summary>
        /// Layout selector, 0 to 5, tested branch by branch in Render.
        /// </summary>
        public int style;
        public string tptext;
        public string font;
        /// <summary>
        /// Render converts this to float for the font and to int for the vertical-text offset.
        /// </summary>
        public decimal size;
        public float  aspratio;
        public bool bold;
        public bool italic;
        public byte colorB;
        public byte colorG;
        public byte colorR;
        /// <summary>
        /// When false, Render uses 1.5 times size instead of linespace; likewise lheadcheck false
        /// makes the line offset 0.
        /// </summary>
        public bool lspacecheck;
        public int linespace;
        public bool lheadcheck;
        public int linehead;
        public bool mpitchcheck;
        public int munualpitch;
        /// <summary>
        /// When false, positionX and positionY are ignored in favour of a preset anchor.
        /// </summary>
        public bool position;
        public int positionX;
        public int positionY;
        public int equalspace;
        public int rotate;
        public bool canvasclear;


        public EffectPluginConfigToken()
        {
            style = 0;
            tptext = "";
            font = "Arial";
            size = 20;
			aspratio = 1;
            bold = false;
            italic = false;
            colorB = 0;
            colorG = 0;
            colorR = 0;
            lspacecheck = false;
            linespace = 30;
            lheadcheck = false;
            linehead = 0;
            mpitchcheck = false;
            munualpitch = 26;
            position = false;
            positionX = 10;
            positionY = 10;
            equalspace = 200;
            rotate = 0;
            // True makes Render clear each region to transparent before drawing rather than
            // copying the source.
            canvasclear = true;
        }
        protected EffectPluginConfigToken(EffectPluginConfigToken copyMe)
           : base(copyMe)
        {
            style = copyMe.style;
            tptext = copyMe.tptext;
            font = copyMe.font;
            size = copyMe.size;
            aspratio = copyMe.aspratio;
            bold = copyMe.bold;
            italic = copyMe.italic;
            colorB = copyMe.colorB;
            colorG = copyMe.colorG;
            colorR = copyMe.colorR;
            lspacecheck = copyMe.lspacecheck;
            linespace = copyMe.linespace;
            lheadcheck = copyMe.lheadcheck;
            linehead = copyMe.linehead;
            mpitchcheck = copyMe.mpitchcheck;
            munualpitch = copyMe.munualpitch;
            position = copyMe.position;
            positionX = copyMe.positionX;
            positionY = copyMe.positionY;
            equalspace = copyMe.equalspace;
            rotate = copyMe.rotate;
            canvasclear = copyMe.canvasclear;
        }

        public override object Clone()
        {
            return new EffectPluginConfigToken(this);
        }
        #endregion
    }
}
