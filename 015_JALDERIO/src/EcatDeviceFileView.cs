/*
 * Shows one shared list of slaves in two trees: connected slaves on the machine side and
 * unconnected ones on the file side. Init must run first; it stores the list, image list and
 * reader and fills both trees. The "<" button puts the selected file slave into the list in place
 * of the selected machine slave, then rebuilds both trees from the changed list. Both trees share
 * focus handlers that tint the selected node while its tree is unfocused.
 */
using CalraDor;
using AlnoTo.Direct.EtherCAT;

using TelmeDor;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace JALDERIO
{
    public class EcatDeviceFileView : TouchForm
    {
        private bool importStartUpEnable = true;
        private bool importStartUpOverWr = true;
        /// <summary>
        /// Shared with the caller through Init. nctB_SetAct_Click reorders and shrinks it in place,
        /// and both trees are always rebuilt from it afterwards.
        /// </summary>
        private List<Slave> slaves;
        /// <summary>
        /// Chooses which slaves fillTV takes, by their Connected flag: only connected, only
        /// unconnected, or every slave.
        /// </summary>
        private enum FillTVType
        {
            OnLine,
            OffLine,
            All
        }

        #region user defines

        private ImageList imageL;
        private EcatXMLReader xReader;
        /// <summary>
        /// While true, nctB_SetAct_Click makes no change even after the slaves match.
        /// </summary>
        private bool fileImport;
        #endregion user defines

        private IContainer components;
        private System.Windows.Forms.TreeView treeV_Machine;
        private System.Windows.Forms.TreeView treeV_File;
        private System.Windows.Forms.Panel panel2;
        private VELRETORButton nctB_SetAct;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lab_FileName;
        private VELRETORButton nctB_FileOpen;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lab_MachineName;
        private VELRETORButton nctB_Export;
        private System.Windows.Forms.Panel panel5;
        private TouchSplitter splitter1;

        private VELRETORButton nctB_Delete;


        public EcatDeviceFileView()
        {
            InitializeComponent();
            SetMyFormStyle();
        }

        #region public methods

        /// <summary>
        /// Any exception while filling is swallowed, so a tree may be left empty or only partly
        /// filled.
        /// </summary>
        public void Init(List<Slave> iSlaves, ImageList iImList, EcatXMLReader iEReader)
        {
            slaves = iSlaves;
            imageL = iImList;
            xReader = iEReader;
            try
            {
                fillTV(treeV_Machine, slaves, FillTVType.OnLine);
                fillTV(treeV_File, slaves, FillTVType.OffLine);
            }
            catch
            { }
        }

        #region private functions
        private void SetMyFormStyle()
        {
            SuspendLayout();
            panel2.BackColor = BackColor;
            panel2.ForeColor = ForeColor;
            panel3.BackColor = BackColor;
            panel3.ForeColor = ForeColor;
            panel4.BackColor = BackColor;
            panel4.ForeColor = ForeColor;
            panel5.BackColor = BackColor;
            panel5.ForeColor = ForeColor;
            treeV_Machine.BackColor = BackColor;
            treeV_Machine.ForeColor = ForeColor;
            treeV_File.BackColor = BackColor;
            treeV_File.ForeColor = ForeColor;
            nctB_FileOpen.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctB_Export.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctB_Delete.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctB_SetAct.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            ResumeLayout();
        }

        /// <summary>
        /// The selected node keeps the inactive caption colour while another control has focus, so
        /// the selection stays visible.
        /// </summary>
        private void treeV_LostFocus(object sender, EventArgs e)
        {
            try
            {
                TreeView tv = (TreeView) sender;
                if (tv.SelectedNode != null)
                {
                    tv.SelectedNode.BackColor = Display.ColorInactiveCaption;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Undoes treeV_LostFocus by giving the selected node the tree's own back colour.
        /// </summary>
        private void treeV_GotFocus(object sender, EventArgs e)
        {
            try
            {
                TreeView tv = (TreeView) sender;
                if (tv.SelectedNode != null)
                {
                    tv.SelectedNode.BackColor = tv.BackColor;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Rebuilds the tree from scratch in list order. Each node's Tag holds its Slave, which
        /// nctB_SetAct_Click reads back.
        /// </summary>
        private void fillTV(TreeView iTV, List<Slave> iSl, FillTVType iFType)
        {
            iTV.SuspendLayout();
            iTV.Nodes.Clear();
            iTV.ImageList = imageL;
            int HeadIndex = -1;
            int rootNodeindex = -1;
            string strNode = "";
            foreach (Slave slv in iSl)
            {
                if (iFType == FillTVType.All || (iFType == FillTVType.OnLine && slv.Connected) || (iFType == FillTVType.OffLine && !slv.Connected))
                {
                    TreeNode NN = new TreeNode(strNode);
                    NN.Text = slv.GetNumbofPos() + slv.GetConnectionStr();
                    NN.ImageIndex = slv.bmp;
                    NN.SelectedImageIndex = slv.bmp;
                    NN.Tag = slv;
                    // A connected LVDS slave is nested under the most recent connected HEAD root;
                    // otherwise it becomes a root. For example, the list HEAD, LVDS, X, LVDS gives
                    // two roots, HEAD and X, with both LVDS nodes under HEAD. HeadIndex does not
                    // change when X is added.
                    if (slv.phys == DevPhys.LVDS && HeadIndex != -1 && slv.Connected)
                        iTV.Nodes[HeadIndex].Nodes.Add(NN);
                    else
                        rootNodeindex = iTV.Nodes.Add(NN);
                    // rootNodeindex changes only when a node is added as a root. This makes it the
                    // HEAD's own index here.
                    if (slv.phys == DevPhys.HEAD && slv.Connected)
                        HeadIndex = rootNodeindex;
                }
            }
            iTV.ExpandAll();
            iTV.ResumeLayout();
        }
        #endregion private functions

        #region events
        private void nctB_FileOpen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing unless both trees have a selection and the two slaves share product code
        /// and vendor id.
        /// </summary>
        private void nctB_SetAct_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeV_Machine.SelectedNode != null && treeV_File.SelectedNode != null)
                {
                    Slave slvM = (Slave)treeV_Machine.SelectedNode.Tag;
                    Slave slvF = (Slave)treeV_File.SelectedNode.Tag;
                    if (slvM.prodCode == slvF.prodCode && slvM.vendId == slvF.vendId)
                    {
                        bool Copy = false;
                        // production code and vendor id identical, now revision number compared
                        if (slvM.revNum == slvF.revNum)
                        { Copy = true; }
                        else
                        {
                            // wrong revision number
                            if (VELRETORMessageBox.Show(this, ZentaDex_Resource.DEVFILE_REVDIFFQST + "\r\n" + "(0x" + slvM.revNum.ToString("X") + " - 0x" + slvF.revNum.ToString("X") + ")", CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                                Copy = true;
                        }
                        if (Copy)
                        {
                            if (!fileImport)
                            {
                                // Called before the list changes, with the file slave's and
                                // machine slave's physNum values.
                                SlaveSettings.SetDcSync(slvF.physNum, 100, slvM.physNum);
                                // Takes the hardware identity from the machine slave and marks the
                                // slave connected. The next fillTV therefore shows it in the
                                // machine tree instead of the file tree.
                                slvF.revNum = slvM.revNum;
                                slvF.serNum = slvM.serNum;
                                slvF.Connected = true;
                                // The old index is read before the slot is overwritten. The
                                // machine slave's physNum is then used as a list index. For
                                // example, with physNum 2 and the file slave at index 5: slaves[2]
                                // becomes the file slave, index 5 is removed, and the list is one
                                // shorter. The former machine slave is no longer in the list.
                                int idxF = slaves.IndexOf(slvF);
                                slaves[slvM.physNum] = slvF;
                                if (idxF != slvM.physNum)
                                    slaves.RemoveAt(idxF);
                                // Both trees are rebuilt because the list changed. Their node
                                // objects, and the selections, are replaced.
                                fillTV(treeV_Machine, slaves, FillTVType.OnLine);
                                fillTV(treeV_File, slaves, FillTVType.OffLine);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the copy, including a failed cast of a node Tag, is shown to
                // the user as an error message instead of being passed on.
                VELRETORMessageBox.Show(this, ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        #endregion events

        #endregion public methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node0");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Node2", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4});
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Node3");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Node0");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Node2");
            this.treeV_Machine = new System.Windows.Forms.TreeView();
            this.treeV_File = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.nctB_Delete = new TelmeDor.VELRETORButton();
            this.lab_FileName = new System.Windows.Forms.Label();
            this.nctB_FileOpen = new TelmeDor.VELRETORButton();
            this.nctB_SetAct = new TelmeDor.VELRETORButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lab_MachineName = new System.Windows.Forms.Label();
            this.nctB_Export = new TelmeDor.VELRETORButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.splitter1 = new TelmeDor.TouchSplitter();
            this.ClientPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.captionBar.MoveBtnVisible = true;
            this.captionBar.Size = new System.Drawing.Size(596, 22);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.splitter1);
            this.ClientPanel.Controls.Add(this.panel5);
            this.ClientPanel.Controls.Add(this.panel3);
            this.ClientPanel.Size = new System.Drawing.Size(596, 294);
            // 
            // treeV_Machine
            // 
            this.treeV_Machine.CheckBoxes = true;
            this.treeV_Machine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeV_Machine.Location = new System.Drawing.Point(0, 36);
            this.treeV_Machine.Name = "treeV_Machine";
            treeNode1.Checked = true;
            treeNode1.Text = "Node0";
            treeNode2.Text = "Node1";
            treeNode3.Text = "Node0";
            treeNode4.Checked = true;
            treeNode4.Text = "Node1";
            treeNode5.Checked = true;
            treeNode5.Text = "Node2";
            treeNode6.Text = "Node3";
            this.treeV_Machine.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode5,
            treeNode6});
            this.treeV_Machine.ShowPlusMinus = false;
            this.treeV_Machine.ShowRootLines = false;
            this.treeV_Machine.Size = new System.Drawing.Size(317, 258);
            this.treeV_Machine.TabIndex = 0;
            this.treeV_Machine.LostFocus += new System.EventHandler(this.treeV_LostFocus);
            this.treeV_Machine.GotFocus += new System.EventHandler(this.treeV_GotFocus);
            // 
            // treeV_File
            // 
            this.treeV_File.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeV_File.Location = new System.Drawing.Point(25, 36);
            this.treeV_File.Name = "treeV_File";
            treeNode7.Text = "Node0";
            treeNode8.Text = "Node1";
            treeNode9.Text = "Node2";
            this.treeV_File.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode8,
            treeNode9});
            this.treeV_File.ShowLines = false;
            this.treeV_File.ShowPlusMinus = false;
            this.treeV_File.ShowRootLines = false;
            this.treeV_File.Size = new System.Drawing.Size(254, 258);
            this.treeV_File.TabIndex = 1;
            this.treeV_File.LostFocus += new System.EventHandler(this.treeV_LostFocus);
            this.treeV_File.GotFocus += new System.EventHandler(this.treeV_GotFocus);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.nctB_Delete);
            this.panel2.Controls.Add(this.lab_FileName);
            this.panel2.Controls.Add(this.nctB_FileOpen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(279, 36);
            // 
            // nctB_Delete
            // 
            this.nctB_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nctB_Delete.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_Delete.BorderRounded = true;
            this.nctB_Delete.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
            this.nctB_Delete.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_Delete.CaptureFocus = true;
            this.nctB_Delete.EnableBeepByDown = false;
            this.nctB_Delete.EnableStay = false;
            this.nctB_Delete.GlyphImage = null;
            this.nctB_Delete.ImageChangeClick = true;
            this.nctB_Delete.ImageChecked = false;
            this.nctB_Delete.ImageFromTwoBitmap = false;
            this.nctB_Delete.ImageMiddle = false;
            this.nctB_Delete.ImageNextText = false;
            this.nctB_Delete.ImageTransparent = false;
            this.nctB_Delete.ImageZoomFit = false;
            this.nctB_Delete.Inactiv = false;
            this.nctB_Delete.InactivVisible = false;
            this.nctB_Delete.Location = new System.Drawing.Point(251, 5);
            this.nctB_Delete.Multiline = false;
            this.nctB_Delete.Name = "nctB_Delete";
            this.nctB_Delete.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_Delete.Size = new System.Drawing.Size(25, 25);
            this.nctB_Delete.TabIndex = 5;
            this.nctB_Delete.Text = "X";
            this.nctB_Delete.VisibleFocus = true;
            // 
            // lab_FileName
            // 
            this.lab_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lab_FileName.Location = new System.Drawing.Point(33, 7);
            this.lab_FileName.Name = "lab_FileName";
            this.lab_FileName.Size = new System.Drawing.Size(212, 20);
            this.lab_FileName.Text = "File name";
            // 
            // nctB_FileOpen
            // 
            this.nctB_FileOpen.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_FileOpen.BorderRounded = true;
            this.nctB_FileOpen.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
            this.nctB_FileOpen.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_FileOpen.CaptureFocus = true;
            this.nctB_FileOpen.EnableBeepByDown = false;
            this.nctB_FileOpen.EnableStay = false;
            this.nctB_FileOpen.GlyphImage = null;
            this.nctB_FileOpen.ImageChangeClick = true;
            this.nctB_FileOpen.ImageChecked = false;
            this.nctB_FileOpen.ImageFromTwoBitmap = false;
            this.nctB_FileOpen.ImageMiddle = false;
            this.nctB_FileOpen.ImageNextText = false;
            this.nctB_FileOpen.ImageTransparent = false;
            this.nctB_FileOpen.ImageZoomFit = false;
            this.nctB_FileOpen.Inactiv = false;
            this.nctB_FileOpen.InactivVisible = false;
            this.nctB_FileOpen.Location = new System.Drawing.Point(3, 5);
            this.nctB_FileOpen.Multiline = false;
            this.nctB_FileOpen.Name = "nctB_FileOpen";
            this.nctB_FileOpen.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_FileOpen.Size = new System.Drawing.Size(25, 25);
            this.nctB_FileOpen.TabIndex = 7;
            this.nctB_FileOpen.Text = "O";
            this.nctB_FileOpen.VisibleFocus = true;
            this.nctB_FileOpen.Click += new System.EventHandler(this.nctB_FileOpen_Click);
            // 
            // nctB_SetAct
            // 
            this.nctB_SetAct.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_SetAct.BorderRounded = true;
            this.nctB_SetAct.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
            this.nctB_SetAct.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_SetAct.CaptureFocus = true;
            this.nctB_SetAct.Dock = System.Windows.Forms.DockStyle.Left;
            this.nctB_SetAct.EnableBeepByDown = false;
            this.nctB_SetAct.EnableStay = false;
            this.nctB_SetAct.GlyphImage = null;
            this.nctB_SetAct.ImageChangeClick = true;
            this.nctB_SetAct.ImageChecked = false;
            this.nctB_SetAct.ImageFromTwoBitmap = false;
            this.nctB_SetAct.ImageMiddle = false;
            this.nctB_SetAct.ImageNextText = false;
            this.nctB_SetAct.ImageTransparent = false;
            this.nctB_SetAct.ImageZoomFit = false;
            this.nctB_SetAct.Inactiv = false;
            this.nctB_SetAct.InactivVisible = false;
            this.nctB_SetAct.Location = new System.Drawing.Point(0, 36);
            this.nctB_SetAct.Multiline = false;
            this.nctB_SetAct.Name = "nctB_SetAct";
            this.nctB_SetAct.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_SetAct.Size = new System.Drawing.Size(25, 258);
            this.nctB_SetAct.TabIndex = 6;
            this.nctB_SetAct.Text = "<";
            this.nctB_SetAct.VisibleFocus = true;
            this.nctB_SetAct.Click += new System.EventHandler(this.nctB_SetAct_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.treeV_File);
            this.panel3.Controls.Add(this.nctB_SetAct);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(317, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(279, 294);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lab_MachineName);
            this.panel4.Controls.Add(this.nctB_Export);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(317, 36);
            // 
            // lab_MachineName
            // 
            this.lab_MachineName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lab_MachineName.Location = new System.Drawing.Point(33, 7);
            this.lab_MachineName.Name = "lab_MachineName";
            this.lab_MachineName.Size = new System.Drawing.Size(268, 20);
            this.lab_MachineName.Text = "Machine";
            // 
            // nctB_Export
            // 
            this.nctB_Export.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_Export.BorderRounded = true;
            this.nctB_Export.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.BottomLine;
            this.nctB_Export.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_Export.CaptureFocus = true;
            this.nctB_Export.EnableBeepByDown = false;
            this.nctB_Export.EnableStay = false;
            this.nctB_Export.GlyphImage = null;
            this.nctB_Export.ImageChangeClick = true;
            this.nctB_Export.ImageChecked = false;
            this.nctB_Export.ImageFromTwoBitmap = false;
            this.nctB_Export.ImageMiddle = false;
            this.nctB_Export.ImageNextText = false;
            this.nctB_Export.ImageTransparent = false;
            this.nctB_Export.ImageZoomFit = false;
            this.nctB_Export.Inactiv = false;
            this.nctB_Export.InactivVisible = false;
            this.nctB_Export.Location = new System.Drawing.Point(3, 5);
            this.nctB_Export.Multiline = false;
            this.nctB_Export.Name = "nctB_Export";
            this.nctB_Export.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_Export.Size = new System.Drawing.Size(25, 25);
            this.nctB_Export.TabIndex = 6;
            this.nctB_Export.Text = "S";
            this.nctB_Export.VisibleFocus = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.treeV_Machine);
            this.panel5.Controls.Add(this.panel4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(317, 294);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(307, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(10, 294);
            // 
            // EcatDeviceFileView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CloseReally = true;
            this.ClientSize = new System.Drawing.Size(600, 320);
            this.ClientSizeMain = new System.Drawing.Size(596, 294);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EcatDeviceFileView";
            this.SavedBounds = new System.Drawing.Rectangle(15, 64, 600, 320);
            this.ClientPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
