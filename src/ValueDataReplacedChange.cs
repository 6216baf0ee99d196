/*
 * Records replaced value data. It keeps ValueDataChange's descriptions and XML but writes no
 * binary data or index record.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// Summary description for NewTextValueCreation.
	/// </summary>
	public class ValueDataReplacedChange : ValueDataChange
	{
		/// <summary>
		/// The array is cloned here and cloned again by ValueDataChange, so the record keeps its
		/// own copy.
		/// </summary>
		public ValueDataReplacedChange(
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType type,
			byte[] oldvalue) : base(timeStamp, fullKeyName, valueName, type, (byte[]) oldvalue.Clone())
		{
		}

		public override byte[] BinaryData
		{
			get
			{
				return null;
			}
		}

		public override byte[] BinaryIndex
		{
			get
			{
				return null;
			}
		}
	}
}
