/*
 * Builds a small dialog in code: one drop-down for the axis count of a channel (2 to 5) and one
 * drop-down per channel offering Mill, Lathe or RLS, laid out in rows 28 pixels apart. The OK and
 * Cancel buttons below set DialogResult and close. The caller reads the choices afterwards through
 * SelectAxisNr and SelectType.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FormType = AlnoTo.Parameters.Params.FormTypeEnum;

namespace CalvoLio
{
    /// <summary>
    /// Defaults dialog of the parameter editor (Param_Form1.miSetDef): the number of axes a channel and the
    /// machine type of each channel (Mill, Lathe or RLS, the laser machine)
    /// </summary>
    public class SelectDef : CalraDor.TouchForm
    {
        private ComboBox comboAxis = new ComboBox();
        /// <summary>
        /// One combo per channel; the array length comes from NumberOfChannels and the constructor
        /// fills every slot.
        /// </summary>
        private ComboBox[] comboType = new ComboBox[AlnoTo.Direct.Config.NumberOfChannels];
        private TelmeDor.VELRETORButton buttonOk = new TelmeDor.VELRETORButton();
        private TelmeDor.VELRETORButton buttonCancel = new TelmeDor.VELRETORButton();

        public SelectDef(Control parent)
        {
            this.CloseReally = true;
            this.captionBar.Text = CalvoLio_Resource.WindowParamaText;
            comboAxis.DropDownStyle = ComboBoxStyle.DropDownList;
            comboAxis.Items.AddRange(new object[] { 2, 3, 4, 5 });
            // Index 1 selects the item 3, the default axis count; items are boxed ints, so
            // SelectAxisNr can cast SelectedItem to int.
            comboAxis.SelectedIndex = 1;
            comboAxis.Location = new Point(110, 10);
            ClientPanel.Controls.Add(new Label { Text = "Axes", Location = new Point(10, 12), Width = 95 });
            ClientPanel.Controls.Add(comboAxis);
            for (int i = 0; i < comboType.Length; i++)
            {
                comboType[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 40 + 28 * i) };
                comboType[i].Items.AddRange(new object[] { FormType.Mill, FormType.Lathe, FormType.RLS });
                // Channel 1 starts as Mill and every further channel as Lathe.
                comboType[i].SelectedIndex = i == 0 ? 0 : 1;
                ClientPanel.Controls.Add(new Label { Text = "L" + (i + 1), Location = new Point(10, 42 + 28 * i), Width = 95 });
                ClientPanel.Controls.Add(comboType[i]);
            }
            buttonOk.Text = "OK";
            buttonCancel.Text = CalvoLio_Resource.Param_Cancel;
            // Buttons sit one row below the last combo: with 2 channels at y = 106, client size
            // 250 × 146 and form size 254 × 172.
            buttonOk.Bounds = new Rectangle(10, 50 + 28 * comboType.Length, 90, 32);
            buttonCancel.Bounds = new Rectangle(140, 50 + 28 * comboType.Length, 90, 32);
            // DialogResult is set before Close so the caller sees which button was pressed.
            buttonOk.Click += delegate { DialogResult = DialogResult.OK; Close(); };
            buttonCancel.Click += delegate { DialogResult = DialogResult.Cancel; Close(); };
            ClientPanel.Controls.Add(buttonOk);
            ClientPanel.Controls.Add(buttonCancel);
            this.ClientSizeMain = new Size(250, 90 + 28 * comboType.Length);
            this.Size = new Size(254, 116 + 28 * comboType.Length);
            this.Location = CalraDor.Display.Center(this);
        }

        /// <summary>Number of axes a channel</summary>
        public int SelectAxisNr { get { return (int)comboAxis.SelectedItem; } }

        /// <summary>Machine type of each channel</summary>
        public FormType[] SelectType { get { return Array.ConvertAll(comboType, c => (FormType)c.SelectedItem); } }
    }
}
