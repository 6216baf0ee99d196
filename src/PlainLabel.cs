namespace SmartReg
{
	using System.Windows.Forms;

	/// <summary>
	/// Label subclass adding nothing; its constructor only runs the base constructor.
	/// </summary>
	public class PlainLabel : System.Windows.Forms.Label
	{
		public PlainLabel()
		{
		}
	}
}
