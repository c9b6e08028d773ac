/*
 * This control lists the Ethernet adapters reported by the AlnoTo EtherCAT State API and makes the
 * chosen one the selected adapter. Detection runs the first time the control becomes visible, and
 * AdaptersDetect blocks any repeat after that. Adapter records are kept in Adapters and found
 * again by their description text when the combo selection changes, and the matching Name is then
 * passed to SelectEthAdapter.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using AlnoTo.Direct.EtherCAT;

namespace JALDERIO.ECAT
{
    public partial class EmulEthView : UserControl
    {
        // Ethernet adapter data structure
        private struct sAdapter
        {
            /// <summary>
            /// Name is the API device name used for selection. Description is later replaced by the
            /// name returned from GetEthWinDeviceDetByName, and it serves both as the combo text
            /// and as the lookup key.
            /// </summary>
            public string Name;
            public string Description;
            public UInt64 MAC;
            public bool TypeEthernet;
        }

        // Global variables
        bool AdaptersDetect = false;
        /// <summary>
        /// Stays null until detection, then is sized to the adapter count the API reports.
        /// </summary>
        sAdapter[] Adapters = null;

        public EmulEthView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets a list of all connected ethernet adapters
        /// </summary>
        private void GetEthernetAdapters()
        {
            // AdaptersDetect is set only at the end of detection. If an exception is caught in
            // OnVisibleChanged, detection therefore runs again the next time the control is shown.
            if (!AdaptersDetect)
            {
                //Device detecting request
                int nameCount = AlnoTo.Direct.EtherCAT.State.GetNumbOfEthDevices();

                //Creation a array of structure & Init
                Adapters = new sAdapter[nameCount];

                // Loop through all adapters
                for (int i = 0; i < nameCount; i++)
                {
                    // The fixed capacities of 260 and 132 characters bound what the API can write
                    // into these buffers.
                    StringBuilder lpName = new StringBuilder(260, 260);
                    StringBuilder lpDesc = new StringBuilder(132, 132);

                    int real = AlnoTo.Direct.EtherCAT.State.GetEthDeviceDet(ref lpName, ref lpDesc, i);
                    // A nonzero result shows the code and stops the loop, and the remaining array
                    // entries keep their default values.
                    if (real != 0){
                        MessageBox.Show("GetDevDetect Err: " + real);
                        break;
                    }

                    // Save the adapter name
                    Adapters[i].Name = lpName.ToString();

                    //Save the adapter description
                    Adapters[i].Description = lpDesc.ToString();

                    // Get the adapter MAC address; only works with Win_Adapters
                    Adapters[i].MAC = 0x00;
                    StringBuilder lpNameBack = new StringBuilder(132, 132);
                    int type = AlnoTo.Direct.EtherCAT.State.GetEthWinDeviceDetByName(Adapters[i].Name, ref lpNameBack, ref Adapters[i].MAC);
                    // Only adapters with type 1 are added to the combo. Combo indices can
                    // therefore differ from array indices, which is why lookups match on the
                    // description.
                    Adapters[i].TypeEthernet = (type == 1);
                    Adapters[i].Description = lpNameBack.ToString();

                    // Write the adapter description to the combo
                    if (Adapters[i].TypeEthernet)
                        AdapterSelect.Items.Add(Adapters[i].Description);
                }

                StringBuilder lName = new StringBuilder(260, 260);
                int flag = AlnoTo.Direct.EtherCAT.State.GetSelectedEthAdapter(ref lName);
                string lNameS = lName.ToString();

                // A non-negative flag means the API already has a selected adapter, whose entry is
                // found by name and then selected in the combo by its description. Setting
                // SelectedIndex here does not call SelectAdapter, because AdaptersDetect is still
                // false.
                if (flag >= 0)
                {
                    for (int i = 0; i < Adapters.Length; i++)
                    {
                        if (Adapters[i].Name == lNameS)
                        {
                            for (int j = 0; j < AdapterSelect.Items.Count; j++)
                            {
                                if (AdapterSelect.Items[j].ToString() == Adapters[i].Description)
                                {
                                    AdapterSelect.SelectedIndex = j;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // Select the first Adapter
                    if (AdapterSelect.Items.Count > 0)
                    {
                        // SelectAdapter is called directly because the change handler is still
                        // blocked at this point.
                        AdapterSelect.SelectedIndex = 0;
                        SelectAdapter();
                    }
                }
                AdaptersDetect = true;
            }
        }

        private void AdapterSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes are ignored until detection has finished.
            if (AdaptersDetect)
                SelectAdapter();
        }

        private void SelectAdapter()
        {
            for (int i = 0; i < Adapters.Length; i++)
            {
                // Only the first adapter whose description matches is used. If nothing is
                // selected, SelectedItem is null and no adapter matches.
                if (Adapters[i].Description.Equals((string)AdapterSelect.SelectedItem))
                {
                    StringBuilder lN = new StringBuilder(Adapters[i].Name, 260);

                    int selectETH = AlnoTo.Direct.EtherCAT.State.SelectEthAdapter(ref lN);

                    // Only -2 is reported. Other nonzero results from SelectEthAdapter are
                    // ignored.
                    if (selectETH == -2)
                    {
                        MessageBox.Show("SelectAdapter_API Except");
                        return;
                    }
                    
                    break;
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                try
                {
                    // Any exception from detection is shown as a message, and the detection flag
                    // stays false.
                    GetEthernetAdapters();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("GetEthernetAdapters Err: " + ex.Message);
                }
            }
        }

    }
}
