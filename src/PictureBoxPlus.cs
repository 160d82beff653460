using System;
using System.Drawing;
using System.Windows.Forms;

namespace Spider
{
	/* MainForm's picture preview: with NoDistort the picture fills the box keeping its proportions */
	public class PictureBoxPlus : PictureBox
	{
		private bool m_bNoDistort;

		public PictureBoxPlus()
		{
			m_bNoDistort = false;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}
		public bool NoDistort
		{
			get {return m_bNoDistort;}
			set
			{
				m_bNoDistort = value;
				Invalidate();
			}
		}
		// The largest rectangle of the picture's proportions that fits the box, centered in it:
		private Rectangle GetImageRectangle()
		{
			Size sizeClient = ClientSize;
			float fScale = Math.Min((float) sizeClient.Width / Image.Width, (float) sizeClient.Height / Image.Height);
			Size size = new Size((int) (Image.Width * fScale), (int) (Image.Height * fScale));
			return new Rectangle((sizeClient.Width - size.Width) / 2, (sizeClient.Height - size.Height) / 2, size.Width, size.Height);
		}
		protected override void OnPaint(PaintEventArgs pea)
		{
			if (!m_bNoDistort || Image == null)
			{
				base.OnPaint(pea);
				return;
			}
			pea.Graphics.DrawImage(Image, GetImageRectangle());
		}
	}
}
