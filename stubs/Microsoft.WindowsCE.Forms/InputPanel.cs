// Stand-in for the .NET Compact Framework's device library Microsoft.WindowsCE.Forms:
// only what the program calls. There is no soft input panel on this host, so the panel
// just keeps its Enabled flag.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}
