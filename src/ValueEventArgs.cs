/*
 * Event payload that wraps one registry key, passed through its constructor and kept in a public,
 * writable field.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;	
using Microsoft.WindowsCE.Forms;

namespace SmartReg
{
	public class ValueEventArgs : EventArgs
	{
		public RegistryKey Item;

		public ValueEventArgs(RegistryKey item)
		{
			Item = item;
		}
	}  
}
