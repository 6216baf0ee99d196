namespace SmartReg
{
	using System;

	/// <summary>
	/// Exception with no message or data of its own; callers distinguish it only by type.
	/// </summary>
	public class RegistryException : Exception
	{
		public RegistryException() {}
	}
}
