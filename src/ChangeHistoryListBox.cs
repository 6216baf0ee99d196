/*
 * Draws the registry change history as two-line rows, newest first, and maps the selection back to
 * the change it shows. OnPaint sizes the rows to the control, draws them into the OffScreen bitmap
 * and then copies that bitmap inside the one-pixel border that OnPaintBackground draws. The row at
 * scroll index i shows Items[Items.Count - (i + 1)], and SelectedItem uses the same mapping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace SmartReg
{
	internal class ChangeHistoryListBox : KeyListBox
	{
		const int EmptyFontSize = 11;
		const int TextMargin = 5;

		public ChangeHistoryListBox()
		{
		}

		/// <summary>
		/// Casts the item at the raw SelectedIndex to get its Description, without reversing the
		/// index the way SelectedItem does.
		/// </summary>
		public string SelectedFaceName
		{
			get
			{
				return ((RegistryChange) Items[SelectedIndex]).Description;
			}
		}

		/// <summary>
		/// Brush colour for the timestamp line of rows that are not selected.
		/// </summary>
		public Color TimestampColor = Color.White;

		/// <summary>
		/// Typically, a black background will have a white foreground, and a white background will have a black foreground
		/// </summary>
		private Color GetContrastColor(Color backgroundColor)
		{
			// Color.Empty has no usable channels, so it falls back to black.
			if (backgroundColor.Equals(Color.Empty))
			{
				return Color.Black;
			}
			// The sum runs from 0 to 765. For example, (0, 120, 215) sums to 335 and gets black
			// text, while (0, 0, 128) sums to 128 and gets white.
			int brightness = backgroundColor.R + backgroundColor.G + backgroundColor.B;
			if (brightness > 256)
			{
				return Color.Black;
			}
			return Color.White;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Font emptyFont;
			Color bgColor, fColor;
			Graphics measure = CreateGraphics();
			// Each row holds a timestamp line and a description line, so the row is 2.3 times the
			// measured line height.
			int itemHeight = (int)(measure.MeasureString("Ay", Font).Height * 2.3);
			measure.Dispose();
			// Grows the row height until the leftover pixels are fewer than the number of rows.
			// For example, a height of 100 with rows of 30 becomes rows of 33, leaving 1 pixel.
			// A list lower than one row keeps the measured height.
			while(ClientRectangle.Height / itemHeight > 0 && ClientRectangle.Height % itemHeight >= ClientRectangle.Height / itemHeight)
				itemHeight++;
			ItemHeight = itemHeight;
			Graphics g = Graphics.FromImage(OffScreen);
			g.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
			int top = 0;
			if(Items.Count == 0)
			{
				emptyFont = new Font(Font.Name, EmptyFontSize, FontStyle.Bold);
				string message = "(no changes found)";
				int textWidth = (int)g.MeasureString(message, emptyFont).Width;
				// Centres the text and shifts it left by TextMargin. For example, a width of 200
				// and text 120 wide give 40 - 5 = 35.
				int left = (Width - textWidth) / 2 - TextMargin;
				g.DrawString(message, emptyFont, 
					new SolidBrush(ForeColor), left, top + ItemHeight / 2);
			}
			else
			{
				// Draws DrawCount rows, starting at the scroll position.
				for(int index = VScrollBar.Value; index < VScrollBar.Value + DrawCount; index++)
				{
					if (index == SelectedIndex) 
					{
						SolidBrush highlightBrush = new SolidBrush( System.Drawing.SystemColors.Highlight );
						// Leaves room for the scroll bar when it is visible; otherwise it trims 2
						// pixels.
						g.FillRectangle
							(
								highlightBrush, 
								1, top + 1, 
								ClientSize.Width - (VScrollBar.Visible ? VScrollBar.Width : 2), 
								ItemHeight
							);
						highlightBrush.Dispose();
						// Both lines of the selected row use one colour that contrasts with the
						// highlight.
						fColor = bgColor = GetContrastColor(SystemColors.Highlight);
					}
					else
					{
						fColor = ForeColor;
						bgColor = this.TimestampColor;
					}
					// Reverses the index so that the newest change is drawn first. For example,
					// with 5 items, row 0 shows Items[4].
					RegistryChange item = (RegistryChange) Items[Items.Count - (index + 1)];
					SolidBrush timestampBrush = new SolidBrush(bgColor), textBrush = new SolidBrush(fColor);
					g.DrawString(item.Timestamp.ToString(), Font, 
						timestampBrush, 5, top);
					g.DrawString(item.Description, Font, 
						textBrush, 5, top + ItemHeight / 2);
					timestampBrush.Dispose();
					textBrush.Dispose();
					top += ItemHeight;
				}
			}
			
			// The offset of (1, 1) keeps the bitmap inside the border that OnPaintBackground
			// draws.
			e.Graphics.DrawImage(OffScreen, 1, 1);
			g.Dispose();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Only the border is drawn here, because OnPaint already fills the whole client area
			// in the bitmap.
			e.Graphics.DrawRectangle(new Pen(Color.Black), 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}

		public RegistryChange SelectedItem
		{
			get
			{
				// Returns null for no selection or an index past the end, so callers must check
				// before using it.
				if (SelectedIndex == -1 || SelectedIndex >= Items.Count)
					return null;
				return (RegistryChange) Items[Items.Count - (SelectedIndex + 1)];
			}
		}
	}
}
