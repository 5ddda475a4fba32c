/*
 * Paints a tool strip's background as a stack of horizontal stripes, each a left-to-right gradient
 * from StartColor to EndColor with a gap between stripes. It optionally adds a grey one-pixel line
 * along the bottom and draws no border. Set the colours, stripe count and end-line flag through
 * the properties before the strip renders.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rentetix.Components
{
    public class HeaderRenderer : ToolStripProfessionalRenderer
    {
        #region Private Data
        private Color _startColor = Color.White;
        private Color _endColor = Color.FromArgb(168, 186, 212);
        private int _lines = 6;
        private const int LineHeight = 2, LineStep = LineHeight-1;
        private bool _drawEndLine = true;
        #endregion
        #region Properties
        public Color EndColor{get{return _endColor;}
            set { _endColor = value; }}
        public Color StartColor{get{return _startColor;}
            set { _startColor = value; }}
        public int Lines {
            get { return _lines; }
            set { _lines = value; }
        }
        public bool DrawEndLine{get{return _drawEndLine;}
            set{_drawEndLine = value;}}
        #endregion
        protected override void  OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Color colorStart = _startColor;
            Color colorEnd = _endColor;

            
            Graphics g = e.Graphics;

            // Stripe pitch is the height divided by Lines, rounded up, and each stripe is one
            // pixel shorter to leave a gap. For example, height 25 with 6 lines gives pitch 5 and
            // stripe height 4.
            int height = e.AffectedBounds.Height,
                scaledLineHeight = (height + Lines-1)/Lines,
                width = e.AffectedBounds.Width,
                realLineHeight = (scaledLineHeight - 1);

            using (LinearGradientBrush lb = new LinearGradientBrush(new Rectangle(0, 0, width, realLineHeight),
                colorStart, colorEnd, LinearGradientMode.Horizontal))
            {
                for (int i = 0; i < Lines; i++)
                {
                    // Stripes start one pixel down and repeat every pitch, so the example above
                    // gives y = 1, 6, 11, 16, 21, 26.
                    Rectangle r = new Rectangle(0, scaledLineHeight*i + LineStep, width, realLineHeight);
                    g.FillRectangle(lb, r);
                }
            }

            // And then draw the grey 1px line at the end
            if (DrawEndLine)
            using (SolidBrush line = new SolidBrush(Color.FromArgb(177, 177, 177)))
            {
                // Covers only the last pixel row (y = height - 1), over any stripe drawn there.
                g.FillRectangle(line, new Rectangle(0, (height - LineStep), width, LineStep ));
            }
        }

        /// <summary>
        /// Left empty so that no border is drawn.
        /// </summary>
        protected override void  OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
