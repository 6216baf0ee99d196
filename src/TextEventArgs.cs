/*
 * Internal event payload carrying a single writable text field.
 */
using System;

namespace SmartReg
{
	internal class TextEventArgs : EventArgs
	{
		internal String Text;
	}
}
