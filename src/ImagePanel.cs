using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace Spider
{
	public class ImagePanel : Panel
	{
		// Scaled size of thumbnail bitmaps:
		const int cxButton = 130;
		const int cyButton = 130;
		const int cyCheck = 30;
		
		// Picture that the user clicked:
		private Button btnClicked;
		public bool m_bPreview;
	
		// For enumerating file names in directory:
		private string[] astrFileNames;
		private int i;
		private int x;
		private int y;

		//Define an event type 
		public event EventHandler ImageClicked;
		ToolTip tooltip = new ToolTip();
		public ImagePanel()
		{
			m_bPreview = false;
			this.AutoScroll = true;
			InitializeComponent();
		}
		public Control ClickedControl
		{
			get {return btnClicked;}
		}
		public System.Drawing.Image ClickedImage
		{
			get 
			{
				try
				{
					return Image.FromFile((string)btnClicked.Tag);
				}
				catch
				{
					return null;
				}
			}
		}
		public bool Preview
		{
			get {return m_bPreview;}
		}
		// Public method to display a new set of thumbnails:
		public void ShowImages(string strDirectory)
		{
			Controls.Clear();
			tooltip.RemoveAll();
			// Create array of file names:
			try
			{
				astrFileNames = Directory.GetFiles(strDirectory);
			}
			catch
			{
				//Directory not exist
				return;
			}			
			// Reset panel width:
			i = 0;
			x = 0;
			y = 0;
			
			DisplayImages();
		}
		public void ShowImages(String[] strImagePaths)
		{
			Controls.Clear();
			tooltip.RemoveAll();
			
			// Create array of file names:
			try
			{
				astrFileNames = strImagePaths;
			}
			catch
			{
				//array is null
				return;
			}			
			i = 0;
			x = 0;
			y = 0;
			
			DisplayImages();
		}

		// Create the bitmaps in a loop:
		private void DisplayImages()
		{
			System.Drawing.Image image;
			String strPath = "";
			while (i < astrFileNames.Length)
			{
				try
				{
					strPath = astrFileNames[i];
					MediaType MType;
					MType = SpiderSettings.GetTypeOfMedia(strPath);
					if (MType == MediaType.Picture )
					{
						// Load the bitmap at natural size:
						image = new Bitmap(strPath);
					}
					else
					{
						//Load the bitmap according of the media Type
						image = GetImage(strPath);
					}
				}    
				catch 
				{
					//Impossible to load this image so file probably corrupted
					try
					{
						System.IO.File.Delete(strPath);
					}
					catch{}
					i ++;
					continue;
				}
				// Mono gives no resolution to a picture that holds none: Windows' 96 dpi
				if (image.HorizontalResolution == 0)
					((Bitmap)image).SetResolution(96, 96);
				// Save the image resolution:("because it will be lost)
				int iXsize = image.Width;
				int iYsize = image.Height;
				// Get the bitmap size in inches:
				SizeF sizef = new SizeF(
					iXsize / image.HorizontalResolution,
					iYsize / image.VerticalResolution);
				// Scale it for the display:
				float fScale = Math.Min(cxButton / sizef.Width, cyButton / sizef.Height);
				sizef.Width  *= fScale;
				sizef.Height *= fScale;

				// Get the bitmap size in pixels:
				Size size = Size.Ceiling(sizef);
				// Create a thumb-nail size bitmap:
				Bitmap bitmap = new Bitmap(image, size);
				// Dispose the original:
				image.Dispose();
				
				ButtonCheckPanel b ;
				b = new ButtonCheckPanel(astrFileNames[i], Size, bitmap, this,iXsize,iYsize);
				b.Location = new Point(x, y) + (Size) AutoScrollPosition;
				b.Size = new Size(cxButton, cxButton);
				b.Tag = astrFileNames[i];
				Controls.Add(b);
				AdjustXY(ref x, ref y);
				i++;
				
			}
		}
		public static System.Drawing.Image GetImage (String strFile)
		{
			String sResourceId;
			MediaType MType = SpiderSettings.GetTypeOfMedia(strFile);
			switch (MType)
			{
				case MediaType.Audio:
					sResourceId = "ID_BMPAUDIO";
					break;
				case MediaType.Video:
					sResourceId = "ID_BMPVIDEO";
					break;
				default:
					sResourceId = "ID_BMPUNKNOW";
					break;
			}
			ResourceManager RM = new ResourceManager(typeof(ImagePanel));
			return ( System.Drawing.Image) RM.GetObject(sResourceId+".Image");
		}
		public void ButtonOnClick(object obj, EventArgs ea)
		{
			if (obj is Button)
			{
				btnClicked = (Button) obj;
				m_bPreview = !m_bPreview;
				// Raise an event to say button was clicked:
				if(ImageClicked != null)
				ImageClicked(this, EventArgs.Empty);
			}
		}

		protected override void OnResize(EventArgs ea)
		{
			base.OnResize(ea);
		
			// Redraw the panel contents:
			Redraw();
		
		}
		
	    public void Redraw()
		{
			int x = 0;
			int y = 0;
		
			// Reset the scroll bar before redrawing buttons:
			AutoScrollPosition = Point.Empty;
		
			// Move each button:
			foreach (Control child in Controls)
				if (child is Panel)
				{
					child.Location = new Point(x, y) + (Size) AutoScrollPosition;
					AdjustXY(ref x, ref y);
				}
		}
		private void InitializeComponent() 
		{
		}

		// Adjust x,y for next button:
		private void AdjustXY(ref int x, ref int y)
		{
		
			y += cyButton;
			
			if (y + cyButton > Height - SystemInformation.HorizontalScrollBarHeight)
			{
				y = 0;
				x += cxButton;
			}
		}
		private Button GetNextButton(Panel CurPanel, bool bForward)
		{
			Button NextButton = null;
			Control  btn = null;
			while(!(btn is ButtonCheckPanel))
				btn = GetNextControl(CurPanel, bForward);
			if((btn is ButtonCheckPanel))
			{
				NextButton = ((ButtonCheckPanel)GetNextControl(btn, bForward)).btn;
				System.Console.WriteLine(btn.GetType().ToString());
			}
			return NextButton;
		}
		public Button GetNextImage(String strTag, bool bForward)
		{
			
			if (this.Controls.Count > 0)
			{
				foreach(Control cnt in this.Controls)
				{
					if (cnt is Panel)
					{
						if (cnt.Tag.ToString()==strTag)
						{
							if ((bForward && Controls.IndexOf(cnt) < Controls.Count - 1) ||
								(!bForward && Controls.IndexOf(cnt) != 0))
							{
								if (!bForward)
									return ((ButtonCheckPanel)Controls[Controls.IndexOf(cnt) - 1]).btn;
								else
									return ((ButtonCheckPanel)Controls[Controls.IndexOf(cnt) + 1]).btn;
							}
							else
							{
								if (bForward)
								{
									
									foreach (Control cnt1 in this.Controls)
										if (cnt1 is Panel)
											return  ((ButtonCheckPanel)cnt1).btn;
								}
								else
								{
									foreach (Control cnt1 in this.Controls)
										if (cnt1 is Panel && Controls.IndexOf(cnt1) == Controls.Count - 1)
											return ((ButtonCheckPanel)cnt1).btn;
								}
							}
						}
					}
				}
			}
			return null;
		}
	}
}
