using System;

namespace SmartReg
{
	/// <summary>
	/// The actual registry value type.
	/// </summary>
	public enum ValueType
	{
		/// <summary>
		/// The numbers match the Win32 REG_* type codes, so 5 and 6 are not used here.
		/// </summary>
		String = 1,

		ExpandString = 2,

		Binary = 3,

		DWord = 4,

		MultiString = 7,
	}
}
