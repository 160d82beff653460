namespace Spider {
	using System;
	using System.Windows.Forms;

	public partial class MainForm {
		/* The splash screen stays on top of the main window until it closes. The main window does not start
		   minimized: Mono can't restore a window that a window manager such as openbox shows minimized.
		   A window refused by the trial has disposed itself. */
		[STAThread]
		static void Main(string[] args) {
			MainForm MyForm = new MainForm(args);
			if(!MyForm.IsDisposed)
				Application.Run(MyForm);
		}
	}
}
