/*
 * El componente para la línea de truncamiento en un control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rentetix.Components
{
	/// <summary>
	/// Draws a vertical line over the full height of the control, at the x position where a run of
	/// Threshold '#' characters would end, shifted right by LeftOffset.
	/// </summary>
	public class TruncationLine
	{
		private readonly Control control;
		private readonly Brush brush;
		private int truncationThreshold;
		private string sampleText;
		/// <summary>
		/// Marks sampleText as stale; it is set by the Threshold setter and cleared once the text
		/// is rebuilt.
		/// </summary>
		private bool recalculateThreshold;

		public TruncationLine(Control control, Brush brush, int truncationThreshold)
		{
			this.control = control;
			this.brush= brush;
			
			// Assigns through the property so the stale flag is set and the first Draw builds the
			// sample text.
			this.Threshold = truncationThreshold;
		}
		
		public Font Font { get; set; }
		
		public int Threshold
		{
			get { return this.truncationThreshold; }
			set
			{
				this.truncationThreshold = value;
				this.recalculateThreshold = true;
			}
		}
		
		public int LeftOffset { get; set; }
		
		public void Draw()
		{
			using (Graphics g = this.control.CreateGraphics())
			using (Pen pen = new Pen(this.brush)) {
				int offset = this.CalculateThresholdOffset();
				offset += this.LeftOffset;
				
				int height = this.control.Height;
				
				g.DrawLine(pen, offset, 0, offset, height);
			}
		}
		
		private int CalculateThresholdOffset()
		{
			using (Graphics g = this.control.CreateGraphics()) {
				Font font = this.Font ?? this.control.Font;
				
				this.CreateSampleText();
				SizeF sz = g.MeasureString(this.sampleText, font);
				
				float offset = sz.Width;
				// The width is rounded down to whole pixels, so 57.8 becomes 57.
				return (int)Math.Floor(offset);
			}
		}
		
		private void CreateSampleText()
		{
			// The text is reused unless Threshold changed. With a threshold of zero, the text
			// stays empty and is rebuilt on every call.
			if (!this.recalculateThreshold && !string.IsNullOrEmpty(this.sampleText)) {
				return;
			}
			
			this.sampleText = string.Empty;
			for (int i = 0; i < this.truncationThreshold; i++) {
				this.sampleText += "#";
			}
			
			this.recalculateThreshold = false;
		}
	}
}
