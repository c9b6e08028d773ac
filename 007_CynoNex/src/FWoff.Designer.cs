using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace CynoNex
{
 public partial class FWoff: TouchForm
 {
  #region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FWoff));
    this.miwoffmes5 = new VelretorMenuItem();
    this.miwoffmes6 = new VelretorMenuItem();
    this.miwoffmes7 = new VelretorMenuItem();
    this.miwoffmes8 = new VelretorMenuItem();
    this.misubwoff3 = new VelretorMenuItem();
    this.misubwoff5 = new VelretorMenuItem();
    this.misubwoff6 = new VelretorMenuItem();
    this.misubwoff7 = new VelretorMenuItem();
    this.misubwoff8 = new VelretorMenuItem();
    this.misubwoffset = new VelretorMenuItem();
    this.misubwoffsetslt = new VelretorMenuItem();
    this.misubwoffsetmlt = new VelretorMenuItem();
    this.misubwoffsetblt = new VelretorMenuItem();
    this.misubwoffsetikr = new VelretorMenuItem();
    this.misubwoffsetdkr = new VelretorMenuItem();
    this.misubwoffsetari = new VelretorMenuItem();
    this.misubwoffsettah = new VelretorMenuItem();
    this.misubwoffsetmon = new VelretorMenuItem();
    this.misubwoffset9 = new VelretorMenuItem();
    this.misubwoffset0 = new VelretorMenuItem();
    this.misubwoffhlp = new VelretorMenuItem();
    this.LGeom = new VELRETORLabel();
    this.LWear = new VELRETORLabel();
    this.LWorkoffset = new VELRETORLabel();
    this.LWorkoffsetTb = new VELRETORLabel();
    this.LTooloffset = new VELRETORLabel();
    this.LTooloffsetTb = new VELRETORLabel();
    this.LRefaxisTb = new VELRETORLabel();
    this.LRefaxis = new VELRETORLabel();
    this.LMachpos = new VELRETORLabel();
    this.LAbspos = new VELRETORLabel();
    this.textBoxNr = new TelmeDor.NumericTextBox();
    this.miwoffundoredo = new VelretorMenuItem();
    this.miwoffundo = new VelretorMenuItem();
    this.miwoffredo = new VelretorMenuItem();
    this.PosMach = new TelmeDor.QuataVelControl();
    this.PosAbs = new TelmeDor.QuataVelControl();
    this.PosWoff = new TelmeDor.QuataVelControl();
    this.PosToffg = new TelmeDor.QuataVelControl();
    this.PosToffw = new TelmeDor.QuataVelControl();
    this.miwoffTmodify = new VelretorMenuItem();
    this.miwoffCom = new VelretorMenuItem();
    this.miwoffoe = new VelretorMenuItem();
    this.miwoffmesw = new VelretorMenuItem();
    this.miwoffmest = new VelretorMenuItem();
    this.miwoffMillLathe = new VelretorMenuItem();
    this.miwoffNoRot = new VelretorMenuItem();
    this.miwoffupdown = new VelretorMenuItem();
    this.miwoffup = new VelretorMenuItem();
    this.miwoffdown = new VelretorMenuItem();
    this.miwoffmix1 = new VelretorMenuItem();
    this.misubwoffkrd53 = new VelretorMenuItem();
    this.misubwoffkrd54 = new VelretorMenuItem();
    this.misubwoffkrd55 = new VelretorMenuItem();
    this.misubwoffkrd56 = new VelretorMenuItem();
    this.misubwoffkrd57 = new VelretorMenuItem();
    this.misubwoffkrd58 = new VelretorMenuItem();
    this.misubwoffkrd59 = new VelretorMenuItem();
    this.misubwoffkrd541 = new VelretorMenuItem();
    this.misubwoffkrd542 = new VelretorMenuItem();
    this.miwoffCorrAct = new VelretorMenuItem();
    this.miwoffmix2 = new VelretorMenuItem();
    this.miwoffmix3 = new VelretorMenuItem();
    this.miwoffpto = new VelretorMenuItem();
    this.comboWorkNr = new System.Windows.Forms.ComboBox();
    this.comboWorkNr2 = new System.Windows.Forms.ComboBox();
    this.labelQValue = new VELRETORLabel();
    this.labelR = new VELRETORLabel();
    this.comboQValue = new System.Windows.Forms.ComboBox();
    this.posRGeo = new QuataVelLabel();
    this.posRWear = new QuataVelLabel();
    this.textBoxRValue = new NumericTextBox();
    this.pictMode = new ImageControl();
    this.panelNp = new VELRETORPanel();
    this.panelTootlG = new TelmeDor.VELRETORPanel();
    this.panelTootlW = new TelmeDor.VELRETORPanel();
    this.labelActG = new System.Windows.Forms.Label();
    this.labelActW = new System.Windows.Forms.Label();
    this.ClientPanel.SuspendLayout();
    this.SuspendLayout();
            // 
            // captionBar
            // 
    resources.ApplyResources(this.captionBar, "captionBar");
    // 
    // ClientPanel
    // 
    this.ClientPanel.Controls.Add(this.pictMode);
    this.ClientPanel.Controls.Add(this.textBoxRValue);
    this.ClientPanel.Controls.Add(this.PosAbs);
    this.ClientPanel.Controls.Add(this.PosMach);
    this.ClientPanel.Controls.Add(this.textBoxNr);
    this.ClientPanel.Controls.Add(this.LAbspos);
    this.ClientPanel.Controls.Add(this.LMachpos);
    this.ClientPanel.Controls.Add(this.panelTootlW);
    this.ClientPanel.Controls.Add(this.panelTootlG);
    this.ClientPanel.Controls.Add(this.panelNp);
    resources.ApplyResources(this.ClientPanel, "ClientPanel");
    // 
    // mainMenuVELRETOR
    // 
    this.mainMenuVELRETOR.MenuItems.AddRange(new MenuItem[] {
            this.miwoffmesw,
            this.miwoffmest,
            this.miwoffMillLathe,
                                                        this.miwoffCorrAct,
            this.miwoffTmodify,
            this.miwoffCom,
            this.miwoffundoredo,
            this.miwoffpto,
            this.miwoffNoRot});
    // 
    // mainMenuOperation
    // 
    this.mainMenuOperation.MenuItems.AddRange(new MenuItem[] {
            this.miwoffmes5,
            this.miwoffmes6,
      this.misubwoff3,
            this.miwoffmes8,
            this.misubwoff5,
            this.misubwoff6,
            this.misubwoff7,
            this.misubwoff8,
            this.misubwoffset,
            this.misubwoffhlp});
            // 
            // miwoffmes5
            // 
    resources.ApplyResources(this.miwoffmes5, "miwoffmes5");
    this.miwoffmes5.Type = VelretorMenuItem.tItemMode.Command;
            // miwoffmes6 
            resources.ApplyResources(this.miwoffmes6, "miwoffmes6");
            this.miwoffmes6.Type = VelretorMenuItem.tItemMode.Command;

            // miwoffmes7 
            resources.ApplyResources(this.miwoffmes7, "miwoffmes7");
            this.miwoffmes7.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miwoffmes8
            // 
            resources.ApplyResources(this.miwoffmes8, "miwoffmes8");
            this.miwoffmes8.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoff5
            // 
            resources.ApplyResources(this.misubwoff5, "misubwoff5");
            this.misubwoff5.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoff6
            // 
            resources.ApplyResources(this.misubwoff6, "misubwoff6");
            this.misubwoff6.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoff7
            // 
            resources.ApplyResources(this.misubwoff7, "misubwoff7");
            this.misubwoff7.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoff8
            // 
            resources.ApplyResources(this.misubwoff8, "misubwoff8");
            this.misubwoff8.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoffset
            // 
      this.misubwoffset.MenuItems.AddRange(new MenuItem[] {
            this.misubwoffsetslt,
            this.misubwoffsetmlt,
            this.misubwoffsetblt,
            this.misubwoffsetikr,
            this.misubwoffsetdkr,
            this.misubwoffsetari,
            this.misubwoffsettah,
            this.misubwoffsetmon,
                        this.misubwoffset9,
            this.misubwoffset0});
      resources.ApplyResources(this.misubwoffset, "misubwoffset");
      this.misubwoffset.Type = VelretorMenuItem.tItemMode.Normal;
            // 
            // misubwoffsetslt
            // 
      this.misubwoffsetslt.Checked = true;
      resources.ApplyResources(this.misubwoffsetslt, "misubwoffsetslt");
      this.misubwoffsetslt.Type = VelretorMenuItem.tItemMode.Radio;
      this.misubwoffsetslt.Command += new VelretorMenuItem.tCommand(misubwoffsetslt_Command);
      // 
      // misubwoffsetmlt
      // 
      resources.ApplyResources(this.misubwoffsetmlt, "misubwoffsetmlt");
      this.misubwoffsetmlt.Type = VelretorMenuItem.tItemMode.Radio;
      this.misubwoffsetmlt.Command += new VelretorMenuItem.tCommand(misubwoffsetmlt_Command);
      // 
      // misubwoffsetblt
      // 
      resources.ApplyResources(this.misubwoffsetblt, "misubwoffsetblt");
      this.misubwoffsetblt.Type = VelretorMenuItem.tItemMode.Radio;
      this.misubwoffsetblt.Command += new VelretorMenuItem.tCommand(misubwoffsetblt_Command);
      // 
      // misubwoffsetikr
      // 
      resources.ApplyResources(this.misubwoffsetikr, "misubwoffsetikr");
      this.misubwoffsetikr.Type = VelretorMenuItem.tItemMode.Command;
      // misubwoffsetdkr 
      resources.ApplyResources(this.misubwoffsetdkr, "misubwoffsetdkr");
      this.misubwoffsetdkr.Type = VelretorMenuItem.tItemMode.Command;
      // 
      // misubwoffsetari
      // 
      this.misubwoffsetari.Checked = true;
      resources.ApplyResources(this.misubwoffsetari, "misubwoffsetari");
      this.misubwoffsetari.Type = VelretorMenuItem.tItemMode.Check;
      this.misubwoffsetari.Command += new VelretorMenuItem.tCommand(misubwoffsetari_Command);
      // 
      // misubwoffsettah
      // 
      resources.ApplyResources(this.misubwoffsettah, "misubwoffsettah");
      this.misubwoffsettah.Type = VelretorMenuItem.tItemMode.Check;
      this.misubwoffsettah.Command += new VelretorMenuItem.tCommand(misubwoffsettah_Command);
      // 
      // misubwoffsetmon
      // 
      resources.ApplyResources(this.misubwoffsetmon, "misubwoffsetmon");
      this.misubwoffsetmon.Type = VelretorMenuItem.tItemMode.Check;
      this.misubwoffsetmon.Command += new VelretorMenuItem.tCommand(misubwoffsetmon_Command);
            // 
            // misubwoffset9
            // 
            resources.ApplyResources(this.misubwoffset9, "misubwoffset9");
            this.misubwoffset9.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoffset0
            // 
            resources.ApplyResources(this.misubwoffset0, "misubwoffset0");
            this.misubwoffset0.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // misubwoffhlp
            // 
            resources.ApplyResources(this.misubwoffhlp, "misubwoffhlp");
            this.misubwoffhlp.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // LGeom
            // 
            this.LGeom.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LGeom.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LGeom, "LGeom");
            this.LGeom.MultiLine = false;
            this.LGeom.Name = "LGeom";
            this.LGeom.ScrollEnable = false;
            this.LGeom.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LGeom.VisibleAllText = true;
            // 
            // LWear
            // 
            this.LWear.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LWear.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LWear, "LWear");
            this.LWear.MultiLine = false;
            this.LWear.Name = "LWear";
            this.LWear.ScrollEnable = false;
            this.LWear.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LWear.VisibleAllText = true;
            // 
            // LWorkoffset
            // 
            this.LWorkoffset.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LWorkoffset.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LWorkoffset, "LWorkoffset");
            this.LWorkoffset.MultiLine = false;
            this.LWorkoffset.Name = "LWorkoffset";
            this.LWorkoffset.ScrollEnable = false;
            this.LWorkoffset.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LWorkoffset.VisibleAllText = true;
            // 
            // LWorkoffsetTb
            // 
            this.LWorkoffsetTb.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LWorkoffsetTb.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LWorkoffsetTb, "LWorkoffsetTb");
            this.LWorkoffsetTb.MultiLine = false;
            this.LWorkoffsetTb.Name = "LWorkoffsetTb";
            this.LWorkoffsetTb.ScrollEnable = false;
            this.LWorkoffsetTb.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LWorkoffsetTb.VisibleAllText = true;
            // 
            // LTooloffset
            // 
            this.LTooloffset.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LTooloffset.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LTooloffset, "LTooloffset");
            this.LTooloffset.MultiLine = false;
            this.LTooloffset.Name = "LTooloffset";
            this.LTooloffset.ScrollEnable = false;
            this.LTooloffset.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LTooloffset.VisibleAllText = true;
            // 
            // LTooloffsetTb
            // 
            this.LTooloffsetTb.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LTooloffsetTb.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LTooloffsetTb, "LTooloffsetTb");
            this.LTooloffsetTb.MultiLine = false;
            this.LTooloffsetTb.Name = "LTooloffsetTb";
            this.LTooloffsetTb.ScrollEnable = false;
            this.LTooloffsetTb.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LTooloffsetTb.VisibleAllText = true;
            // 
            // LRefaxisTb
            // 
            this.LRefaxisTb.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LRefaxisTb.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LRefaxisTb, "LRefaxisTb");
            this.LRefaxisTb.MultiLine = false;
            this.LRefaxisTb.Name = "LRefaxisTb";
            this.LRefaxisTb.ScrollEnable = false;
            this.LRefaxisTb.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LRefaxisTb.VisibleAllText = true;
            // 
            // LRefaxis
            // 
            this.LRefaxis.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LRefaxis.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LRefaxis, "LRefaxis");
            this.LRefaxis.MultiLine = false;
            this.LRefaxis.Name = "LRefaxis";
            this.LRefaxis.ScrollEnable = false;
            this.LRefaxis.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LRefaxis.VisibleAllText = true;
            // 
            // LMachpos
            // 
            this.LMachpos.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LMachpos.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LMachpos, "LMachpos");
            this.LMachpos.MultiLine = false;
            this.LMachpos.Name = "LMachpos";
            this.LMachpos.ScrollEnable = false;
            this.LMachpos.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            this.LMachpos.VisibleAllText = true;
            // 
            // LAbspos
            // 
            this.LAbspos.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LAbspos.BorderStyle = VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LAbspos, "LAbspos");
            this.LAbspos.MultiLine = false;
            this.LAbspos.Name = "LAbspos";
            this.LAbspos.ScrollEnable = false;
            this.LAbspos.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
      this.LAbspos.VisibleAllText = true;
            // 
            // pictMode
            // 
      pictMode.Name = "pictMode";
      pictMode.Size = new System.Drawing.Size(28, 28);
      pictMode.Location = new System.Drawing.Point(110, 2);
            // 
            // textBoxNr
            // 
            this.textBoxNr.AllEnabled = false;
            resources.ApplyResources(this.textBoxNr, "textBoxNr");
            this.textBoxNr.Name = "textBoxNr";
            this.textBoxNr.VisibleDecimal = true;
            this.textBoxNr.VisibleIncrement = false;
            this.textBoxNr.VisibleNegative = true;
            this.textBoxNr.LostFocus += new System.EventHandler(textBoxNr_LostFocus);
            this.textBoxNr.KeyDown += new System.Windows.Forms.KeyEventHandler(textBoxNr_KeyDown);
            this.textBoxNr.KeyUp += new System.Windows.Forms.KeyEventHandler(textBoxNr_KeyUp);
            // 
            // miwoffundoredo
            // 
      this.miwoffundoredo.MenuItems.AddRange(new MenuItem[] {
            this.miwoffundo,
                                                              this.miwoffredo});
      resources.ApplyResources(this.miwoffundoredo, "miwoffundoredo");
      this.miwoffundoredo.Type = VelretorMenuItem.tItemMode.Normal;
            // 
            // miwoffundo
            // 
      resources.ApplyResources(this.miwoffundo, "miwoffundo");
      this.miwoffundo.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffundo.Command +=new VelretorMenuItem.tCommand(miwoffundo_Command);
            // 
            // miwoffredo
            // 
      resources.ApplyResources(this.miwoffredo, "miwoffredo");
      this.miwoffredo.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffredo.Command +=new VelretorMenuItem.tCommand(miwoffredo_Command);
            // 
            // PosMach
            // 
      resources.ApplyResources(this.PosMach, "PosMach");
      PosMach.VScrollValue = 0;
      PosMach.VscrollVisible = true;
            this.PosMach.Name = "PosMach";
            this.PosMach.Click += new System.EventHandler(this.FWoff_Click);
            // 
            // PosAbs
            // 
      resources.ApplyResources(this.PosAbs, "PosAbs");
      PosAbs.VScrollValue = 0;
      PosAbs.VscrollVisible = true;
            this.PosAbs.Name = "PosAbs";
            this.PosAbs.Click += new System.EventHandler(this.FWoff_Click);
            // 
            // PosWoff
            // 
      resources.ApplyResources(this.PosWoff, "PosWoff");
      PosWoff.VScrollValue = 0;
      PosWoff.VscrollVisible = true;
      this.PosWoff.Name = "PosWoff";
            this.PosWoff.Click += new System.EventHandler(this.FWoff_Click);
      this.PosWoff.EventOpenTextBox += new QuataVelControl.EventOpenTextBoxDelegate(this.PosToffw_EventOpenTextBox);
            // 
            // PosToffg
            // 
      resources.ApplyResources(this.PosToffg, "PosToffg");
      PosToffg.VScrollValue = 0;
      PosToffg.VscrollVisible = true;
            this.PosToffg.Name = "PosToffg";
            this.PosToffg.Click += new System.EventHandler(this.FWoff_Click);
      this.PosToffg.EventOpenTextBox += new QuataVelControl.EventOpenTextBoxDelegate(this.PosToffw_EventOpenTextBox);
            // 
            // PosToffw
            // 
      resources.ApplyResources(this.PosToffw, "PosToffw");
      PosToffw.VScrollValue = 0;
      PosToffw.VscrollVisible = true;
            this.PosToffw.Name = "PosToffw";
            this.PosToffw.Click += new System.EventHandler(this.FWoff_Click);
      this.PosToffw.EventOpenTextBox += new QuataVelControl.EventOpenTextBoxDelegate(this.PosToffw_EventOpenTextBox);
            // 
            // miwoffTmodify
            // 
            resources.ApplyResources(this.miwoffTmodify, "miwoffTmodify");
            this.miwoffTmodify.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffTmodify.Command += new VelretorMenuItem.tCommand(miwoffTmodify_Command);      
            // 
            // miwoffCom
            // 
            resources.ApplyResources(this.miwoffCom, "miwoffCom");
            this.miwoffCom.Type = VelretorMenuItem.tItemMode.Check;
      this.miwoffCom.Command += new VelretorMenuItem.tCommand(miwoffCom_Command);
            // 
            // miwoffoe
            // 
            resources.ApplyResources(this.miwoffoe, "miwoffoe");
            this.miwoffoe.Type = VelretorMenuItem.tItemMode.Radio;
      this.miwoffoe.Command += new VelretorMenuItem.tCommand(miwoffoe_Command);
            // 
            // miwoffmesw
            // 
            resources.ApplyResources(this.miwoffmesw, "miwoffmesw");
            this.miwoffmesw.Type = VelretorMenuItem.tItemMode.Radio;
      this.miwoffmesw.Command += new VelretorMenuItem.tCommand(miwoffmesw_Command);
            // 
            // miwoffmest
            // 
            resources.ApplyResources(this.miwoffmest, "miwoffmest");
            this.miwoffmest.Type = VelretorMenuItem.tItemMode.Radio;
      this.miwoffmest.Command += new VelretorMenuItem.tCommand(miwoffmest_Command);
            // 
            // miwoffNoRot
            // 
            resources.ApplyResources(this.miwoffNoRot, "miwoffNoRot");
            this.miwoffNoRot.EventDown +=new VelretorMenuItem.EventDownDelegate(miwoffNoRot_EventDown);
      this.miwoffNoRot.EventUp +=new VelretorMenuItem.EventUpDelegate(miwoffNoRot_EventUp);
            // 
      // miwoffMillLathe
      // 
      resources.ApplyResources(this.miwoffMillLathe, "miwoffMillLathe");
      this.miwoffMillLathe.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffMillLathe.Command += new VelretorMenuItem.tCommand(miwoffMillLathe_Command);
            //
      // miwoffupdown
      //
      this.miwoffupdown.MenuItems.AddRange(new MenuItem[] {
            this.miwoffup,
                                                              this.miwoffdown});
      resources.ApplyResources(this.miwoffupdown, "miwoffupdown");
      this.miwoffupdown.Type = VelretorMenuItem.tItemMode.Normal;
      resources.ApplyResources(this.miwoffup, "miwoffup");
      this.miwoffup.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffup.Command += new VelretorMenuItem.tCommand(miwoffup_Command);
      resources.ApplyResources(this.miwoffdown, "miwoffdown");
      this.miwoffdown.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffdown.Command += new VelretorMenuItem.tCommand(miwoffdown_Command);

            // 
            // miwoffCorrAct
            // 
            resources.ApplyResources(this.miwoffCorrAct, "miwoffCorrAct");
            this.miwoffCorrAct.Type = VelretorMenuItem.tItemMode.Check;
            this.miwoffCorrAct.Command += new VelretorMenuItem.tCommand(miwoffCorrAct_Command);
            // 
            // miwoffmix1
            // 
      this.miwoffmix1.MenuItems.AddRange(new MenuItem[] {
            this.misubwoffkrd53,
            this.misubwoffkrd54,
            this.misubwoffkrd55,
            this.misubwoffkrd56,
            this.misubwoffkrd57,
            this.misubwoffkrd58,
            this.misubwoffkrd59,
            this.misubwoffkrd541,
                                                          this.misubwoffkrd542});
      resources.ApplyResources(this.miwoffmix1, "miwoffmix1");
      this.miwoffmix1.Type = VelretorMenuItem.tItemMode.Normal;
      this.miwoffmix1.Command += new VelretorMenuItem.tCommand(miwoffmix1_Command);
      this.miwoffmix1.EscapePressed += new VelretorMenuItem.tCommand(miwoffmix1_EscapePressed);
      
            // 
      // misubwoffkrd53 
      // 
      resources.ApplyResources(this.misubwoffkrd53, "misubwoffkrd53");
      this.misubwoffkrd53.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd53.Command += new VelretorMenuItem.tCommand(misubwoffkrd53_Command);
      // 
      // misubwoffkrd54 
      // 
      resources.ApplyResources(this.misubwoffkrd54, "misubwoffkrd54");
      this.misubwoffkrd54.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd54.Command += new VelretorMenuItem.tCommand(misubwoffkrd54_Command);
      // 
      // misubwoffkrd55 
      // 
      resources.ApplyResources(this.misubwoffkrd55, "misubwoffkrd55");
      this.misubwoffkrd55.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd55.Command += new VelretorMenuItem.tCommand(misubwoffkrd55_Command);
      // 
      // misubwoffkrd56 
      // 
      resources.ApplyResources(this.misubwoffkrd56, "misubwoffkrd56");
      this.misubwoffkrd56.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd56.Command += new VelretorMenuItem.tCommand(misubwoffkrd56_Command);
      // 
      // misubwoffkrd57 
      // 
      resources.ApplyResources(this.misubwoffkrd57, "misubwoffkrd57");
      this.misubwoffkrd57.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd57.Command += new VelretorMenuItem.tCommand(misubwoffkrd57_Command);
      // 
      // misubwoffkrd58 
      // 
      resources.ApplyResources(this.misubwoffkrd58, "misubwoffkrd58");
      this.misubwoffkrd58.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd58.Command += new VelretorMenuItem.tCommand(misubwoffkrd58_Command);
      // 
      // misubwoffkrd59 
      // 
      resources.ApplyResources(this.misubwoffkrd59, "misubwoffkrd59");
      this.misubwoffkrd59.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd59.Command += new VelretorMenuItem.tCommand(misubwoffkrd59_Command);
      // 
      // misubwoffkrd541 
      // 
      resources.ApplyResources(this.misubwoffkrd541, "misubwoffkrd541");
      this.misubwoffkrd541.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd541.Command += new VelretorMenuItem.tCommand(misubwoffkrd541_Command);
      // 
      // misubwoffkrd542 
      // 
      resources.ApplyResources(this.misubwoffkrd542, "misubwoffkrd542");
      this.misubwoffkrd542.Type = VelretorMenuItem.tItemMode.Command;
      this.misubwoffkrd542.Command += new VelretorMenuItem.tCommand(misubwoffkrd542_Command);
      // 
      // miwoffmix2 
      // 
      resources.ApplyResources(this.miwoffmix2, "miwoffmix2");
      this.miwoffmix2.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffmix2.Command += new VelretorMenuItem.tCommand(miwoffmix2_Command);
      // 
      // miwoffmix3
      // 
      resources.ApplyResources(this.miwoffmix3, "miwoffmix3");
      this.miwoffmix3.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffmix3.Command += new VelretorMenuItem.tCommand(miwoffmix3_Command);
      // 
      // miwoffpto
      // 
      resources.ApplyResources(this.miwoffpto, "miwoffpto");
      this.miwoffpto.Type = VelretorMenuItem.tItemMode.Command;
      this.miwoffpto.Command += new VelretorMenuItem.tCommand(miwoffpto_Command);
            // 
            // comboWorkNr
            // 
      resources.ApplyResources(this.comboWorkNr, "comboWorkNr");
      this.comboWorkNr.Name = "comboWorkNr";
      this.comboWorkNr.LostFocus += new System.EventHandler(this.comboWorkNr_LostFocus);
      this.comboWorkNr.SelectedIndexChanged += new System.EventHandler(this.comboWorkNr_SelectedIndexChanged);
      this.comboWorkNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboWorkNr_KeyUp);
      this.comboWorkNr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboWorkNr_KeyDown);
            // 
            // comboWorkNr2
            // 
      resources.ApplyResources(this.comboWorkNr2, "comboWorkNr2");
      this.comboWorkNr2.Name = "comboWorkNr2";
      this.comboWorkNr2.LostFocus += new System.EventHandler(this.comboWorkNr2_LostFocus);
      this.comboWorkNr2.SelectedIndexChanged += new System.EventHandler(this.comboWorkNr2_SelectedIndexChanged);
      this.comboWorkNr2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboWorkNr2_KeyUp);
      this.comboWorkNr2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboWorkNr2_KeyDown);
            //
            // labelQValue
            // 
      this.labelQValue.BorderColor = System.Drawing.SystemColors.GrayText;
      this.labelQValue.BorderStyle = VELRETORLabel.tBorderStyle.None;
      resources.ApplyResources(this.labelQValue, "labelQValue");
      this.labelQValue.MultiLine = false;
      this.labelQValue.Name = "labelQValue";
      this.labelQValue.ScrollEnable = false;
      this.labelQValue.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
      this.labelQValue.VisibleAllText = true;
      // 
      // labelR
      // 
      this.labelR.BorderColor = System.Drawing.SystemColors.GrayText;
      this.labelR.BorderStyle = VELRETORLabel.tBorderStyle.None;
      resources.ApplyResources(this.labelR, "labelR");
      this.labelR.MultiLine = false;
      this.labelR.Name = "labelR";
      this.labelR.ScrollEnable = false;
      this.labelR.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
      this.labelR.VisibleAllText = true;
            // 
            // comboQValue
            // 
      resources.ApplyResources(this.comboQValue, "comboQValue");
            this.comboQValue.Name = "comboQValue";
      this.comboQValue.DrawMode = DrawMode.OwnerDrawFixed;
      this.comboQValue.DrawItem += new System.Windows.Forms.DrawItemEventHandler(comboQValue_DrawItem);
            // 
            // posRGeo
            // 
      this.posRGeo.LengthChannel = 0;
      resources.ApplyResources(this.posRGeo, "posRGeo");
      this.posRGeo.Name = "posRGeo";
      this.posRGeo.TextAxis = "";
      this.posRGeo.TextChannel = "";
      //
      // posRWear
      //
      this.posRWear.LengthChannel = 0;
      resources.ApplyResources(this.posRWear, "posRWear");
      this.posRWear.Name = "posRWear";
      this.posRWear.TextAxis = "";
      this.posRWear.TextChannel = "";
      // 
      // textBoxRValue
      // 
      this.textBoxRValue.AllEnabled = false;
      resources.ApplyResources(this.textBoxRValue, "textBoxRValue");
      this.textBoxRValue.Name = "textBoxRValue";
      this.textBoxRValue.VisibleDecimal = true;
      this.textBoxRValue.VisibleIncrement = true;
      this.textBoxRValue.VisibleNegative = true;
      this.textBoxRValue.LostFocus += new System.EventHandler(this.textBoxRValue_LostFocus);
      this.textBoxRValue.KeyDown += new System.Windows.Forms.KeyEventHandler(textBoxRValue_KeyDown);
      this.textBoxRValue.KeyUp += new System.Windows.Forms.KeyEventHandler(textBoxRValue_KeyUp);
      // 
      // panelTootlW
      // 
      this.panelTootlW.BorderStyle = VELRETORPanel.tBorderStyle.FixedSingle;
      this.panelTootlW.Name = "panelTootlW";
      this.panelTootlW.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.labelActW,
                                                                              this.PosToffw,
                                                                              this.LRefaxis,
                                                                              this.LRefaxisTb,
                                                                              this.LWear,
                                                                              this.posRWear});
      // 
      // panelTootlG
      // 
      this.panelTootlG.BorderStyle = VELRETORPanel.tBorderStyle.FixedSingle;
      this.panelTootlG.Name = "panelTootlG";
      this.panelTootlG.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.labelActG,
                                                                              this.PosToffg,
                                                                              this.LTooloffset,
                                                                              this.LTooloffsetTb,
                                                                              this.LGeom,
                                                                              this.labelR,
                                                                              this.posRGeo});
      // 
      // panelNp
      // 
      this.panelNp.BorderStyle = VELRETORPanel.tBorderStyle.FixedSingle;
      this.panelNp.Name = "panelNp";
      this.panelNp.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.PosWoff,
                                                                          this.LWorkoffset,
                                                                          this.LWorkoffsetTb,
                                                                          this.comboWorkNr2,
                                                                          this.comboWorkNr,
                                                                          this.comboQValue,
                                                                          this.labelQValue});
            // 
      // labelActG
      // 
      resources.ApplyResources(this.labelActG, "labelActG");
      this.labelActG.Text = "Akt.";
      this.labelActG.Name = "labelActG";
      this.labelActG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // labelActW
      // 
      resources.ApplyResources(this.labelActW, "labelActW");
      this.labelActW.Text = "Akt.";
      this.labelActW.Name = "labelActW";
      this.labelActW.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      // 
      // FWoff
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.ClientSizeMain = new System.Drawing.Size(395, 218);
            this.Name = "FWoff";
                       this.Load += new System.EventHandler(this.FWoff_Load);
      this.Click += new System.EventHandler(this.FWoff_Click);
      this.Activated += new System.EventHandler(FWoff_Activated);
      this.ClientPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

        private VelretorMenuItem miwoffmes5;
        private VelretorMenuItem miwoffmes6;
        private VelretorMenuItem miwoffmes7;
        private VelretorMenuItem miwoffmes8;
        private VelretorMenuItem misubwoff3;
        private VelretorMenuItem misubwoff5;
        private VelretorMenuItem misubwoff6;
        private VelretorMenuItem misubwoff7;
        private VelretorMenuItem misubwoff8;
        private VelretorMenuItem misubwoffset;
        private VelretorMenuItem misubwoffsetslt;
        private VelretorMenuItem misubwoffsetmlt;
        private VelretorMenuItem misubwoffsetblt;
        private VelretorMenuItem misubwoffsetikr;
    private VelretorMenuItem misubwoffsetdkr;
        private VelretorMenuItem misubwoffsetari;
        private VelretorMenuItem misubwoffsettah;
        private VelretorMenuItem misubwoffsetmon;
        private VelretorMenuItem misubwoffset9;
        private VelretorMenuItem misubwoffset0;
        private VelretorMenuItem misubwoffhlp;

        private VELRETORLabel LGeom;
        private VELRETORLabel LWear;
        private VELRETORLabel LWorkoffset;
        private VELRETORLabel LWorkoffsetTb;
        private VELRETORLabel LTooloffset;
        private VELRETORLabel LTooloffsetTb;
        private VELRETORLabel LRefaxisTb;
    private VELRETORLabel LRefaxis;
    private VELRETORLabel LMachpos;
    private VELRETORLabel LAbspos;
        private NumericTextBox textBoxNr;

        private VelretorMenuItem miwoffundoredo;
        private VelretorMenuItem miwoffundo;
        private VelretorMenuItem miwoffredo;
        private QuataVelControl PosMach;
        private QuataVelControl PosAbs;
        private QuataVelControl PosWoff;
        private QuataVelControl PosToffg;
        private QuataVelControl PosToffw;
        private VelretorMenuItem miwoffTmodify;
        private VelretorMenuItem miwoffCom;
        private VelretorMenuItem miwoffoe;
        private VelretorMenuItem miwoffmesw;
        private VelretorMenuItem miwoffmest;
        private VelretorMenuItem miwoffMillLathe;
        private VelretorMenuItem miwoffNoRot;
        private VelretorMenuItem miwoffupdown;
        private VelretorMenuItem miwoffup;
        private VelretorMenuItem miwoffdown;
    private VelretorMenuItem miwoffmix1;
    private VelretorMenuItem misubwoffkrd53;
    private VelretorMenuItem misubwoffkrd54;
    private VelretorMenuItem misubwoffkrd55;
    private VelretorMenuItem misubwoffkrd56;
    private VelretorMenuItem misubwoffkrd57;
    private VelretorMenuItem misubwoffkrd58;
    private VelretorMenuItem misubwoffkrd59;
    private VelretorMenuItem misubwoffkrd541;
    private VelretorMenuItem misubwoffkrd542;
    private VelretorMenuItem miwoffCorrAct;
    private VelretorMenuItem miwoffmix2;
    private VelretorMenuItem miwoffmix3;
    private VelretorMenuItem miwoffpto;
    private ComboBox comboWorkNr;
    private ComboBox comboWorkNr2;
        private System.Windows.Forms.ComboBox comboQValue;
        private VELRETORLabel labelQValue;
        private VELRETORLabel labelR;
        private QuataVelLabel posRGeo;
        private QuataVelLabel posRWear;
        private NumericTextBox textBoxRValue;
        private VELRETORPanel panelNp;
        private VELRETORPanel panelTootlG;
        private VELRETORPanel panelTootlW;
        private ImageControl pictMode;
   private System.Windows.Forms.Label labelActG;
    private System.Windows.Forms.Label labelActW;
  }
}
