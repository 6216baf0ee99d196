using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SmartReg
{
	/// <summary>
	/// Scrolling owner-drawn list: the subclass paints DrawCount rows from VScrollBar.Value into
	/// OffScreen; rows are picked with the stylus or the arrow keys.
	/// </summary>
	internal class KeyListBox : Control
	{
		public ArrayList Items = new ArrayList();
		public int ItemHeight = 16;
		public VScrollBar VScrollBar = new VScrollBar();
		public Bitmap OffScreen = new Bitmap(1, 1);
		private int selectedIndex = -1;

		public KeyListBox()
		{
			VScrollBar.Dock = DockStyle.Right;
			VScrollBar.Visible = false;
			VScrollBar.ValueChanged += delegate { Invalidate(); };
			Controls.Add(VScrollBar);
		}

		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				selectedIndex = value;
				Invalidate();
			}
		}

		private int VisibleRows
		{
			get
			{
				return Math.Max(1, ClientSize.Height / ItemHeight);
			}
		}

		/// <summary>
		/// The number of rows to draw from the first visible one.
		/// </summary>
		public int DrawCount
		{
			get
			{
				return Math.Max(0, Math.Min(Items.Count - VScrollBar.Value, VisibleRows));
			}
		}

		/// <summary>
		/// Scrolls so that the row at index is on screen.
		/// </summary>
		public void EnsureVisible(int index)
		{
			VScrollBar.Maximum = Math.Max(0, Items.Count - 1);
			VScrollBar.LargeChange = VisibleRows;
			VScrollBar.Visible = Items.Count > VisibleRows;
			if (index < VScrollBar.Value)
				VScrollBar.Value = Math.Max(0, index);
			else if (index >= VScrollBar.Value + VisibleRows)
				VScrollBar.Value = Math.Min(index - VisibleRows + 1, Math.Max(0, Items.Count - VisibleRows));
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			OffScreen = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
			base.OnResize(e);
			EnsureVisible(Math.Max(0, selectedIndex));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			int index = VScrollBar.Value + e.Y / ItemHeight;
			if (index < Items.Count)
				SelectedIndex = index;
			base.OnMouseDown(e);
		}

		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			return keyData == System.Windows.Forms.Keys.Up || keyData == System.Windows.Forms.Keys.Down || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Up && selectedIndex > 0)
				SelectedIndex--;
			else if (e.KeyCode == System.Windows.Forms.Keys.Down && selectedIndex < Items.Count - 1)
				SelectedIndex++;
			EnsureVisible(selectedIndex);
			base.OnKeyDown(e);
		}
	}
}
