/*
 * Draws a white header with an optional square image on the left and a main title and sub title
 * beside it. Setting any property invalidates the control, so it repaints with the new value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace syviLia.MiscFormComponents
{
	///A header that draws an image beside a main title and a sub title.
	public class uctTitledPanel : UserControl
	{
		private Image oImage;
		private String sMainTitle = "";
		private String sSubTitle = "";

		public uctTitledPanel()
		{
			this.BackColor = Color.White;
			// ResizeRedraw repaints the whole control on resize, which is needed because the image
			// size depends on Height.
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
		}

		#region Properties
		public Image image
		{
			get { return oImage; }
			set { oImage = value; Invalidate(); }
		}

		public String mainTitle
		{
			get { return sMainTitle; }
			set { sMainTitle = value; Invalidate(); }
		}

		public String subTitle
		{
			get { return sSubTitle; }
			set { sSubTitle = value; Invalidate(); }
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int iLeft = 10;
			if (oImage != null)
			{
				// The image is a square of side Height - 20 with 10-pixel margins. With Height 80
				// it is 60 pixels and the titles start at x 80.
				e.Graphics.DrawImage(oImage, 10, 10, Height - 20, Height - 20);
				iLeft = Height;
			}
			// The 20-point bold font is created for each paint and disposed straight after.
			using (Font oMainFont = new Font(Font.FontFamily, 20, FontStyle.Bold))
			{
				e.Graphics.DrawString(sMainTitle, oMainFont, Brushes.Black, iLeft, 15);
			}
			// The sub title is drawn at y 55 below the main title, in the control's own font.
			e.Graphics.DrawString(sSubTitle, Font, Brushes.DimGray, iLeft, 55);
		}
	}
}
