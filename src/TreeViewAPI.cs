using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;

namespace SmartReg
{
	public enum LogLevel
	{
		First,
		Second,
		Third
	}

	/// <summary>
	/// One logged change; the fields are readonly, so they can only be set inside this class.
	/// </summary>
	public class LogEntry
	{
		public readonly LogLevel Level;
		public readonly RegistryKey Target;
		public readonly RegistryValue Source;

		public LogEntry(LogLevel level, RegistryKey target, RegistryValue source)
		{
			Level = level;
			Target = target;
			Source = source;
		}
	}	
}
