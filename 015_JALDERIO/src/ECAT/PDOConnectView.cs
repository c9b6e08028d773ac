/*
 * Lays out a fixed-size control with two tree views side by side at the top, Connect and Clear
 * Connection buttons beneath the right one, and a data list view across the bottom.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;
using MiriRel;
using TelmeDor;

namespace JALDERIO.ECAT
{
  public class PDOConnectView : UserControl
  {
    private IContainer components = null;

    private TreeView treeView1;

    private TreeView treeView2;

    private DataListView dataListView1;

    private Button button1;

    private Button button2;

    public PDOConnectView()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.treeView1 = new System.Windows.Forms.TreeView();
      this.treeView2 = new System.Windows.Forms.TreeView();
      this.dataListView1 = new TelmeDor.DataListView();
      this.button1 = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // treeView1
      // 
      this.treeView1.Location = new System.Drawing.Point(6, 7);
      this.treeView1.Name = "treeView1";
      this.treeView1.Size = new System.Drawing.Size(314, 269);
      this.treeView1.TabIndex = 0;
      // 
      // treeView2
      // 
      this.treeView2.Location = new System.Drawing.Point(340, 7);
      this.treeView2.Name = "treeView2";
      this.treeView2.Size = new System.Drawing.Size(312, 269);
      this.treeView2.TabIndex = 1;
      // 
      // dataListView1
      // 
      this.dataListView1.BackColor = System.Drawing.SystemColors.Window;
      this.dataListView1.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
      this.dataListView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
      this.dataListView1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.dataListView1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.dataListView1.CaptionText = "";
      this.dataListView1.CaptionTextUnit = "";
      this.dataListView1.CaptionVisible = true;
      this.dataListView1.CurrentRowIndex = -1;
      this.dataListView1.DataSource = null;
      this.dataListView1.DataSourceIDIndexToFixText = 0;
      this.dataListView1.EnabledThickColumn = false;
      this.dataListView1.EnabledThickFrame = false;
      this.dataListView1.EnableRowGoto = false;
      this.dataListView1.EnableVisibleAllItem = true;
      this.dataListView1.EnterToNext = true;
      this.dataListView1.Location = new System.Drawing.Point(6, 323);
      this.dataListView1.Name = "dataListView1";
      this.dataListView1.ReadOnly = false;
      this.dataListView1.RowGotoText = "";
      this.dataListView1.RowHeadersCommon = 0;
      this.dataListView1.RowHeadersImageVisible = false;
      this.dataListView1.RowHeadersText = "";
      this.dataListView1.RowHeadersTextMax = "";
      this.dataListView1.RowHeadersVisible = true;
      this.dataListView1.SearchNextNoLabel = false;
      this.dataListView1.SelectFullRow = false;
      this.dataListView1.SelectFullRowSameColor = false;
      this.dataListView1.Size = new System.Drawing.Size(646, 154);
      this.dataListView1.TabIndex = 2;
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(411, 285);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(112, 30);
      this.button1.TabIndex = 3;
      this.button1.Text = "Connect";
      this.button1.UseVisualStyleBackColor = true;
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(533, 285);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(112, 30);
      this.button2.TabIndex = 4;
      this.button2.Text = "Clear Connection";
      this.button2.UseVisualStyleBackColor = true;
      // 
      // PDOConnectView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.button2);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.dataListView1);
      this.Controls.Add(this.treeView2);
      this.Controls.Add(this.treeView1);
      this.Name = "PDOConnectView";
      this.Size = new System.Drawing.Size(658, 484);
      this.ResumeLayout(false);
    }
  }
}
