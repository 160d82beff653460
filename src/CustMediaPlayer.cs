using System;
using System.Drawing;
using System.Windows.Forms;
using WMPLib;

namespace Spider
{
	/* MainForm's audio and video preview: hands the file to Windows Media Player and shows which file it plays */
	public class CustMediaPlayer : Control
	{
		private WindowsMediaPlayer m_Player;
		private string m_sFileName;
		private bool m_bPlaying;
		private System.Drawing.Image m_imgMedia;

		public CustMediaPlayer()
		{
			m_Player = new WindowsMediaPlayer();
			m_sFileName = null;
			m_bPlaying = false;
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
		}
		public string FileName
		{
			get {return m_sFileName;}
		}
		public void Open(string sFileName)
		{
			// Stop runs before the URL changes so that m_bPlaying always describes the file in
			// m_sFileName.
			if (m_bPlaying)
				Stop();
			m_sFileName = sFileName;
			// This control owns m_imgMedia, so the old image is disposed before the reference is
			// replaced.
			if (m_imgMedia != null)
				m_imgMedia.Dispose();
			m_imgMedia = ImagePanel.GetImage(sFileName);
			m_Player.URL = sFileName;
			m_Player.controls.play();
			m_bPlaying = true;
			Invalidate();
		}
		public void Stop()
		{
			if (m_bPlaying)
			{
				m_Player.controls.stop();
				m_bPlaying = false;
			}
		}
		protected override void OnPaint(PaintEventArgs pea)
		{
			base.OnPaint(pea);
			if (m_sFileName == null)
				return;
			Graphics grfx = pea.Graphics;
			int iTop = ClientSize.Height / 3;
			if (m_imgMedia != null)
			{
				// The image is centred across, and its middle sits on the line a third of the way
				// down, clamped at 0. For a 300 px high client and an 80 px image, iTop is 100,
				// the image top is 60 and the caption starts at 150.
				Rectangle rectImage = new Rectangle((ClientSize.Width - m_imgMedia.Width) / 2, Math.Max(0, iTop - m_imgMedia.Height / 2), m_imgMedia.Width, m_imgMedia.Height);
				grfx.DrawImage(m_imgMedia, rectImage);
				iTop = rectImage.Bottom + 10;
			}
			StringFormat strfmt = new StringFormat();
			strfmt.Alignment = StringAlignment.Center;
			using (Brush brush = new SolidBrush(ForeColor))
				grfx.DrawString((m_bPlaying ? "Playing: " : "Stopped: ") + System.IO.Path.GetFileName(m_sFileName), Font, brush, new RectangleF(0, iTop, ClientSize.Width, ClientSize.Height - iTop), strfmt);
			strfmt.Dispose();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Stop();
				if (m_imgMedia != null)
					m_imgMedia.Dispose();
				m_imgMedia = null;
			}
			base.Dispose(disposing);
		}
	}
}
