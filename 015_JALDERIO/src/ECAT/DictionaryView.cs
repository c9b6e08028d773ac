/*
 * Shows a slave's object dictionary as a tree and the selected object's comment as text. Init
 * stores the slave and fills the tree from its first profile's Dictionary, and the Refill button
 * rebuilds it from that same stored slave, applying the writable-only filter only at fill time.
 * Selecting an object node joins the tab-separated parts of its first comment into the text box.
 * The tab-change handler loads profiles from the XML device files when the slave has none, then
 * checks the first profile's dictionary and either keeps it or shows an error box.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using CalraDor;
using JALDERIO.Dict;

namespace JALDERIO.ECAT {
  /// <summary>
  /// Dictionary View
  /// </summary>
  public class DictionaryView : UserControl {
    /// <summary>
    /// Set only by the tab-change handler, once the first profile's dictionary passes its checks.
    /// </summary>
    private DictionaryType xmlDictionary;
    /// <summary>
    /// Null until Init runs; filling with a null slave leaves only the root node in the tree.
    /// </summary>
    private Slave sl = null;
    /// <summary>
    /// Set when the profile or dictionary checks fail; it chooses the error box over keeping the
    /// dictionary.
    /// </summary>
    private bool objDictError = false;

    #region Windows Form Designer, nerúgyis nem szeretik mások!
    private System.ComponentModel.IContainer components = null;
    private TelmeDor.VELRETORButton nctButton_ReDraw;
    private System.Windows.Forms.CheckBox checkBox_CompoundTypes;
    private System.Windows.Forms.CheckBox checkBox_DataTypes;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.CheckBox checkBox_WritableOnly;
    private TelmeDor.VELRETORLabel nctLabel_Comment;
    private System.Windows.Forms.TextBox textBox_Comment;
    private System.Windows.Forms.TreeView treeViewObjDict;
    private System.Windows.Forms.SplitContainer splitContainer_Dictionary;
    #endregion

    public DictionaryView() {
      InitializeComponent();
      // Must follow InitializeComponent, because it styles controls that InitializeComponent
      // creates.
      SetMyFormStyle();
    }

    /// <summary>
    /// Init all colors
    /// </summary>
    public void SetMyFormStyle()	{
      this.SuspendLayout();

      // The button takes the shared Display colors, while the checkboxes and label copy this
      // control's own colors.
      nctButton_ReDraw.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      checkBox_CompoundTypes.ForeColor = this.ForeColor; checkBox_CompoundTypes.BackColor = this.BackColor;
      checkBox_DataTypes.ForeColor = this.ForeColor; checkBox_DataTypes.BackColor = this.BackColor;
      checkBox_WritableOnly.ForeColor = this.ForeColor; checkBox_WritableOnly.BackColor = this.BackColor;
      checkBox1.ForeColor = this.ForeColor; checkBox1.BackColor = this.BackColor;
      nctLabel_Comment.ForeColor = this.ForeColor; nctLabel_Comment.BackColor = this.BackColor;
      this.ForeColor = this.ForeColor; 
      this.BackColor = this.BackColor; 
      this.ResumeLayout(); 
    }

    /// <summary>
    /// The slave is kept so that the Refill button can rebuild the tree without being handed it
    /// again.
    /// </summary>
    public void Init(Slave _sl) {
      sl = _sl;
      fillDictionaryTreeView(sl);
    }

    private void treeViewObjDict_AfterSelect(object sender, TreeViewEventArgs e) {
      textBox_Comment.Text = "";
      try {
        // Only children of the root node carry an object in Tag. Selecting the root itself hits a
        // null Parent, and the catch leaves the box empty; a missing comment is handled the same
        // way.
        if (treeViewObjDict.SelectedNode != null &&
            treeViewObjDict.SelectedNode.Parent.Text == "Object Dictionary")
          foreach (string strComment in ((JALDERIO.Dict.ObjectType)(treeViewObjDict.SelectedNode.Tag)).Comment[0].Value.Trim().Split('\t'))
            textBox_Comment.Text += (textBox_Comment.Text.Length > 0 ? " " : "") + strComment;
      }
      catch {
        textBox_Comment.Text = "";
      }
    }

    private void nctButton_ReDraw_Click(object sender, EventArgs e) {
      fillDictionaryTreeView(sl);
    }

    /// <summary>
    /// Object Dictionary tree view feltöltése
    /// </summary>
    private void fillDictionaryTreeView(Slave iSl) {
      // The comment box stays hidden unless the slave has at least one profile.
      textBox_Comment.Visible = false;
      treeViewObjDict.Nodes.Clear();
      treeViewObjDict.Nodes.Add("Object Dictionary");

      if (iSl != null)
        if (iSl.profiles != null && iSl.profiles.Count > 0) {
          DictionaryType d;
          // Only the first profile's dictionary is listed.
          if ((d = iSl.profiles[0].Dictionary) != null && d.Objects != null) {
            int i = 0;
            foreach ( JALDERIO.Dict.ObjectType o in d.Objects ) {
              // The counter rises before the filter, so a number shows the object's position in
              // the whole dictionary and filtering leaves gaps.
              i++;

              // Only writable objects
              if ( checkBox_WritableOnly.Checked && o.Flags != null && o.Flags.Attribute != null) {
                try  {
                  // Skips the first two characters of the attribute and reads the rest as hex; any
                  // bit of 0x70000000 set hides the object. For example, "0x10000000" is hidden
                  // and "0x00000007" is listed. A value that fails to parse is swallowed, so that
                  // object is listed.
                  if ( ( Convert.ToUInt32(o.Flags.Attribute.Substring(2), 16) & 0x70000000 ) != 0x00000000 ) 
                    continue;
                  }
                catch {

                  }
                }

              bool isBaseType = IsBaseType(o.Type);
              TreeNode etn = new TreeNode();
            
              etn.Tag = o;
              // Example: the seventh object shows as "007", two spaces, the text tIDN gives for
              // its index, two spaces, then its first name.
              etn.Text = i.ToString("D3") + "  " +
                         new tIDN(Convert.ToUInt16(o.Index)).IDN_txt + "  " +
                         o.Name[0].Value; 
              treeViewObjDict.Nodes[0].Nodes.Add(etn);
            }
          }
          textBox_Comment.Visible = true;
        }
    }

    /// <summary>
    /// adattípus leírószóinak tömbjében benne van-e objectDataType
    /// </summary>
    /// <param name="objectDataType">a kérdezett adattípus</param>
    /// <returns>true - szerepel</returns>
    private bool IsBaseType(string objectDataType) {
      return true;
    }

    /// <summary>
    /// Feltöltjük az adatbázist, hogyha elindítják a fület
    /// </summary>
    private void tabControlAdvanced_SelectedIndexChanged(object sender, EventArgs e) {
      // Any exception below, including one from reading the XML files, ends in the read-error box.
      try {
        if (sl == null)
          return;

        // ha nem létezik a wiev.Module.EcatSlaves.profile, 
        if (sl.profiles == null) {
          // Every *.xml file in the configured ECAT folder is handed to the reader.
          FileInfo[] di = new DirectoryInfo(Config.PathECATXml).GetFiles("*.xml");

          List<Vendor> vendors = new List<Vendor>();
          List<Slave> olSaves = new List<Slave>();
          ImageList iml = null;
          bool error = false;

          // in: PathECATXml, ahol a *.xml fájlok vannak
          // out: EcatXMLReader,
          EcatXMLReader xmlReader = new EcatXMLReader(di, ref iml);
          xmlReader.readDictionary = true;
          xmlReader.readDictionaryExit = true;
          NCTProgressBarBox.Show(null, "Wait...");
          NCTProgressBarBox.SetValue(50);
          // olSaves adatainak feltöltése
          olSaves.Add(new Slave("", sl.prodCode, sl.revNum, sl.serNum, sl.vendId, 0, 0));
          xmlReader.xmlRead(vendors, olSaves, ref error, null);
          NCTProgressBarBox.SetValue(100);
          sl.profiles = olSaves[0].profiles;
        }
        // Ha nem létezik a sl.profile vagy üres... 
        try {
          // These throws only jump to the catch. A null Objects array also lands there, through
          // the NullReferenceException it raises.
          if (sl.profiles == null || sl.profiles.Count == 0)
            throw new ArgumentNullException();

          if (sl.profiles[0].Dictionary == null ||
              sl.profiles[0].Dictionary.Objects.Length == 0)
            throw new ArgumentNullException();
        }
        catch {
          objDictError = true;
        }
        if (!objDictError)
          xmlDictionary = sl.profiles[0].Dictionary;    // dictionary töltése xml eszközfájlból
        else
          // Object Dictionary nem létezik vagy hibás!
          VELRETORMessageBox.Show(null, "Object Dictionary nem létezik vagy hibás!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
      catch {
        // Object Dictionary olvasási hiba!
        VELRETORMessageBox.Show(null, "Object Dictionary olvasási hiba!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
    }

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only managed components are released, and only when called from Dispose rather than
			// from a finalizer.
			if( disposing ) {
				if( (components != null) )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

    /// <summary> 
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
    private void InitializeComponent() {
      this.nctButton_ReDraw = new VELRETORButton();
      this.checkBox_CompoundTypes = new System.Windows.Forms.CheckBox();
      this.checkBox_DataTypes = new System.Windows.Forms.CheckBox();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.checkBox_WritableOnly = new System.Windows.Forms.CheckBox();
      this.nctLabel_Comment = new VELRETORLabel();
      this.textBox_Comment = new System.Windows.Forms.TextBox();
      this.treeViewObjDict = new System.Windows.Forms.TreeView();
      this.splitContainer_Dictionary = new System.Windows.Forms.SplitContainer();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Dictionary)).BeginInit();
      this.splitContainer_Dictionary.Panel1.SuspendLayout();
      this.splitContainer_Dictionary.Panel2.SuspendLayout();
      this.splitContainer_Dictionary.SuspendLayout();
      this.SuspendLayout();
      // 
      // nctButton_ReDraw
      // 
      this.nctButton_ReDraw.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.nctButton_ReDraw.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_ReDraw.BorderRounded = true;
      this.nctButton_ReDraw.BorderStyle = ((TelmeDor.VELRETORButton.tBorderStyle)(((TelmeDor.VELRETORButton.tBorderStyle.Single | TelmeDor.VELRETORButton.tBorderStyle.Double) 
            | TelmeDor.VELRETORButton.tBorderStyle.Once)));
      this.nctButton_ReDraw.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_ReDraw.CaptureFocus = true;
      this.nctButton_ReDraw.EnableBeepByDown = false;
      this.nctButton_ReDraw.EnableStay = false;
      this.nctButton_ReDraw.GlyphImage = null;
      this.nctButton_ReDraw.ImageChangeClick = true;
      this.nctButton_ReDraw.ImageChecked = false;
      this.nctButton_ReDraw.ImageFromTwoBitmap = false;
      this.nctButton_ReDraw.ImageMiddle = false;
      this.nctButton_ReDraw.ImageNextText = false;
      this.nctButton_ReDraw.ImageTransparent = false;
      this.nctButton_ReDraw.ImageZoomFit = false;
      this.nctButton_ReDraw.Inactiv = false;
      this.nctButton_ReDraw.InactivVisible = false;
      this.nctButton_ReDraw.Location = new System.Drawing.Point(235, 178);
      this.nctButton_ReDraw.Multiline = false;
      this.nctButton_ReDraw.Name = "nctButton_ReDraw";
      this.nctButton_ReDraw.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_ReDraw.Size = new System.Drawing.Size(167, 23);
      this.nctButton_ReDraw.TabIndex = 17;
      this.nctButton_ReDraw.Text = "Refill !";
      this.nctButton_ReDraw.Click += new System.EventHandler(this.nctButton_ReDraw_Click);
      this.nctButton_ReDraw.VisibleFocus = true;
      // 
      // checkBox_CompoundTypes
      // 
      this.checkBox_CompoundTypes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.checkBox_CompoundTypes.Location = new System.Drawing.Point(236, 146);
      this.checkBox_CompoundTypes.Name = "checkBox_CompoundTypes";
      this.checkBox_CompoundTypes.Size = new System.Drawing.Size(298, 20);
      this.checkBox_CompoundTypes.TabIndex = 16;
      this.checkBox_CompoundTypes.Text = "Show compound datatypes only";
      // 
      // checkBox_DataTypes
      // 
      this.checkBox_DataTypes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.checkBox_DataTypes.Location = new System.Drawing.Point(13, 192);
      this.checkBox_DataTypes.Name = "checkBox_DataTypes";
      this.checkBox_DataTypes.Size = new System.Drawing.Size(396, 20);
      this.checkBox_DataTypes.TabIndex = 15;
      this.checkBox_DataTypes.Text = "Show datatypes instead of objects";
      // 
      // checkBox1
      // 
      this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.checkBox1.Location = new System.Drawing.Point(13, 169);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(292, 20);
      this.checkBox1.TabIndex = 14;
      this.checkBox1.Text = "Show all details";
      // 
      // checkBox_WritableOnly
      // 
      this.checkBox_WritableOnly.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.checkBox_WritableOnly.Location = new System.Drawing.Point(13, 146);
      this.checkBox_WritableOnly.Name = "checkBox_WritableOnly";
      this.checkBox_WritableOnly.Size = new System.Drawing.Size(354, 20);
      this.checkBox_WritableOnly.TabIndex = 13;
      this.checkBox_WritableOnly.Text = "Show writable objects only";
      // 
      // nctLabel_Comment
      // 
      this.nctLabel_Comment.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_Comment.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_Comment.Location = new System.Drawing.Point(3, 0);
      this.nctLabel_Comment.MultiLine = false;
      this.nctLabel_Comment.Name = "nctLabel_Comment";
      this.nctLabel_Comment.ScrollEnable = false;
      this.nctLabel_Comment.Size = new System.Drawing.Size(81, 15);
      this.nctLabel_Comment.TabIndex = 12;
      this.nctLabel_Comment.Text = "Parameter help";
      this.nctLabel_Comment.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
      this.nctLabel_Comment.TextImage = null;
      this.nctLabel_Comment.TextMarquee = false;
      this.nctLabel_Comment.VisibleAllText = true;
      // 
      // textBox_Comment
      // 
      this.textBox_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox_Comment.Location = new System.Drawing.Point(3, 15);
      this.textBox_Comment.Multiline = true;
      this.textBox_Comment.Name = "textBox_Comment";
      this.textBox_Comment.Size = new System.Drawing.Size(648, 125);
      this.textBox_Comment.TabIndex = 10;
      // 
      // treeViewObjDict
      // 
      this.treeViewObjDict.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeViewObjDict.Location = new System.Drawing.Point(0, 0);
      this.treeViewObjDict.Name = "treeViewObjDict";
      this.treeViewObjDict.Size = new System.Drawing.Size(654, 271);
      this.treeViewObjDict.TabIndex = 9;
      this.treeViewObjDict.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewObjDict_AfterSelect);
      // 
      // splitContainer_Dictionary
      // 
      this.splitContainer_Dictionary.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer_Dictionary.Location = new System.Drawing.Point(0, 0);
      this.splitContainer_Dictionary.Name = "splitContainer_Dictionary";
      this.splitContainer_Dictionary.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer_Dictionary.Panel1
      // 
      this.splitContainer_Dictionary.Panel1.Controls.Add(this.treeViewObjDict);
      // 
      // splitContainer_Dictionary.Panel2
      // 
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.textBox_Comment);
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.nctButton_ReDraw);
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.nctLabel_Comment);
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.checkBox_CompoundTypes);
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.checkBox_WritableOnly);
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.checkBox_DataTypes);
      this.splitContainer_Dictionary.Panel2.Controls.Add(this.checkBox1);
      this.splitContainer_Dictionary.Size = new System.Drawing.Size(654, 493);
      this.splitContainer_Dictionary.SplitterDistance = 271;
      this.splitContainer_Dictionary.TabIndex = 18;
      // 
      // DictionaryView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.splitContainer_Dictionary);
      this.Name = "DictionaryView";
      this.Size = new System.Drawing.Size(654, 493);
      this.splitContainer_Dictionary.Panel1.ResumeLayout(false);
      this.splitContainer_Dictionary.Panel2.ResumeLayout(false);
      this.splitContainer_Dictionary.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Dictionary)).EndInit();
      this.splitContainer_Dictionary.ResumeLayout(false);
      this.ResumeLayout(false);
    }
		#endregion
  }
}
