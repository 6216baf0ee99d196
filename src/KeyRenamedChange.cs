/*
 * Describes a key rename for the history list only. Its empty XML makes Record skip WriteXML, and
 * it has no binary index or data.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace SmartReg
{
	/// <summary>
	/// Summary description for KeyRenameChange.
	/// </summary>
	public partial class KeyRenamedChange : RegistryChange
	{
		/// <summary>
		/// Holds the previous key name.
		/// </summary>
		protected string OldName;

		public override string XML
		{
			get
			{
				return string.Empty;
			}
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

		public override string Description
		{
			get
			{
				return "Key renamed";
			}
		}

		public override string Detail
		{
			get
			{
				return "Key renamed";
			}
		}
	}
}
