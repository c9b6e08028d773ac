using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace SyroNex
{
  partial class FVarAll
  {
    private System.ComponentModel.IContainer components;
    private DataListView dataView;
    private VELRETORFontDialog velretorFontDialog1;
    private VelretorMenuItem mivarallnew;
    private VelretorMenuItem mivaralldel;
    private VelretorMenuItem mivarallins;
    private VelretorMenuItem mivarallup;
    private VelretorMenuItem mivaralldown;
    private VelretorMenuItem mivarallEdit;
    private VelretorMenuItem mivarallcancel;
    private VelretorMenuItem mivarall8;
    private VelretorMenuItem mivarallclear;
    private VelretorMenuItem mivarallzero;
    private VelretorMenuItem mivarallUpload;
    private VelretorMenuItem mivaractclear;
    private VelretorMenuItem mivarallFexp;
    private VelretorMenuItem mivarallFimp;
    private VelretorMenuItem miNoFormat;
    private VelretorMenuItem miRTFormat;
    private VelretorMenuItem miEnterToNext;
    private FileDialogSaveNew velretorSaveFileDialog1;
    private FileDialogOpenNew velretorOpenFileDialog1;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FVarAll));
      this.dataView = new DataListView();
      this.velretorFontDialog1 = new VELRETORFontDialog(this.components);
      this.mivarallnew = new VelretorMenuItem();
      this.mivaralldel = new VelretorMenuItem();
      this.mivarallins = new VelretorMenuItem();
      this.mivarallup = new VelretorMenuItem();
      this.mivaralldown = new VelretorMenuItem();
      this.mivarallEdit = new VelretorMenuItem();
      this.mivarallcancel = new VelretorMenuItem();
      this.mivarall8 = new VelretorMenuItem();
      this.mivarallclear = new VelretorMenuItem();
      this.mivarallzero = new VelretorMenuItem();
      this.mivarallUpload = new VelretorMenuItem();
      this.mivaractclear = new VelretorMenuItem();
      this.mivarallFexp = new VelretorMenuItem();
      this.mivarallFimp = new VelretorMenuItem();
      this.miNoFormat = new VelretorMenuItem();
      this.miRTFormat = new VelretorMenuItem();
      this.miEnterToNext = new VelretorMenuItem();
      this.velretorSaveFileDialog1 = new FileDialogSaveNew(this.components);
      this.velretorOpenFileDialog1 = new FileDialogOpenNew(this.components);
      this.SuspendLayout();
      // 
      // mainMenuVELRETOR
      // 
      this.mainMenuVELRETOR.MenuItems.Add(this.mivarallnew);
      this.mainMenuVELRETOR.MenuItems.Add(this.mivarallFimp);
      this.mainMenuVELRETOR.MenuItems.Add(this.mivarallFexp);
      this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
      this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
      this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
      this.mainMenuVELRETOR.MenuItems.Add(this.mivaractclear);
      this.mainMenuVELRETOR.MenuItems.Add(this.mivarallclear);
      this.mainMenuVELRETOR.MenuItems.Add(this.mivarallzero);
      // 
      // mainMenuOperation
      // 
      this.mainMenuOperation.MenuItems.Add(this.miNoFormat);
      this.mainMenuOperation.MenuItems.Add(this.miRTFormat);
      this.mainMenuOperation.MenuItems.Add(this.miEnterToNext);
      this.mainMenuOperation.MenuItems.Add(this.mivarallEdit);
      this.mainMenuOperation.MenuItems.Add(this.mivarallcancel);
      this.mainMenuOperation.MenuItems.Add(this.mivarallUpload);
      this.mainMenuOperation.MenuItems.Add(this.mivaralldel);
      this.mainMenuOperation.MenuItems.Add(this.mivarallins);
      this.mainMenuOperation.MenuItems.Add(this.mivarallup);
      this.mainMenuOperation.MenuItems.Add(this.mivaralldown);
      // 
      // mivarallnew
      // 
      this.mivarallnew.MenuImage = null;
      resources.ApplyResources(this.mivarallnew, "mivarallnew");
      this.mivarallnew.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallnew.Command += new VelretorMenuItem.tCommand(this.mivarallnew_Command);
      // 
      // mivaralldel
      // 
      this.mivaralldel.MenuImage = null;
      resources.ApplyResources(this.mivaralldel, "mivaralldel");
      this.mivaralldel.Type = VelretorMenuItem.tItemMode.Command;
      this.mivaralldel.Command += new VelretorMenuItem.tCommand(this.mivaralldel_Command);
      // 
      // mivarallins
      // 
      this.mivarallins.MenuImage = null;
      resources.ApplyResources(this.mivarallins, "mivarallins");
      this.mivarallins.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallins.Command += new VelretorMenuItem.tCommand(this.mivarallins_Command);
      // 
      // mivarallup
      // 
      this.mivarallup.MenuImage = null;
      resources.ApplyResources(this.mivarallup, "mivarallup");
      this.mivarallup.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallup.Command += new VelretorMenuItem.tCommand(this.mivarallup_Command);
      // 
      // mivaralldown
      // 
      this.mivaralldown.MenuImage = null;
      resources.ApplyResources(this.mivaralldown, "mivaralldown");
      this.mivaralldown.Type = VelretorMenuItem.tItemMode.Command;
      this.mivaralldown.Command += new VelretorMenuItem.tCommand(this.mivaralldown_Command);
      // 
      // mivarallEdit
      // 
      this.mivarallEdit.MenuImage = null;
      resources.ApplyResources(this.mivarallEdit, "mivarallEdit");
      this.mivarallEdit.Type = VelretorMenuItem.tItemMode.Check;
      this.mivarallEdit.Command += new VelretorMenuItem.tCommand(this.mivarallEdit_Command);
      // 
      // mivarallcancel
      // 
      this.mivarallcancel.MenuImage = null;
      resources.ApplyResources(this.mivarallcancel, "mivarallcancel");
      this.mivarallcancel.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallcancel.Command += new VelretorMenuItem.tCommand(this.mivarallcancel_Command);
      // 
      // mivarallclear
      // 
      this.mivarallclear.MenuImage = null;
      resources.ApplyResources(this.mivarallclear, "mivarallclear");
      this.mivarallclear.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallclear.Command += new VelretorMenuItem.tCommand(this.mivarallclear_Command);
      // 
      // mivarallzero
      // 
      this.mivarallzero.MenuImage = null;
      resources.ApplyResources(this.mivarallzero, "mivarallzero");
      this.mivarallzero.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallzero.Command += new VelretorMenuItem.tCommand(this.mivarallzero_Command);
      // 
      // mivarallUpload
      // 
      this.mivarallUpload.MenuImage = null;
      resources.ApplyResources(this.mivarallUpload, "mivarallUpload");
      this.mivarallUpload.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallUpload.Command += new VelretorMenuItem.tCommand(this.mivarallUpload_Command);
      // 
      // mivaractclear
      // 
      this.mivaractclear.MenuImage = null;
      resources.ApplyResources(this.mivaractclear, "mivaractclear");
      this.mivaractclear.Type = VelretorMenuItem.tItemMode.Command;
      this.mivaractclear.Command += new VelretorMenuItem.tCommand(this.mivaractclear_Command);
      // 
      // mivarallFexp
      // 
      this.mivarallFexp.MenuImage = null;
      resources.ApplyResources(this.mivarallFexp, "mivarallFexp");
      this.mivarallFexp.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallFexp.Command += new VelretorMenuItem.tCommand(this.mivarallFexp_Command);
      // 
      // mivarallFimp
      // 
      this.mivarallFimp.MenuImage = null;
      resources.ApplyResources(this.mivarallFimp, "mivarallFimp");
      this.mivarallFimp.Type = VelretorMenuItem.tItemMode.Command;
      this.mivarallFimp.Command += new VelretorMenuItem.tCommand(this.mivarallFimp_Command);
      // 
      // miNoFormat
      // 
      this.miNoFormat.MenuImage = null;
      resources.ApplyResources(this.miNoFormat, "miNoFormat");
      this.miNoFormat.Type = VelretorMenuItem.tItemMode.Check;
      this.miNoFormat.Command += new VelretorMenuItem.tCommand(this.miNoFormat_Command);
      // 
      // miRTFormat
      // 
      this.miRTFormat.MenuImage = null;
      resources.ApplyResources(this.miRTFormat, "miRTFormat");
      this.miRTFormat.Type = VelretorMenuItem.tItemMode.Check;
      this.miRTFormat.Command += new VelretorMenuItem.tCommand(this.miRTFormat_Command);
      // 
      // miEnterToNext
      // 
      this.miEnterToNext.MenuImage = null;
      resources.ApplyResources(this.miEnterToNext, "miEnterToNext");
      this.miEnterToNext.Type = VelretorMenuItem.tItemMode.Check;
      this.miEnterToNext.Command += new VelretorMenuItem.tCommand(this.miEnterToNext_Command);
      // 
      // velretorSaveFileDialog1
      // 
      this.velretorSaveFileDialog1.FileName = "";
      this.velretorSaveFileDialog1.Filter = "";
      this.velretorSaveFileDialog1.FilterIndex = 1;
      this.velretorSaveFileDialog1.InitialDirectory = "";
      // 
      // dataView
      // 
      this.dataView.RowHeadersText = FVarCommon_Language.Variables;
      this.dataView.RowHeadersTextMax = "#1111111";
      this.dataView.Location = new System.Drawing.Point(0, 0);
      this.dataView.Size = new System.Drawing.Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height);
      this.dataView.EnableRowGoto = true;
      this.dataView.CaptionVisible = false;
      this.dataView.EventRowGotoChanging += new System.EventHandler(this.dataView_EventRowGotoChanging);
      this.dataView.ValidatingData += new DataListView.CancelDataEventHandler(this.dataView_ValidatingData);
      this.dataView.RowGotoText = CommonText.TextJumpRow + " (N):";
      this.dataView.Dock = System.Windows.Forms.DockStyle.Fill;
      // 
      // FVarAll
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.Name = "FVarAll";
      this.Load += new System.EventHandler(this.FVarArbitrary_Load);
      this.ClientPanel.Controls.Add(this.dataView);
      this.ResumeLayout(false);
    }
  }
}
