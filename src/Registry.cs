/*
 * Shared registry types: root hive identifiers, a comparable entry naming a hive and path, event
 * payloads for search results and messages, and an abstraction over text-editing controls.
 */
using System;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SmartReg
{
	/// <summary>
	/// These are the standard Win32 predefined root key handles. They exceed int's range, so the
	/// enum is backed by uint.
	/// </summary>
	public enum RegistryHive : uint
	{
		HKCR = 0x80000000,
		HKCU = 0x80000001,
		HKLM = 0x80000002,
		HKU  = 0x80000003,
	}

	public partial class RegistryEntry : IComparable
	{	
		public RegistryHive Hive;

		public string Path;
	}	
 
	public class SearchResultEventArgs : EventArgs
	{
		public SearchResult Entry;		
	}

	public class MessageEventArgs : EventArgs
	{
		public String Message;

		public MessageEventArgs(String message)
		{
			Message = message;
		}
	}   
	
	public interface ITextEditor
	{
		String Text { get; set; }

		int TextLength { get; }

		int Index { get; set; }
				
		bool Enabled { get; set; }

		Color BackColor { get; set; }

		bool Focused { get; }

		bool Focus();

		void SelectAll();				
	}
}
