/*
 * Label that can stand in a list of ITextEditor cells beside text boxes. SelectAll does nothing,
 * TextLength counts the label's text, and the Enabled setter ignores the value.
 */
namespace SmartReg
{
	using System;
	using System.Windows.Forms;

	public class EntryLabel : System.Windows.Forms.Label, ITextEditor
	{
		public int ordinal;
		/// <summary>
		/// Slot of this cell in its row list, read like the text box's Index.
		/// </summary>
		public int Index { get; set; }
		public void SelectAll()
		{
		}
		public int TextLength
		{
			get
			{
				return this.Text.Length;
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
