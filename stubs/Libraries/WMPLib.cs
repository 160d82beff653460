// Stand-in for Windows Media Player's type library (WMPLib), a Windows host that isn't here:
// the names CustMediaPlayer hands its files to (WindowsMediaPlayer.URL, controls.play(),
// controls.stop()). It plays nothing: it records each request as a line ("play <file>" / "stop <file>")
// appended to WMPLib.log in the program's folder (AppDomain.CurrentDomain.BaseDirectory, beside MediaExtractor.exe).
using System;
using System.IO;

namespace WMPLib
{
	public interface IWMPControls
	{
		void play();
		void stop();
	}

	public class WindowsMediaPlayer
	{
		private string m_sURL = "";
		private PlayerControls m_Controls;

		public WindowsMediaPlayer()
		{
			m_Controls = new PlayerControls(this);
		}

		public string URL
		{
			set {m_sURL = value == null ? "" : value;}
		}

		public IWMPControls controls
		{
			get {return m_Controls;}
		}

		internal void Record(string sRequest)
		{
			try
			{
				File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WMPLib.log"), DateTime.Now.ToString("s") + " " + sRequest + " " + m_sURL + Environment.NewLine);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		private class PlayerControls : IWMPControls
		{
			private WindowsMediaPlayer m_Player;

			public PlayerControls(WindowsMediaPlayer Player)
			{
				m_Player = Player;
			}

			public void play()
			{
				m_Player.Record("play");
			}

			public void stop()
			{
				m_Player.Record("stop");
			}
		}
	}
}
