/*
 * Hosts an empty user control whose layout comes only from its designer part.
 */
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    public partial class DiagnosticViewCoE : UserControl
    {
        public DiagnosticViewCoE()
        {
            InitializeComponent();
        }
    }
}
