using System.Windows.Forms;

namespace CalraDor
{
	/// <summary>
	/// This form inherits TouchForm fields.
	/// </summary>
	public class TouchFormPortable : TouchForm
	{
        public TouchFormPortable()
        {
         
        }
	}
}
