/*
 * This dialog lets the user pick a slave device described in XML device files and, for that
 * device, a description language. Init passes the file list to DeviceXMLLister and then has
 * fillXmlTreeView build a vendor, group and slave tree whose node Tags hold the parsed objects.
 * Selecting a node refills the language combo from that slave's LCID list. OK closes the dialog
 * only when a slave node is selected, and the caller then reads GetSelectedSlave,
 * GetSelectedLanguage and ShowAdvancedSettings. The form cannot be resized below the size it had
 * when it was constructed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;

namespace JALDERIO.ECAT
{
    public partial class EcatXmlDeviceView : TouchRealForm
    {
        /// <summary>
        /// Minimum size of the form, captured in the constructor and enforced by OnResize.
        /// </summary>
        private int winHeight;
        private int winWidth;
        /// <summary>
        /// Holds the combined messages from the last Init call. fillXmlTreeView adds nothing to it
        /// on success.
        /// </summary>
        private string errString = "";

        public EcatXmlDeviceView()
        {
            InitializeComponent();

            this.Text = "Available XML descriptions";
            // The hidden-devices box stays checked and disabled. The language combo starts with
            // only the "Default language" entry at index 0 and stays disabled until a slave is
            // selected.
            checkBox_ShowHidden.Enabled = false;
            checkBox_ShowHidden.Checked = true;
            comboBox_Language.Items.Add("Default language");
            comboBox_Language.SelectedIndex = 0;
            comboBox_Language.Enabled = false;
            comboBox_Language.DropDownStyle = ComboBoxStyle.DropDownList;//Description Languages

            this.captionBar.MoveBtnVisible = true;
            CloseReally = true;
            DockControls();
            // Captured after InitializeComponent and DockControls have run, so the designer size
            // becomes the minimum size.
            winHeight = this.Height;
            winWidth = this.Width;
            SetMyFormStyle();
        }

        private void DockControls()
        {
            // The buttons and the advanced checkbox follow the bottom edge, and the tree is
            // anchored on all four sides. Enlarging the form therefore grows only the tree.
            this.velretorButton_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.velretorButton_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.comboBox_Language.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.treeView_XmlDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.checkBox_ShowAdvanced.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        }

#pragma warning disable 108
        /// <summary>
        /// Gives both buttons the colors from CalraDor.Display and copies the form's own colors
        /// onto the hidden-devices checkbox, with layout suspended while this happens.
        /// </summary>
        private void SetMyFormStyle()
        {
            // Suspend the layout logic for the form
            this.SuspendLayout();

            this.velretorButton_Cancel.SetColors(CalraDor.Display.ColorActiveBack,
                    CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder,
                    CalraDor.Display.ColorSelectedText);
            this.velretorButton_OK.SetColors(CalraDor.Display.ColorActiveBack,
                    CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder,
                    CalraDor.Display.ColorSelectedText);

            this.checkBox_ShowHidden.ForeColor = this.ForeColor;
            this.checkBox_ShowHidden.BackColor = this.BackColor;

            //Resume the layout logic
            this.ResumeLayout();
        }
#pragma warning restore 108

        public string Init(System.IO.FileInfo[] iXmlFileInfoArray)
        {
            // Fresh lists are created on each call, and the tree is cleared before it is refilled,
            // so Init can be called more than once.
            List<Vendor> vendors = new List<Vendor>();
            List<Slave> slaves = new List<Slave>();
            List<EcatGroup> groupList = new List<EcatGroup>();

            errString = DeviceXMLLister.EcatDeviceLister(iXmlFileInfoArray, ref vendors, ref groupList, ref slaves);
            // The tree's message is appended to the lister's message. For example, an empty vendor
            // list adds "No vendors found!" to whatever the lister returned.
            errString += fillXmlTreeView(vendors, groupList, slaves, this.treeView_XmlDevices);
            return errString;
        }

        /// <summary>
        /// Returns null when no node is selected, because the NullReferenceException is caught. It
        /// also returns null when the selected node holds a Vendor or an EcatGroup, because the
        /// "as" cast fails.
        /// </summary>
        public Slave GetSelectedSlave{
            get{
                try{
                    return (treeView_XmlDevices.SelectedNode.Tag as Slave);
                }
                catch{
                    return null;
                }
            }
        }

        /// <summary>
        /// Combo index 0 is "Default language", so index n maps to xmlLcIdList[n-1]. For example,
        /// index 2 returns the second LCID. The property returns -1 for the default entry, for a
        /// non-slave node, when nothing is selected, or when any exception occurs.
        /// </summary>
        public int GetSelectedLanguage{
            get{
                try{
                    if ((treeView_XmlDevices.SelectedNode.Tag is Slave) && (comboBox_Language.SelectedIndex > 0)){
                        return ((treeView_XmlDevices.SelectedNode.Tag as Slave).xmlLcIdList[comboBox_Language.SelectedIndex -1]);
                    }
                }
                catch{
                }
                return -1;
            }
        }

        public static string fillXmlTreeView(List<Vendor> _vList, List<EcatGroup> _gList, List<Slave> _sList, TreeView tView)
        {
            ImageList imgList = new ImageList();
            // The question-mark image is added first, so it sits at index 0 of a new ImageList
            // that is built on every call.
            imgList.Images.Add(convBmap(EcatXMLReader.questionMarkHexString));
            tView.ImageList = imgList;
            tView.Nodes.Clear();

            // An empty vendor list leaves the tree empty and returns an error. Groups and slaves
            // are then ignored.
            if (_vList.Count != 0){
                foreach (Vendor tvendor in _vList) {
                    TreeNode tn = new TreeNode();
                    // The vendor id is printed in unpadded uppercase hex. For example, id 26 gives
                    // "name  (0x1A)".
                    tn.Text = tvendor.name + "  (0x" + tvendor.id.ToString("X") + ")";
                    tn.Tag = tvendor;
                    setTreeNodeImage(imgList, tn, tvendor.bmpHexString);
                    tView.Nodes.Add(tn);
                }

                // Each group is attached under the root vendor node whose id matches GroupVendor.
                // A group whose vendor is not in the list is not shown.
                foreach (EcatGroup tGroup in _gList) {
                    TreeNode tn = new TreeNode();
                    tn.Text = tGroup.GroupName;
                    tn.Tag = tGroup;
                    setTreeNodeImage(imgList, tn, tGroup.GroupBmpHexString);
                    foreach (TreeNode tn2 in tView.Nodes) {
                        if ((tn2.Tag is Vendor) && (tGroup.GroupVendor == (tn2.Tag as Vendor).id)){
                            tn2.Nodes.Add(tn);
                        }
                    }
                }

                // A slave goes under its vendor node. If that vendor has a group child whose
                // GroupType equals the slave's GroupType, the slave goes there instead. The inner
                // loop keeps overwriting tn3, so the last matching group wins. A slave whose
                // vendId matches no vendor does not appear.
                foreach (Slave tslave in _sList) {
                    TreeNode tn = new TreeNode();
                    // For example, prodCode 26 and revNum 65536 give "name  (0x1A / 0x10000)".
                    tn.Text = tslave.name + "  (0x" + tslave.prodCode.ToString("X") + " / 0x" + tslave.revNum.ToString("X") + ")";
                    tn.Tag = tslave;
                    setTreeNodeImage(imgList, tn, tslave.bmpHexStr);
                    foreach (TreeNode tn2 in tView.Nodes) {
                        if ((tn2.Tag is Vendor)	&& ((tn2.Tag as Vendor).id == tslave.vendId))	{
                            TreeNode tn3 = null;
                            foreach (TreeNode tn4 in tn2.Nodes) {
                                // Slave nodes already added under the vendor are skipped here by
                                // the EcatGroup type test.
                                if ((tn4.Tag is EcatGroup) && ((tn4.Tag as EcatGroup).GroupType == tslave.GroupType)){
                                    tn3 = tn4;
                                }
                            }
                            if (tn3 != null) {
                                tn3.Nodes.Add(tn);
                            }
                            else {
                                tn2.Nodes.Add(tn);
                            }
                        }
                    }
                }
            }
            else{
                return "No vendors found!";
            }

            // Forces a repaint. The empty string returned afterwards signals success to Init.
            tView.Invalidate();
            return "";
        }

        /// <summary>
        /// Appends the converted bitmap and points both the normal and the selected image index at
        /// it. A null or empty string, a failed conversion or any exception leaves the node's
        /// indices untouched.
        /// </summary>
        private static void setTreeNodeImage(ImageList imgList, TreeNode tN, string bmpHexString)
        {
            try{
                if (bmpHexString != null && bmpHexString != ""){
                    Bitmap bmp;
                    if ((bmp = convBmap(bmpHexString)) != null){
                        imgList.Images.Add(bmp);
                        tN.ImageIndex = imgList.Images.Count - 1;
                        tN.SelectedImageIndex = imgList.Images.Count - 1;
                    }
                }
            }
            catch{
            }
        }

        /// <summary>
        /// Parses the hex string two characters per byte, loads the bytes as an image and scales it
        /// to 16x16 when its width is not 16. Any failure returns null, including non-hex
        /// characters, an odd-length string or bytes that are not an image.
        /// </summary>
        private static Bitmap convBmap(string strb)
        {
            try{
                int size = 16;
                byte[] bArr = new byte[strb.Length / 2];
                int setzeByte = 0;
                for (int i = 0; i < strb.Length; i += 2){
                    bArr[i / 2] = Convert.ToByte(strb.Substring(i,2), 16);
                    setzeByte++;
                    // The byte counter resets after every third byte, so bytes are checked in
                    // groups aligned at offsets 0, 3, 6 and so on. Within such a group, FF 00 FF
                    // becomes FF FF FF. For example, bytes 3 to 5 are checked, but bytes 2 to 4
                    // are not.
                    if (setzeByte > 2){
                        setzeByte = 0;
                        if (bArr[i / 2 - 2] == 0xFF && bArr[i / 2 - 1] == 0x00 && bArr[i / 2] == 0xFF)
                            bArr[i / 2 - 1] = 0xFF;
                    }
                }
                Bitmap bmp = new Bitmap(new System.IO.MemoryStream(bArr));

                // Only the width is compared, so a 16-pixel-wide image of another height is
                // returned unscaled.
                if (bmp.Width != size){
                    Bitmap srcBmp = (Bitmap)bmp.Clone();
                    Bitmap orgBmp = bmp;
                    // The image is drawn stretched from a clone onto the new bitmap. The graphics
                    // object, the clone and the loaded original are all disposed, and only the
                    // resized bitmap is returned.
                    bmp = new Bitmap(size, size); // Create a bitmap that we can later draw resized image onto            
                    Graphics g = Graphics.FromImage(bmp);
                    g.DrawImage(srcBmp, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, srcBmp.Width, srcBmp.Height, GraphicsUnit.Pixel, new System.Drawing.Imaging.ImageAttributes());
                    g.Dispose();
                    srcBmp.Dispose();
                    orgBmp.Dispose();
                }

                return (bmp);
            }
            catch{
                return null;
            }
        }

        // "OK Button
        private void velretorButton_OK_Click(object sender, EventArgs e)
        {
            // If no node or a non-slave node is selected, a warning is shown and the dialog stays
            // open. This check is what guarantees GetSelectedSlave is non-null after an OK result.
            if ((treeView_XmlDevices.SelectedNode == null) || !(treeView_XmlDevices.SelectedNode.Tag is Slave)){
                TelmeDor.VELRETORMessageBox.Show(null, "No device selected!", TelmeDor.CommonText.TextWarning,
                    TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Warning, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
                return;
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        public bool ShowAdvancedSettings
        {
            get{
                return checkBox_ShowAdvanced.Checked;
            }
        }


        // "Cancel Button
        private void velretorButton_Cancel_Click(object sender, EventArgs e)
        {
            // Closes with a Cancel result, whatever is selected.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Both overrides are empty, so resizing in this form relies on the anchors set in
        /// DockControls.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        protected override void OnResize(EventArgs e)
        {
            // While the form is minimized, nothing happens at all, not even base.OnResize.
            // Otherwise the width and height are clamped to the size captured at construction.
            // Setting them here raises a new resize event, which then passes unchanged.
            if (this.WindowState != FormWindowState.Minimized) {
                if (this.Width < winWidth)
                    this.Width = winWidth;
                if (this.Height < winHeight)
                    this.Height = winHeight;

                base.OnResize(e);
            }
        }

        private void treeView_XmlDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The combo is reset on every selection, and the code below either fills it for a
            // slave or disables it again.
            comboBox_Language.Items.Clear();
            comboBox_Language.Items.Add("Default language");
            comboBox_Language.Enabled = true;

            try
            {
                if (this.treeView_XmlDevices.SelectedNode.Tag is Slave)
                {
                    List<int> tmpList = (this.treeView_XmlDevices.SelectedNode.Tag as Slave).xmlLcIdList;
                    if (tmpList != null) {
                        foreach (int lLcId in tmpList) {
                            try {
                                // Each LCID becomes one entry showing the culture's English name.
                                // An LCID that CultureInfo rejects is shown as "Unknown (n)"
                                // instead.
                                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(lLcId, false);
                                comboBox_Language.Items.Add(ci.EnglishName + " (" + lLcId + ")");
                            }
                            catch {
                                comboBox_Language.Items.Add("Unknown" + " (" + lLcId + ")");
                            }
                        }
                        // LCID 1033 is preferred, then 2057, and otherwise the default entry is
                        // chosen. The +1 skips the default entry at index 0. For example, the list
                        // {2057, 1033} selects index 2.
                        if (-1 < tmpList.FindIndex((int lLcId) => { return (lLcId == 1033); })) {// English
                            comboBox_Language.SelectedIndex = tmpList.FindIndex((int lLcId) => { return (lLcId == 1033); }) + 1;
                        }
                        else if (-1 < tmpList.FindIndex((int lLcId) => { return (lLcId == 2057); })) {   // British English
                            comboBox_Language.SelectedIndex = tmpList.FindIndex((int lLcId) => { return (lLcId == 2057); }) + 1;
                        }
                        else {
                            comboBox_Language.SelectedIndex = 0;  //default
                        }
                        return;
                    }
                }
            }
            catch {
            }

            // This is reached for vendor or group nodes, for a slave with a null LCID list, or
            // after an exception. In each case the combo is left with only the default entry and
            // disabled.
            comboBox_Language.Items.Clear();
            comboBox_Language.Items.Add("Default language");
            comboBox_Language.SelectedIndex = 0;
            comboBox_Language.Enabled = false;

        }
    }
}
