using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;


namespace JALDERIO
  {
  partial class EcatSoEEditDialog
    {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
      {
      if(disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      this.velretorB_Save = new VELRETORButton();
      this.velretorB_Cancel = new VELRETORButton();
      this.lab_Max = new System.Windows.Forms.Label();
      this.lab_Min = new System.Windows.Forms.Label();
      this.Pan_LenMax = new VELRETORPanel(this.components);
      this.nText_Max = new NumericTextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.nTextB_Len = new NumericTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.textB_data = new NumericTextBox();
      this.ClientPanel.SuspendLayout();
      this.Pan_LenMax.SuspendLayout();
      this.SuspendLayout();

      //
      // captionBar
      //
      this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
      this.captionBar.Size = new System.Drawing.Size(336, 22);
      this.captionBar.Text = "EcatSoEEditDialog";
      // 
      // ClientPanel
      // 
      this.ClientPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.ClientPanel.Controls.Add(this.textB_data);
      this.ClientPanel.Controls.Add(this.Pan_LenMax);
      this.ClientPanel.Controls.Add(this.lab_Min);
      this.ClientPanel.Controls.Add(this.lab_Max);
      this.ClientPanel.Controls.Add(this.velretorB_Cancel);
      this.ClientPanel.Controls.Add(this.velretorB_Save);
      this.ClientPanel.Size = new System.Drawing.Size(336, 117);

      // 
      // velretorB_Save
      // 
      this.velretorB_Save.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.velretorB_Save.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorB_Save.BorderRounded = true;
      this.velretorB_Save.BorderStyle = VELRETORButton.tBorderStyle.Raised;
      this.velretorB_Save.ButtonState = VELRETORButton.tButtonState.Normal;
      this.velretorB_Save.CaptureFocus = true;
      this.velretorB_Save.EnableBeepByDown = false;
      this.velretorB_Save.EnableStay = false;
      this.velretorB_Save.GlyphImage = null;
      this.velretorB_Save.ImageChangeClick = true;
      this.velretorB_Save.ImageChecked = false;
      this.velretorB_Save.ImageFromTwoBitmap = false;
      this.velretorB_Save.ImageMiddle = false;
      this.velretorB_Save.ImageNextText = false;
      this.velretorB_Save.ImageTransparent = false;
      this.velretorB_Save.ImageZoomFit = false;
      this.velretorB_Save.Inactiv = false;
      this.velretorB_Save.InactivVisible = false;
      this.velretorB_Save.Location = new System.Drawing.Point(41, 72);
      this.velretorB_Save.Multiline = false;
      this.velretorB_Save.Name = "velretorB_Save";
      this.velretorB_Save.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorB_Save.Size = new System.Drawing.Size(98, 32);
      this.velretorB_Save.TabIndex = 0;
      this.velretorB_Save.Text = "Save";
      this.velretorB_Save.VisibleFocus = true;
      this.velretorB_Save.Click += new System.EventHandler(this.velretorB_Save_Click);
      // 
      // velretorB_Cancel
      // 
      this.velretorB_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.velretorB_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorB_Cancel.BorderRounded = true;
      this.velretorB_Cancel.BorderStyle = VELRETORButton.tBorderStyle.Raised;
      this.velretorB_Cancel.ButtonState = VELRETORButton.tButtonState.Normal;
      this.velretorB_Cancel.CaptureFocus = true;
      this.velretorB_Cancel.EnableBeepByDown = false;
      this.velretorB_Cancel.EnableStay = false;
      this.velretorB_Cancel.GlyphImage = null;
      this.velretorB_Cancel.ImageChangeClick = true;
      this.velretorB_Cancel.ImageChecked = false;
      this.velretorB_Cancel.ImageFromTwoBitmap = false;
      this.velretorB_Cancel.ImageMiddle = false;
      this.velretorB_Cancel.ImageNextText = false;
      this.velretorB_Cancel.ImageTransparent = false;
      this.velretorB_Cancel.ImageZoomFit = false;
      this.velretorB_Cancel.Inactiv = false;
      this.velretorB_Cancel.InactivVisible = false;
      this.velretorB_Cancel.Location = new System.Drawing.Point(194, 71);
      this.velretorB_Cancel.Multiline = false;
      this.velretorB_Cancel.Name = "velretorB_Cancel";
      this.velretorB_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorB_Cancel.Size = new System.Drawing.Size(98, 32);
      this.velretorB_Cancel.TabIndex = 1;
      this.velretorB_Cancel.Text = "Cancel";
      this.velretorB_Cancel.VisibleFocus = true;
      this.velretorB_Cancel.Click += new System.EventHandler(this.velretorB_Cancel_Click);
      // 
      // lab_Max
      // 
      this.lab_Max.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.lab_Max.Location = new System.Drawing.Point(259, 41);
      this.lab_Max.Name = "lab_Max";
      this.lab_Max.Size = new System.Drawing.Size(71, 20);
      this.lab_Max.TabIndex = 6;
      this.lab_Max.Text = "Max";
      this.lab_Max.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // lab_Min
      // 
      this.lab_Min.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.lab_Min.Location = new System.Drawing.Point(8, 41);
      this.lab_Min.Name = "lab_Min";
      this.lab_Min.Size = new System.Drawing.Size(58, 20);
      this.lab_Min.TabIndex = 5;
      this.lab_Min.Text = "Min";
      this.lab_Min.TextAlign = System.Drawing.ContentAlignment.TopCenter;

      // 
      // Pan_LenMax
      // 
      this.Pan_LenMax.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.Pan_LenMax.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Pan_LenMax.BorderColor = System.Drawing.SystemColors.GrayText;
      this.Pan_LenMax.BorderStyle = VELRETORPanel.tBorderStyle.None;
      this.Pan_LenMax.Controls.Add(this.nText_Max);
      this.Pan_LenMax.Controls.Add(this.label2);
      this.Pan_LenMax.Controls.Add(this.nTextB_Len);
      this.Pan_LenMax.Controls.Add(this.label1);
      this.Pan_LenMax.Location = new System.Drawing.Point(87, 41);
      this.Pan_LenMax.Name = "Pan_LenMax";
      this.Pan_LenMax.Size = new System.Drawing.Size(159, 28);
      this.Pan_LenMax.TabIndex = 4;
      // 
      // nText_Max
      // 
      this.nText_Max.AllEnabled = false;
      this.nText_Max.AutoBackColor = false;
      this.nText_Max.LimitValEnable = false;
      this.nText_Max.Location = new System.Drawing.Point(117, 2);
      this.nText_Max.MaxVal = 0;
      this.nText_Max.MinVal = 0;
      this.nText_Max.Name = "nText_Max";
      this.nText_Max.ReadOnly = true;
      this.nText_Max.Size = new System.Drawing.Size(34, 20);
      this.nText_Max.TabIndex = 3;
      this.nText_Max.VisibleDecimal = true;
      this.nText_Max.VisibleHashMark = false;
      this.nText_Max.VisibleIncrement = false;
      this.nText_Max.VisibleNegative = true;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(87, 3);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 20);
      this.label2.TabIndex = 4;
      this.label2.Text = "Max";
      // 
      // nTextB_Len
      // 
      this.nTextB_Len.AllEnabled = false;
      this.nTextB_Len.AutoBackColor = false;
      this.nTextB_Len.LimitValEnable = false;
      this.nTextB_Len.Location = new System.Drawing.Point(32, 3);
      this.nTextB_Len.MaxVal = 0;
      this.nTextB_Len.MinVal = 0;
      this.nTextB_Len.Name = "nTextB_Len";
      this.nTextB_Len.ReadOnly = true;
      this.nTextB_Len.Size = new System.Drawing.Size(34, 20);
      this.nTextB_Len.TabIndex = 1;
      this.nTextB_Len.VisibleDecimal = true;
      this.nTextB_Len.VisibleHashMark = false;
      this.nTextB_Len.VisibleIncrement = false;
      this.nTextB_Len.VisibleNegative = true;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(3, 3);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(32, 20);
      this.label1.TabIndex = 5;
      this.label1.Text = "Len";
      // 
      // textB_data
      // 
      this.textB_data.AllEnabled = true;
      this.textB_data.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left))));
      this.textB_data.AutoBackColor = false;
      this.textB_data.LimitValEnable = false;
      this.textB_data.Location = new System.Drawing.Point(31, 13);
      this.textB_data.MaxVal = 0;
      this.textB_data.MinVal = 0;
      this.textB_data.Multiline = true;
      this.textB_data.Name = "textB_data";
      this.textB_data.Size = new System.Drawing.Size(271, 20);
      this.textB_data.TabIndex = 3;
      this.textB_data.VisibleDecimal = true;
      this.textB_data.VisibleHashMark = false;
      this.textB_data.VisibleIncrement = false;
      this.textB_data.VisibleNegative = true;
      this.textB_data.TextChanged += new System.EventHandler(this.textB_data_TextChanged);
      // 
      // EcatSoEEditDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(340, 143);
      this.ClientSizeMain = new System.Drawing.Size(336, 117);
      this.CloseReally = true;
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "EcatSoEEditDialog";
      this.Text = "EcatSoEEditDialog";
      this.Load += new System.EventHandler(this.EcatSoEEditDialog_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpHandler);

      this.ClientPanel.ResumeLayout(false);
      this.ClientPanel.PerformLayout();
      this.Pan_LenMax.ResumeLayout(false);
      this.Pan_LenMax.PerformLayout();
      this.ResumeLayout(false);
      }

    #endregion

    private VELRETORButton velretorB_Save;
    private VELRETORButton velretorB_Cancel;
    private System.Windows.Forms.Label lab_Min;
    private System.Windows.Forms.Label lab_Max;
    private NumericTextBox nText_Max;
    private System.Windows.Forms.Label label2;
    private NumericTextBox nTextB_Len;
    private VELRETORPanel Pan_LenMax;
    private System.Windows.Forms.Label label1;
    private NumericTextBox textB_data;
    }
  }
