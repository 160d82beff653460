using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Spider;
using Xunit;

// The program keeps its state in statics (Utils, SpiderSettings' media types): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MediaExtractor.Tests
{
	/// <summary>
	/// Reaches the forms' private members, as a user reaches them through the window.
	/// </summary>
	public static class TestSupport
	{
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object o, string sField)
		{
			// A Type passed as the object means a static field, read with no instance.
			return (T)Field(o, sField).GetValue(o is Type ? null : o);
		}

		public static void Set(object o, string sField, object value)
		{
			Field(o, sField).SetValue(o is Type ? null : o, value);
		}

		public static object Call(object o, string sMethod, params object[] args)
		{
			// DeclaredOnly with NonPublic returns no private members of base classes, so each base
			// type is searched in turn. A method matches by name and parameter count only, and the
			// first found is called.
			for (Type t = o is Type ? (Type)o : o.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(ALL | BindingFlags.DeclaredOnly))
					if (m.Name == sMethod && m.GetParameters().Length == args.Length)
						try
						{
							return m.Invoke(o is Type ? null : o, args);
						}
						catch (TargetInvocationException ex)
						{
							// Rethrowing the inner exception lets tests assert the program's own
							// exception type, as with ObjectDisposedException at StartMainForm.
							throw ex.InnerException;
						}
			throw new MissingMethodException(o.ToString(), sMethod);
		}

		static FieldInfo Field(object o, string sField)
		{
			for (Type t = o is Type ? (Type)o : o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(sField, ALL | BindingFlags.DeclaredOnly);
				if (f != null)
					return f;
			}
			throw new MissingFieldException(o.ToString(), sField);
		}

		/// <summary>A new empty folder under the temporary folder.</summary>
		public static string NewFolder()
		{
			string sDir = Path.Combine(Path.GetTempPath(), "me-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			return sDir;
		}

		/// <summary>Writes a file of the given size, made of one repeated byte.</summary>
		public static string WriteFile(string sPath, int iSize)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			File.WriteAllBytes(sPath, new byte[iSize]);
			return sPath;
		}

		/// <summary>The main window, made as Main makes it, with the given command line.</summary>
		public static MainForm StartMainForm(params string[] args)
		{
			MainForm form = new MainForm(args);
			form.Show();
			// as at a start, the splash screen goes before the window is used: none lingers on a thread that ended
			Form splash = Get<Form>(Get<AppStarter>(form, "m_AppStart"), "m_SpScreen");
			Pump(() => splash.IsDisposed, 10000);
			return form;
		}

		/// <summary>
		/// Runs body on a thread of its own, and fails rather than wait for ever: MainForm names
		/// its thread "Principal", which a thread allows once.
		/// </summary>
		public static void OnOwnThread(Action body)
		{
			Exception exFailed = null;
			System.Threading.Thread thread = new System.Threading.Thread(delegate() {
				try
				{
					// Mono keeps a window timer started on a thread without a message queue aside, for
					// whichever thread next activates a window: the thread has its queue first
					Application.DoEvents();
					body();
				}
				catch (Exception ex)
				{
					exFailed = ex;
				}
			});
			// Windows Forms windows need a single-threaded apartment.
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			// As a background thread, a thread that never ends does not keep the test process
			// alive.
			thread.IsBackground = true;
			thread.Start();
			if (!thread.Join(120000))
			{
				// its message loop would share the X connection with the next tests' windows
				thread.Abort();
				throw new TimeoutException("The window was still open after two minutes.");
			}
			if (exFailed != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exFailed).Throw();
		}

		/// <summary>Runs the window's messages until bDone answers true or iTimeoutMs pass; answers bDone.</summary>
		public static bool Pump(Func<bool> bDone, int iTimeoutMs)
		{
			DateTime end = DateTime.Now.AddMilliseconds(iTimeoutMs);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (bDone())
					return true;
				System.Threading.Thread.Sleep(20);
			}
			// This last check counts a condition that became true during the final sleep.
			return bDone();
		}
	}

	/// <summary>
	/// While it lives, answers the modal windows that open on this thread, as a user would:
	/// each message box is read into Messages and closed with its first button; any other
	/// dialog goes to the handler given, which answers true once it has filled and closed it
	/// (false: ask again at the next tick). Without a handler other dialogs are left alone.
	/// </summary>
	public class Dialogs : IDisposable
	{
		public ArrayList Messages = new ArrayList();
		public ArrayList Seen = new ArrayList();
		private Func<Form, bool> m_Handler;
		private Timer m_Timer;
		private Hashtable m_Done = new Hashtable();

		public Dialogs() : this(null)
		{
		}

		public Dialogs(Func<Form, bool> handler)
		{
			m_Handler = handler;
			m_Timer = new Timer();
			m_Timer.Interval = 100;
			m_Timer.Tick += new EventHandler(OnTick);
			m_Timer.Start();
		}

		public string LastMessage
		{
			get {return Messages.Count > 0 ? (string)Messages[Messages.Count - 1] : null;}
		}

		void OnTick(object sender, EventArgs e)
		{
			// A copy is walked, because closing a message box changes Application.OpenForms during
			// the loop.
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				// m_Done keeps a form that was already answered from being answered again at the
				// next tick while it is still closing.
				if (!form.Modal || !form.Visible || m_Done.ContainsKey(form))
					continue;
				// Message boxes are recognised only by their type name.
				if (form.GetType().Name == "MessageBoxForm")
				{
					m_Done[form] = true;
					string sText = null;
					// Every private string field whose name holds "text" is read, and the last one
					// found wins.
					foreach (FieldInfo f in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
						if (f.FieldType == typeof(string) && f.Name.IndexOf("text") >= 0)
							sText = (string)f.GetValue(form);
					Messages.Add(sText);
					foreach (Control c in form.Controls)
						if (c is Button)
						{
							((Button)c).PerformClick();
							break;
						}
				}
				else
				{
					// Seen gets a form at every tick until the handler answers true, so it may
					// appear several times.
					Seen.Add(form);
					if (m_Handler == null || !m_Handler(form))
						continue;
					m_Done[form] = true;
				}
			}
		}

		public void Dispose()
		{
			m_Timer.Stop();
			m_Timer.Dispose();
		}
	}
}
