namespace SmartReg
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;

	/// <summary>
	/// Thrown when the registry refuses to delete a key; no message or data of its own.
	/// </summary>
	public class KeyDeleteException : Exception
	{
		public KeyDeleteException() {}
	}
}
