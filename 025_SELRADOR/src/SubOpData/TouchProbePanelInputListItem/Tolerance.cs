/*
 * Gives the partial Tolerance class a public parameterless constructor with an empty body.
 */
using System.Windows.Forms;

namespace SELRADOR.SubOpData.TouchProbePanelInputListItem
{
    public partial class Tolerance
    {
        public Tolerance()
        {
        }
    }
}
