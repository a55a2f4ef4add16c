/*
 * Registers a configurable Paint.NET effect that draws multi-line text onto the selection. Render
 * casts its token to EffectPluginConfigToken. For each region in its slice, it first clears the
 * pixels to transparent or copies the source, then draws the whole text through a Graphics clipped
 * to that region. An anchor comes from preset fractions of the selection size or from explicit
 * coordinates, and a transform moves, stretches and rotates around it. One of six layout styles
 * then places each text line, reading one line per loop pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


using PaintDotNet;
using PaintDotNet.Effects;

namespace TextPlusEx
{
    /// <summary>
    /// The Configurable flag marks the effect as having a dialog, which CreateConfigDialog
    /// supplies.
    /// </summary>
    public class EffectPlugin
        : PaintDotNet.Effects.Effect
    {
        public static string StaticName
        {
            get
            {
                return "TextPlus";
            }
        }


        public static Bitmap StaticImage
        {
            get
            {
                return TextPlusEx.Properties.Resources.Icon;
            }
        }

        public static string StaticSubMenuName
        {
            get
            {
                return "Text Formations";
            }
        }

        public EffectPlugin()
            : base(StaticName, StaticImage, StaticSubMenuName, EffectFlags.Configurable)
        {
        }


        public override EffectConfigDialog CreateConfigDialog()
        {
            return new EffectPluginConfigDialog();
        }

        /// <summary>
        /// Handles rois[startIndex] through rois[startIndex+length-1]. Brush, Graphics and font are
        /// rebuilt and disposed for every region.
        /// </summary>
        public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {

			EffectPluginConfigToken effconf=(EffectPluginConfigToken)parameters;
            // Integer bounding box of the selection; its width and height scale the preset anchor
            // fractions.
            Rectangle bounds = EnvironmentParameters.GetSelection(srcArgs.Surface.Bounds).GetBoundsInt();
			ColorBgra cb=EnvironmentParameters.PrimaryColor;
			string linetext="";
			int linespace=30;
			int munualpitch=26;
			int linehead=0;
			int size=(int)effconf.size;
			double posipercentX=0;
			double posipercentY=0;
			// Alpha is forced to zero, so clearing writes fully transparent pixels.
			cb.A=0;

			for (Int32 ri = startIndex; ri < (startIndex + length); ++ri)
			{
				Rectangle rect=rois[ri];
	            // Text is drawn either onto an emptied region or over a copy of the source pixels.
	            if(effconf.canvasclear)
	            {
		            for (int y = rect.Top; y < rect.Bottom; ++y)
		            {
			            for (int x = rect.Left; x < rect.Right; ++x)
			            {
				            dstArgs.Surface[x, y] = cb;
						}
					}
				}
	            if(!effconf.canvasclear)
	            {
					for (int y = rect.Top; y < rect.Bottom; ++y)
					{
					for (int x = rect.Left; x < rect.Right; ++x)
					{
						dstArgs.Surface[x, y] = srcArgs.Surface[x, y];
			            }
					}
				}

            	// Text is always fully opaque; only the token's RGB bytes vary.
            	SolidBrush brush = new SolidBrush(Color.FromArgb(255,effconf.colorR,effconf.colorG,effconf.colorB));
            	int boundwidth=bounds.Right-bounds.Left;
            	int boundheight=bounds.Bottom-bounds.Top;
            	// Without an explicit position, the anchor is a fraction of the selection: styles
            	// 0, 3 and 4 at 5%,5%, style 1 at 50%,5%, styles 2 and 5 at 95%,5%. For example, a
            	// 400x200 selection with style 1 gives an anchor of 200,10.
            	if(!effconf.position&&(effconf.style==0||effconf.style==3||effconf.style==4))
            	{
            		posipercentX=0.05;
            		posipercentY=0.05;
            	}
           		if(!effconf.position&&effconf.style==1)
           		{
	           		posipercentX=0.5;
	           		posipercentY=0.05;
           		}
           		if(!effconf.position&&(effconf.style==2||effconf.style==5))
           		{
	           		posipercentX=0.95;
	           		posipercentY=0.05;
           		}
           		int drawposiX= (int)Math.Round(posipercentX*boundwidth);
           		int drawposiY= (int)Math.Round(posipercentY*boundheight);
           		// For style 5 the explicit X is measured back from the selection's right edge:
           		// width 400 and positionX 10 give 390.
           		if(effconf.position&&effconf.style==5)
           		{
	           		drawposiX=boundwidth-effconf.positionX;
	           		drawposiY=effconf.positionY;
           		}
           		if(effconf.position&&effconf.style!=5)
           		{
	           		drawposiX=effconf.positionX;
	           		drawposiY=effconf.positionY;
           		}
           		// Starts at -1 because every style branch increments it before drawing, so the
           		// first line has index 0.
           		int line=-1;
				RenderArgs tgargs=new RenderArgs(dstArgs.Surface);
				Graphics tg=tgargs.Graphics;
				tg.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAlias;
				// Clipping keeps this pass from drawing outside its own region.
				tg.SetClip(rect);
				// Order matters: translate to the anchor, measured from the selection's top-left corner,
				// then stretch width, then rotate, so stretch and rotation act around the anchor point.
				tg.TranslateTransform(bounds.Left+drawposiX,bounds.Top+drawposiY);
				tg.ScaleTransform(effconf.aspratio,1);
				tg.RotateTransform(effconf.rotate);
				// The regular font is replaced and disposed when bold, italic or both are set.
				Font font=new Font(effconf.font,(float)effconf.size);
				if(effconf.bold&&!effconf.italic){font.Dispose();font=new Font(effconf.font,(float)effconf.size,FontStyle.Bold);}
				if(!effconf.bold&&effconf.italic){font.Dispose();font=new Font(effconf.font,(float)effconf.size,FontStyle.Italic);}
				if(effconf.bold&&effconf.italic){font.Dispose();font=new Font(effconf.font,(float)effconf.size,FontStyle.Bold|FontStyle.Italic);}

				StringReader strreader=new StringReader(effconf.tptext);
				// Automatic spacing is 1.5 times the size, so size 20 gives 15*20/10 = 30 pixels.
				// Linehead shifts each line sideways by that many pixels per line index.
				if(effconf.lspacecheck)linespace=effconf.linespace; else linespace=(int)(15*effconf.size/10);
				if(effconf.lheadcheck)linehead=effconf.linehead; else linehead=0;
				munualpitch=effconf.munualpitch;
				// Peek returns -1 at the end of the text; each of the six style branches reads one
				// line per pass.
				while(strreader.Peek()>-1)
				{
if(effconf.style==0)
{
	line=line+1;
	if(effconf.mpitchcheck)
	{
		linetext=strreader.ReadLine();
		int lettercount=linetext.Length;
		string[] letters=new string[lettercount];
		for(int i=0;i<lettercount;i++)
		{
			 letters[i]=linetext.Substring(i,1);
		}
		for(int i=0;i<lettercount;i++)
		{
		// Manual pitch centres each character on a fixed step: pitch 26, index 2 and a 14-pixel
		// glyph give x = 52 - 7 = 45, plus line*linehead.
		Size tsize=TextRenderer.MeasureText(letters[i],font);
		Point point=new Point(line*linehead+i*munualpitch-tsize.Width/2,line*linespace);
		tg.DrawString(letters[i],font,brush,point);
		}
	}
	if(!effconf.mpitchcheck)
	{
		Point point=new Point(line*linehead,line*linespace);
		tg.DrawString(strreader.ReadLine(),font,brush,point);
	}
}
if(effconf.style==1)
{
	line=line+1;
	if(effconf.mpitchcheck)
	{
		linetext=strreader.ReadLine();
		int lettercount=linetext.Length;
		string[] letters=new string[lettercount];
		for(int i=0;i<lettercount;i++)
		{
			 letters[i]=linetext.Substring(i,1);
		}
		for(int i=0;i<lettercount;i++)
		{
		Size tsize=TextRenderer.MeasureText(letters[i],font);
		// Subtracting pitch*(n-1)/2 centres the row on the anchor, so five letters at pitch 26
		// have centres from -52 to 52.
		Point point=new Point(line*linehead+i*munualpitch-tsize.Width/2-munualpitch*(lettercount-1)/2,line*linespace);
		tg.DrawString(letters[i],font,brush,point);
		}
	}
	if(!effconf.mpitchcheck)
	{
		StringFormat strformat=new StringFormat();
		strformat.Alignment=StringAlignment.Center;
		strformat.LineAlignment=StringAlignment.Near;
		Point point=new Point(line*linehead,line*linespace);
		tg.DrawString(strreader.ReadLine(),font,brush,point,strformat);
		strformat.Dispose();
	}
}
if(effconf.style==2)
{
	line=line+1;
	if(effconf.mpitchcheck)
	{
		linetext=strreader.ReadLine();
		int lettercount=linetext.Length;
		string[] letters=new string[lettercount];
		for(int i=0;i<lettercount;i++)
		{
			 letters[i]=linetext.Substring(i,1);
		}
		for(int i=0;i<lettercount;i++)
		{
		// Letters are taken from the last backwards and step left, so the line ends at the anchor.
		Size tsize=TextRenderer.MeasureText(letters[lettercount-i-1],font);
		Point point=new Point(line*linehead-i*munualpitch-tsize.Width/2,line*linespace);
		tg.DrawString(letters[lettercount-i-1],font,brush,point);
		}
	}
	if(!effconf.mpitchcheck)
	{
		StringFormat strformat=new StringFormat();
		strformat.Alignment=StringAlignment.Far;
		strformat.LineAlignment=StringAlignment.Near;
		Point point=new Point(line*linehead,line*linespace);
		tg.DrawString(strreader.ReadLine(),font,brush,point,strformat);
		strformat.Dispose();
	}
}
if(effconf.style==3)
{
	line=line+1;
	linetext=strreader.ReadLine();
	int lettercount=linetext.Length;
	string[] letters=new string[lettercount];
	for(int i=0;i<lettercount;i++)
	{
		 letters[i]=linetext.Substring(i,1);
	}
	for(int i=0;i<lettercount;i++)
	{
	Size tsize=TextRenderer.MeasureText(letters[i],font);
	// Letters are spread over equalspace pixels: with 200 and five letters the centres fall at 0,
	// 50, 100, 150, 200. A single letter sits at 100, which avoids dividing by zero.
	if(lettercount==1)
	{
		Point point=new Point(line*linehead+effconf.equalspace/2-tsize.Width/2,line*linespace);
		tg.DrawString(letters[i],font,brush,point);
	}
	else
	{
		Point point=new Point(line*linehead+i*effconf.equalspace/(lettercount-1)-tsize.Width/2,line*linespace);
		tg.DrawString(letters[i],font,brush,point);
	}
	}
}
if(effconf.style==4)
{
	line=line+1;
	linetext=strreader.ReadLine();
	int lettercount=linetext.Length;
	string[] letters=new string[lettercount];
	for(int i=0;i<lettercount;i++)
	{
		 letters[i]=linetext.Substring(i,1);
	}
	for(int i=0;i<lettercount;i++)
	{
	Size tsize=TextRenderer.MeasureText(letters[i],font);
	// Each line becomes a column: x advances by linespace per line and letters step down by the
	// pitch. mpitchcheck is not read here.
	Point point=new Point(line*linespace-tsize.Width/2,line*linehead+i*munualpitch);
	tg.DrawString(letters[i],font,brush,point);
	}
}
if(effconf.style==5)
{
	StringFormat strformat=new StringFormat();
	// Vertical direction: each further line moves one linespace to the left.
	strformat.FormatFlags=StringFormatFlags.DirectionVertical;
	line=line+1;
	if(effconf.mpitchcheck)
	{
		linetext=strreader.ReadLine();
		int lettercount=linetext.Length;
		string[] letters=new string[lettercount];
		for(int i=0;i<lettercount;i++)
		{
			 letters[i]=linetext.Substring(i,1);
		}
		for(int i=0;i<lettercount;i++)
		{
		Point point=new Point(line*-linespace-size,line*linehead+i*munualpitch);
		tg.DrawString(letters[i],font,brush,point,strformat);
		}
	}
	if(!effconf.mpitchcheck)
	{
		Point point=new Point(line*-linespace-size,line*linehead);
		tg.DrawString(strreader.ReadLine(),font,brush,point,strformat);
	}
	strformat.Dispose();
}

				}
				font.Dispose();
				brush.Dispose();
				tgargs.Dispose();
            }
        }
	}
}
