/*
 * A partial TraceListener that sends trace text to a stream writer and quietly discards it while
 * that writer is null.
 */
using System.Diagnostics;
using System.IO;

namespace SmartReg
{
	public partial class FileTraceListener : TraceListener
	{		
		private StreamWriter writer; 
		
		private bool opened;

		public override void Write(string message)
		{
			// A null writer turns writes into no-ops instead of throwing.
			if (writer != null)
				writer.Write(message);
		}

		public override void WriteLine(string message)
		{
			if (writer != null)
				writer.WriteLine(message);
		}
	   
	}
}
