/*
 * A TextBox subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace VelriMex
{
    public class NCT_TextBox : TextBox
    {
        public NCT_TextBox()
        {
        }
    }
}
