using System.Diagnostics;
using System.IO;

namespace SmartReg
{
	public partial class FileTraceListener : TraceListener
	{		
		/// <summary>
		/// Stream where the trace text is written.
		/// </summary>
		private StreamWriter writer; 
		
		/// <summary>
		/// Tracks whether the writer has been opened.
		/// </summary>
		private bool opened;
	   
	}
}
