using System.Windows.Forms;

namespace MiriRel
{
    /// <summary>
    /// The global error window, held by CMessages.FError. Nothing in the code creates it or calls a member of it.
    /// </summary>
    public class FGlobalErrorWindow : Form
    {
    }
}
