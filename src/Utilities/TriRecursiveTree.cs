/*
 * Declares delegate types for progress, closing and directory callbacks; WebAutomator.Start wraps
 * the form's ProgessStep in fProgStep.
 */
namespace Utilities
{
    public delegate void fProgInit (int iMax, string sComment);
	public delegate void fProgStep();
	public delegate bool fClosing();
	public delegate void fProgFinish();
	public delegate void fProcessDir(string sPath);
	public delegate void fItemExplored(string sPath);
	public delegate bool fDepth(int iDepth);
}
