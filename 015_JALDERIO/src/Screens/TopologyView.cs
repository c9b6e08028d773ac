using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// Tab "topology": the place of the topology picture of the EtherCAT chain. The window gives it
    /// nothing but its colours (EtherCat.StyleAndTimer.cs), so it shows an empty area.
    /// </summary>
    public class TopologyView : UserControl
    {
    }
}
