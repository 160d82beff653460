// Stand-in for Windows Media Player's type library (WMPLib), a Windows host that isn't here:
// the names CustMediaPlayer hands its files to (WindowsMediaPlayer.URL, controls.play(),
// controls.stop()). It plays nothing: it records each request, in memory (WindowsMediaPlayer.Requests)
// and as a line ("play <file>" / "stop <file>") appended to WMPLib.log in the program's folder
// (AppDomain.CurrentDomain.BaseDirectory, beside MediaExtractor.exe).
using System;
using System.Collections;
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
		// Every request made to any player, oldest first: "play <file>" or "stop <file>".
		public static ArrayList Requests = ArrayList.Synchronized(new ArrayList());

		private string m_sURL = "";
		private PlayerControls m_Controls;

		public WindowsMediaPlayer()
		{
			m_Controls = new PlayerControls(this);
		}

		public string URL
		{
			get {return m_sURL;}
			set {m_sURL = value == null ? "" : value;}
		}

		public IWMPControls controls
		{
			get {return m_Controls;}
		}

		public static string LogPath
		{
			get {return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WMPLib.log");}
		}

		internal void Record(string sRequest)
		{
			string sLine = sRequest + " " + m_sURL;
			Requests.Add(sLine);
			try
			{
				File.AppendAllText(LogPath, DateTime.Now.ToString("s") + " " + sLine + Environment.NewLine);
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
