using System;
using System.Windows.Forms;
using ToolSolid = AlnoTo.Direct.Channel.ToolSolid;

namespace CynoNex
{
    public partial class FEditToolType
    {
        /// <summary>The kernel's answer for a call that succeeded.</summary>
        private const int VELRETOR_RES_NO_ERROR = 0;

        /// <summary>The images of the tool nose positions Q0..Q9 for the Q combo boxes.</summary>
        private void GetToolNoseValueQ()
        {
            TelmeDor.DataListView.DataComboList cq = ToolTypeResource.GetToolNoseValueQ(ChannelIndex);
            for (int i = 0; i < cq.Count && i < imQs.Length; ++i)
                imQs[i] = cq[i].Image;
        }

        /// <summary>The cutting direction can be chosen for a turning tool type (id &gt; 0) only.</summary>
        private void GetToolDir(int turnToolType)
        {
            comboDir.Enabled = turnToolType > 0;
        }

        /// <summary>
        /// Dmin / Dmax of a tool with a cone (taper mill): the diameter at the tip and at the end of the cutting
        /// length (D + 2·Lc·tan(A/2)); the replace picture swaps them (PDminMaxRepl_Click).
        /// </summary>
        private void CalcDminmaxValue(ToolSolid.eToolSolidType type)
        {
            if (type != ToolSolid.eToolSolidType.TaperMill)
                return;
            double d1 = dActD;
            double d2 = dActD + 2 * dActLc * Math.Tan((dActAngle / 2) * Math.PI / 180.0);
            labelDmin.Text = "Dmin: " + String.Format(FormatString, Math.Min(d1, d2)).Replace(",", ".");
            labelDmax.Text = "Dmax: " + String.Format(FormatString, Math.Max(d1, d2)).Replace(",", ".");
        }

        /// <summary>The nose radius of a turning tool is shown as radius or diameter (dDiamD): show its values again.</summary>
        private void ChangeDiamRadiusLathe()
        {
            textRgeoT.Text = String.Format(FormatString, AlnoTo.Channel.Positions.InchDetCalculatorIn(dActRg, ChannelIndex, true)).Replace(",", ".");
            textRwearT.Text = String.Format(FormatString, AlnoTo.Channel.Positions.InchDetCalculatorIn(dActRw, ChannelIndex, true)).Replace(",", ".");
        }

        /// <summary>The mill type list and the tool type list name the same types: keep them on one type.</summary>
        private void ComboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (modMill && comboType.SelectedIndex > -1 && comboType.SelectedIndex < comboTypeT.Items.Count)
                comboTypeT.SelectedIndex = comboType.SelectedIndex;
        }

        /// <summary>G20/G21 (G group 6) of this channel changed: the values are shown in the other unit.</summary>
        private void ModalInfo_EventGCode(int chIndex, int Group, int Value, EventArgs e)
        {
            if (chIndex == ChannelIndex && Group == 6)
                SetUnitDigit(AlnoTo.Channel.ModalInfo.Ggroup == null || (AlnoTo.Channel.ModalInfo.Ggroup[chIndex, 6] != 20 && AlnoTo.Channel.ModalInfo.Ggroup[chIndex, 6] != 70));
        }

        /// <summary>The unit label (mm or inch) of the length values.</summary>
        private void SetUnitDigit(bool metric)
        {
            labelUnit.Text = metric ? TelmeDor.CommonText.TextUnitMm : TelmeDor.CommonText.TextUnitInch;
        }
    }
}
