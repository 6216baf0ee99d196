namespace SmartReg
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;

	/// <summary>
	/// Exception with no message or data of its own.
	/// </summary>
	public class LicenseException : Exception
	{
		public LicenseException() {}
	}
}
