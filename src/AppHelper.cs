namespace SmartReg
{
	using System;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Message boxes, the version text and the trial count.
	/// </summary>
	public static class AppHelper
	{
		public delegate DialogResult MessageHandler(string text, string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);

		/// <summary>
		/// Shows the message; tests put their own answer here.
		/// </summary>
		public static MessageHandler Prompt = MessageBox.Show;

		public static DialogResult ShowMessage(string text)
		{
			return ShowMessage(text, MessageTable.Messages[MessageTable.AppNameIndex]);
		}

		public static DialogResult ShowMessage(string text, string caption)
		{
			return ShowMessage(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return Prompt(text, caption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// Major.minor of the assembly version, for example "2.1".
		/// </summary>
		public static string GetVersionText()
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			return version.Major + "." + version.Minor;
		}

		/// <summary>
		/// Days left of the trial, from the trial record.
		/// </summary>
		public static int GetRemainingCount()
		{
			return MainForm.TrialDays - MainForm.GetDaysRemaining();
		}
	}
}
