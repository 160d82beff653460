using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// The product's constants. This build is the trial version: it lasts iTrialDays
	/// from its first use, counted by Utils.UpdateFileKey.
	/// </summary>
	public class APPCONSTANTS
	{
		public const bool bTrialVersion = true;
		public const int iTrialDays = 30;
		public const string STR_TRIALKEY = "{5E0B2C61-7A4D-4F0E-9C3B-4D6564696145}";
		public const string STR_TRIALFILE = "MediaExtractor.key";
		public const string helpfile = "MediaExtractor.htm";

		// the days used come back as 31 when the clock was set back: the trial is then over
		public static int iTrialDayLeft = iTrialDays - Utilities.Utils.UpdateFileKey(STR_TRIALKEY, Application.StartupPath + "\\" + STR_TRIALFILE);
	}
}
