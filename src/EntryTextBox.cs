/*
 * TextBox that implements ITextEditor by passing SelectAll, TextLength, Enabled, Focus and Focused
 * straight to the base control, so MainForm can treat text boxes and labels alike.
 */
namespace SmartReg
{
	using System;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;

	public class EntryTextBox : System.Windows.Forms.TextBox, ITextEditor
	{
		private int myModTopIndex;
		/// <summary>
		/// Slot of this box in its row list; MainForm adds ScrollOffset to it to get the absolute
		/// byte position.
		/// </summary>
		public int Index{get;set;}
		/// <summary>
		/// Selects all known text.
		/// </summary>
		public void SelectAll()
		{
			base.SelectAll();
		}
		public int TextLength
		{
			get
			{
				return base.Text.Length;
			}
		}
		public bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}
		public bool Focus()
		{
			return base.Focus();
		}
		public bool Focused
		{
			get
			{
				return base.Focused;
			}
		}
	}
}
