namespace Spider {
	using System;
	using System.Windows.Forms;

	public partial class MainForm {
		/* While the splash screen shows, the main window starts minimized: the splash screen shows it when it closes. */
		[STAThread]
		static void Main(string[] args) {
			if(APPCONSTANTS.bTrialVersion && APPCONSTANTS.iTrialDayLeft <= 0) {
				MessageBox.Show("The trial period of All Media Extractor is over.", "Trial Version", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			MainForm MyForm = new MainForm(args);
			if(!MyForm.IsDisposed) {
				foreach(Form form in Application.OpenForms) {
					if(form is SplashScreen)
						MyForm.WindowState = FormWindowState.Minimized;
				}
				Application.Run(MyForm);
			}
		}
	}
}
