/*
 * Hosts the solid-graphics view for one channel in a touch form and wires its menus. The
 * constructor must run InitializeComponent before sizing SolidGraphicsF. It then builds items
 * whose commands either call static SolidGraphics handlers or toggle per-channel graph states
 * through AlnoTo.Direct.Channel.GraphicsLine GetGraphStates and SetGraphStates. Several check
 * marks are re-read from the channel on every activation, and copies of some states sit in static
 * SolidGraphCtrl fields shared with the view. A graph-data subscription, made in the constructor
 * and removed in OnClosed, clears the solid when the data was cleared, and a single dropped .stl
 * file is loaded as stock.
 */
using CalraDor;
using TelmeDor;
using MiriRel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoZo.Solid
{
    public class FSolidGrap : TouchForm
    {
        /// <summary>
        /// Last known G40 state for this channel; G40Command either reloads it from the channel or
        /// flips it and writes it back.
        /// </summary>
        private bool bG40;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The hosted 3D view; it exists only after InitializeComponent, so nothing may touch it
        /// earlier in the constructor.
        /// </summary>
        private SolidGraphics SolidGraphicsF;
        /// <summary>
        /// Created with the components container, so Dispose releases it along with the rest of
        /// that container.
        /// </summary>
        private System.Windows.Forms.Timer Timer;
        /// <summary>
        /// True from construction until the first OnActivated, which uses it to call
        /// OnFirstActivated on the view once.
        /// </summary>
        private bool fFirstActivated;

        /// <summary>
        /// Its check mark mirrors the channel's no-limit graph state.
        /// </summary>
        private VelretorMenuItem miNolimit = new VelretorMenuItem();

        private VelretorMenuItem OpenStock = new VelretorMenuItem();
        private VelretorMenuItem mm = new VelretorMenuItem();
        private VelretorMenuItem SaveStock = new VelretorMenuItem();
        private VelretorMenuItem XYZView = new VelretorMenuItem();
        private VelretorMenuItem RightangleView = new VelretorMenuItem();
        private VelretorMenuItem XYView = new VelretorMenuItem();
        private VelretorMenuItem XZFrontView = new VelretorMenuItem();
        private VelretorMenuItem XZView = new VelretorMenuItem();
        private VelretorMenuItem XYLeftview = new VelretorMenuItem();
        private VelretorMenuItem YZView = new VelretorMenuItem();
        private VelretorMenuItem XYminZView = new VelretorMenuItem();
        private VelretorMenuItem AutoClear = new VelretorMenuItem();
        private VelretorMenuItem SwitchUnfoldandRolled = new VelretorMenuItem();
        private VelretorMenuItem Clear = new VelretorMenuItem();
        private VelretorMenuItem Nog0Draw = new VelretorMenuItem();
        private VelretorMenuItem G40 = new VelretorMenuItem();
        private VelretorMenuItem menuItem8 = new VelretorMenuItem();
        private VelretorMenuItem menuItem9 = new VelretorMenuItem();
        private VelretorMenuItem SubTIMEna = new VelretorMenuItem();
        private VelretorMenuItem SubGPUInfoena = new VelretorMenuItem();
        private VelretorMenuItem SubZoomEna = new VelretorMenuItem();
        private VelretorMenuItem MouseFuncRotorPos = new VelretorMenuItem();

        public FSolidGrap(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
        {
            this.fFirstActivated = true;
            // allowwindows is static, so this clears it for every form of this type; its
            // initializer at the end of the class starts it true.
            allowwindows = false;
            base.EnableChWinAuto = true;
            this.captionBar.MoveBtnVisible = true;

            this.SetMyFormStyle();
            // Creates SolidGraphicsF and the components container, which the lines below rely on.
            this.InitializeComponent();

            this.Caption = Convert.ToString("SolidGraphics");
            this.Index = initIndex;
            this.FormClass = initFormclass;
            this.ChannelIndex = initChIndex;
            this.Comment = initComment;
            this.MoveEnabled = true;

            // Sizes the view to the panel; ResizeSolidF repeats this and also resizes the GL
            // surface.
            this.SolidGraphicsF.Width = this.ClientPanel.Width;
            this.SolidGraphicsF.Height = this.ClientPanel.Height;
            this.OpenStock.Text = "OpenStock";
            // The second assignment replaces the literal, so the shown text is the localized one.
            this.OpenStock.Text = Graphic_Language.OpenBillet;
            this.mainMenuVELRETOR.MenuItems.Add(this.OpenStock);
            this.OpenStock.Command += new VelretorMenuItem.tCommand(SolidGraphics.OpenBillet_Command);
            this.mm.Text = "mm STL";
            this.mm.Text = "mm" + Graphic_Language.BilletSizeMode;
            this.mainMenuVELRETOR.MenuItems.Add(this.mm);
            // Two handlers are attached: the static one on SolidGraphics and this form's own
            // mm_Command.
            this.mm.Command += new VelretorMenuItem.tCommand(SolidGraphics.mm_Command);
            this.mm.Command += new VelretorMenuItem.tCommand(this.mm_Command);
            this.SaveStock.Text = "Save";
            this.mainMenuVELRETOR.MenuItems.Add(this.SaveStock);
            this.SaveStock.Command += new VelretorMenuItem.tCommand(SolidGraphics.SaveStock_Command);
            this.XYZView.Text = Graphic_Language.migraphviewIso;
            this.mainMenuVELRETOR.MenuItems.Add(this.XYZView);
            this.XYZView.Command += new VelretorMenuItem.tCommand(SolidGraphics.IsometricView_Command);
            bool bNolimit = false;
            // Reads the channel's no-limit state into a local so the item starts with the right
            // check mark.
            AlnoTo.Direct.Channel.GraphicsLine.GetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphSwitchNolimit, ref bNolimit);
            this.miNolimit.Text = Graphic_Language.migraphLimitNo;
            this.miNolimit.Checked = bNolimit;
            this.mainMenuVELRETOR.MenuItems.Add(this.miNolimit);
            this.miNolimit.Command += new VelretorMenuItem.tCommand(this.miNolimit_Command);
            this.AutoClear.Text = "AutoClear";
            this.AutoClear.Text = Graphic_Language.migraphAutoClear;
            this.mainMenuVELRETOR.MenuItems.Add(this.AutoClear);
            this.AutoClear.Command += new VelretorMenuItem.tCommand(this.AutoClear_Command);
            this.Clear.Text = "Clear";
            this.Clear.Text = Graphic_Language.SolidClear;
            this.mainMenuVELRETOR.MenuItems.Add(this.Clear);
            this.Clear.Command += new VelretorMenuItem.tCommand(SolidGraphics.ClearAllGraph);

            // These four checkable items go on the operation menu rather than the main one and
            // forward to static SolidGraphics switches.
            this.SubTIMEna.Type = VelretorMenuItem.tItemMode.ShortCutCheckable;
            this.SubTIMEna.Text = "Time";
            this.SubTIMEna.Command += new VelretorMenuItem.tCommand(this.SubTIMEna_Command);
            this.mainMenuOperation.MenuItems.Add(this.SubTIMEna);
            this.SubGPUInfoena.Type = VelretorMenuItem.tItemMode.ShortCutCheckable;
            this.SubGPUInfoena.Text = "GPU";
            this.SubGPUInfoena.Command += new VelretorMenuItem.tCommand(this.SubGPUInfoena_Command);
            this.mainMenuOperation.MenuItems.Add(this.SubGPUInfoena);
            this.SubZoomEna.Type = VelretorMenuItem.tItemMode.ShortCutCheckable;
            this.SubZoomEna.Text = "Zoom Panel";
            this.SubZoomEna.Command += new VelretorMenuItem.tCommand(this.SubZoomEna_Command);
            this.mainMenuOperation.MenuItems.Add(this.SubZoomEna);
            this.MouseFuncRotorPos.Type = VelretorMenuItem.tItemMode.ShortCutCheckable;
            this.MouseFuncRotorPos.Text = "Mouse Rot or Pos";
            this.MouseFuncRotorPos.Command += new VelretorMenuItem.tCommand(this.MouseFuncRotorPos_Command);
            this.mainMenuOperation.MenuItems.Add(this.MouseFuncRotorPos);

            // Loads the unfold state by reference into the static SolidGraphCtrl.ufold, which the
            // view shares; the item text then names the current mode, unfold when true and rolled
            // when false.
            AlnoTo.Direct.Channel.GraphicsLine.GetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphSwitchUnfold, ref SolidGraphCtrl.ufold);
            if (SolidGraphCtrl.ufold == true)
            {
                this.SwitchUnfoldandRolled.Text = Graphic_Language.GraphViewUnfold;
            }
            else
            {
                this.SwitchUnfoldandRolled.Text = Graphic_Language.GraphViewRolled;
            }
            this.SwitchUnfoldandRolled.Checked = SolidGraphCtrl.ufold;
            this.mainMenuVELRETOR.MenuItems.Add(this.SwitchUnfoldandRolled);
            this.SwitchUnfoldandRolled.Command += new VelretorMenuItem.tCommand(this.SwitchUnfoldandRolled_Command);
            this.Nog0Draw.Text = Graphic_Language.migraphG0;
            this.mainMenuVELRETOR.MenuItems.Add(this.Nog0Draw);
            this.Nog0Draw.Type = VelretorMenuItem.tItemMode.ShortCutCheckable;
            // The G0-drawing check starts from slot 11 of the shared MCSwitch array; the handler
            // that toggles it lives on SolidGraphics.
            this.Nog0Draw.Checked = SolidGraphCtrl.MCSwitch[11];
            this.Nog0Draw.Command += new VelretorMenuItem.tCommand(SolidGraphics.Nog0Draw_Command);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem9);

            //新しいグラフィックデータが来た。
            AlnoTo.Channel.GraphicsLine.EventGraphData += new AlnoTo.Channel.GraphicsLine.EventGraphDataDelegate(this.GraphicsLine_EventGraphData);
        }

        /// <summary>
        /// Nine radio-button items, created and styled from resources in InitializeComponent.
        /// </summary>
        VelretorMenuItem SolidGrap1;
        VelretorMenuItem SolidGrap2;
        VelretorMenuItem SolidGrap3;
        VelretorMenuItem SolidGrap4;
        VelretorMenuItem SolidGrap5;
        VelretorMenuItem SolidGrap6;
        VelretorMenuItem SolidGrap7;
        VelretorMenuItem SolidGrap8;
        VelretorMenuItem SolidGrap9;

        public override void DoResizeControls()
        {
          }

        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Only a clear matters here: any event reporting wasClear empties the solid, whichever
        /// chIndex it names, and DataLength is not read.
        /// </summary>
        private void GraphicsLine_EventGraphData(int chIndex, int DataLength, bool wasClear, EventArgs e)
        {
            if (wasClear)
            {
                SolidGraphics.clearsolid();
            }
        }



        /// <summary>
        /// With NotMode true the cached bG40 is reloaded from the channel's 2D-clear state; with
        /// false it is flipped and written back. Either way the check mark then shows bG40, and any
        /// exception is swallowed, leaving the item as it was.
        /// </summary>
        public void G40Command(bool NotMode)
        {
            try
            {
                // The item is enabled only when the channel's ArrayTest entry is true and
                // ProgramRun at [0,1] is 0.
                this.G40.Enabled = (AlnoTo.Channel.State.ArrayTest[this.ChannelIndex] && (AlnoTo.Channel.Programs.ChProgLevelMdiAut[0, 1].ProgramRun == 0));
                if (NotMode == true)
                {
                    AlnoTo.Direct.Channel.GraphicsLine.GetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGrapg2D0Clear, ref this.bG40);
                }
                else
                {
                    // Example: bG40 false becomes true, and true is then stored for this channel.
                    if (this.bG40 == true)
                    {
                        this.bG40 = false;
                    }
                    else
                    {
                        this.bG40 = true;
                    }
                    AlnoTo.Direct.Channel.GraphicsLine.SetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGrapg2D0Clear, this.bG40);
                }
                this.G40.Checked = this.bG40;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Flips and stores the state, then hands the result to the view through the static
        /// SolidGraphics.G40_Enabled.
        /// </summary>
        public void G40_Command()
        {
            this.G40Command(false);
            SolidGraphics.G40_Enabled = this.bG40;
        }
        public void mm_Command()
        {
        }
        /// <summary>
        /// The check is flipped first and that new value is what gets written; if the write throws,
        /// the error is swallowed and the flipped check stays until OnActivated reloads the channel
        /// state.
        /// </summary>
        private void miNolimit_Command()
        {
            if (this.miNolimit.Checked == true)
            {
                this.miNolimit.Checked = false;
            }
            else
            {
                this.miNolimit.Checked = true;
            }
            try
            {
                AlnoTo.Direct.Channel.GraphicsLine.SetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphSwitchNolimit, this.miNolimit.Checked);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same pattern as G40Command: NotMode true reloads the auto-clear state into the static
        /// SolidGraphCtrl.AutoClear and the check; false flips the check and writes it to the
        /// channel without updating SolidGraphCtrl.AutoClear, which catches up on the next
        /// activation.
        /// </summary>
        public void AutoClearCommand(bool NotMode)
        {
            if (NotMode == true)
            {
                AlnoTo.Direct.Channel.GraphicsLine.GetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphAutoClear, ref SolidGraphCtrl.AutoClear);
                this.AutoClear.Checked = SolidGraphCtrl.AutoClear;
            }
            else
            {
                if (this.AutoClear.Checked == true)
                {
                    this.AutoClear.Checked = false;
                }
                else
                {
                    this.AutoClear.Checked = true;
                }
                try
                {
                    AlnoTo.Direct.Channel.GraphicsLine.SetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphAutoClear, this.AutoClear.Checked);
                }
                catch
                {
                }
            }
        }
        public void AutoClear_Command()
        {
            this.AutoClearCommand(false);
        }
        /// <summary>
        /// Flips check and text together, so checked always pairs with the unfold text. The new
        /// value goes to the channel and to slot 14 of this channel's GraphicValueList, where true
        /// becomes 1.0 and false 0.0; if the channel write throws, that slot is not updated.
        /// </summary>
        public void SwitchUnfoldandRolled_Command()
        {
            if (this.SwitchUnfoldandRolled.Checked == true)
            {
                this.SwitchUnfoldandRolled.Checked = false;
                this.SwitchUnfoldandRolled.Text = Graphic_Language.GraphViewRolled;
            }
            else
            {
                this.SwitchUnfoldandRolled.Checked = true;
                this.SwitchUnfoldandRolled.Text = Graphic_Language.GraphViewUnfold;
            }
            try
            {
                AlnoTo.Direct.Channel.GraphicsLine.SetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphSwitchUnfold, this.SwitchUnfoldandRolled.Checked);
                TelmeDor.Config.GraphicValueList[this.ChannelIndex][14] = Convert.ToDouble(this.SwitchUnfoldandRolled.Checked);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forwards to a static SolidGraphics switch; this form keeps no state of its own for it,
        /// and the three handlers below follow the same pattern.
        /// </summary>
        public void SubZoomEna_Command()
        {
            SolidGraphics.ZoomEna();
        }

        public void MouseFuncRotorPos_Command()
        {
            SolidGraphics.MouseFuncRotorPosSwitch();
        }

        public void SubTIMEna_Command()
        {
            SolidGraphics.Timeena();
        }

        public void SubGPUInfoena_Command()
        {
            SolidGraphics.GPUInfoena();
        }

        private void captionBar_MoveBtnMouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Passes the same CancelEventArgs on, so the view can stop the close by setting e.Cancel.
        /// </summary>
        private void FSolidGrap_Closing(object sender, CancelEventArgs e)
        {
            SolidGraphicsF.SolidGraphics_Closing(sender, e);
        }

        /// <summary>
        /// Applies the base style first and then this form's own step, which only suspends and
        /// resumes layout to force a layout pass.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            this.SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.ResumeLayout();
        }

        /// <summary>
        /// Runs on every activation so the check marks follow states that may have changed on the
        /// channel since this form was last active.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            try
            {
                AlnoTo.Direct.Channel.GraphicsLine.GetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphSwitchUnfold, ref PelnoZo.Solid.SolidGraphCtrl.ufold);
                if (SolidGraphCtrl.ufold == true)
                {
                    this.SwitchUnfoldandRolled.Text = Graphic_Language.GraphViewUnfold;
                }
                else
                {
                    this.SwitchUnfoldandRolled.Text = Graphic_Language.GraphViewRolled;
                }
                this.SwitchUnfoldandRolled.Checked = SolidGraphCtrl.ufold;
                // Passing true makes both calls read the channel state instead of toggling it.
                this.AutoClearCommand(true);
                this.G40Command(true);
                // Refreshes the static SolidGraphCtrl.bNolimit as well as this form's check mark.
                AlnoTo.Direct.Channel.GraphicsLine.GetGraphStates(this.ChannelIndex, AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.enumGraphSwitchNolimit, ref SolidGraphCtrl.bNolimit);
                this.miNolimit.Checked = SolidGraphCtrl.bNolimit;
            }
            catch
            { }

            // The flag is cleared before the call, so OnFirstActivated runs once per form however
            // often it is activated later.
            if (fFirstActivated)
            {
                this.fFirstActivated = false;
                this.SolidGraphicsF.OnFirstActivated();
            }

        }

        protected override void OnClosed(EventArgs e)
        {
            //新しいグラフィックデータが来た。
            AlnoTo.Channel.GraphicsLine.EventGraphData -= new AlnoTo.Channel.GraphicsLine.EventGraphDataDelegate(this.GraphicsLine_EventGraphData);
            // The constructor's handler has already been removed, since a new delegate with the
            // same target and method matches it, so no clear event reaches the view while it shuts
            // down.
            this.SolidGraphicsF.OnClosed(e);
            base.OnClosed(e);
        }


        private void ResizeSolid(object sender, EventArgs e)
        {
            this.ResizeSolidF();
        }

        /// <summary>
        /// Resizes the view to the panel and passes the same size to its GL surface, e.g. a 650×431
        /// panel gives GLresize(650, 431).
        /// </summary>
        public void ResizeSolidF()
        {
            this.SolidGraphicsF.Width = this.ClientPanel.Width;
            this.SolidGraphicsF.Height = this.ClientPanel.Height;
            this.SolidGraphicsF.GLresize(this.ClientPanel.Width, this.ClientPanel.Height);
        }

        public void MouseWheelEvent(object sender, MouseEventArgs e)
        {

        }

        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            base.OnDragDropPrivate(filenames, dropevent);

            // Only a drop of exactly one file is used; the extension test is case-insensitive, so
            // Part.STL loads while two files or a .step file are ignored.
            if (filenames != null && filenames.Length == 1)
            {
                if (filenames[0].ToLower().EndsWith(".stl") == true)
                {
                    this.SolidGraphicsF.Set_Stock(filenames[0]);
                }
            }
        }

        // テレタッチでフォーカス移動された時にチェックボタンをOFFにする。
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // MeasBTN_State is static on SolidGraphics, so this reset applies to the shared
            // measure-button state.
            if (SolidGraphics.MeasBTN_State == true)
            {
                SolidGraphics.MeasBTN_State = false;
            }
        }


        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns Timer, so disposing the container also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード 

        /// <summary>
        /// デザイナに必要なメソッドです。コード エディタでこのメソッドの内容を 
        /// 変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer = new System.Windows.Forms.Timer(components);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSolidGrap));
            this.SolidGrap1 = new VelretorMenuItem();
            this.SolidGrap2 = new VelretorMenuItem();
            this.SolidGrap3 = new VelretorMenuItem();
            this.SolidGrap4 = new VelretorMenuItem();
            this.SolidGrap5 = new VelretorMenuItem();
            this.SolidGrap6 = new VelretorMenuItem();
            this.SolidGrap7 = new VelretorMenuItem();
            this.SolidGrap8 = new VelretorMenuItem();
            this.SolidGrap9 = new VelretorMenuItem();
            // 
            // SolidGraphicsF
            // 
            this.SolidGraphicsF = new SolidGraphics(true);
            this.SolidGraphicsF.Location = new System.Drawing.Point(0, 0);
            this.SolidGraphicsF.Name = "SolidGraphicsF";
            this.SolidGraphicsF.Size = new System.Drawing.Size(150, 150);
            this.SolidGraphicsF.TabIndex = 0;
            this.SolidGraphicsF.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.SolidGraphicsF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            this.captionBar.ForeColor = System.Drawing.Color.AliceBlue;
            this.captionBar.InactiveBackColor = System.Drawing.Color.DimGray;
            this.captionBar.InactiveBorderColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.captionBar.SavedWindows = true;
            // 
            // miNolimit
            // 
            resources.ApplyResources(this.miNolimit, "miNolimit");
            this.miNolimit.Type = VelretorMenuItem.tItemMode.ShortCutCheckable;
            this.miNolimit.Command += new VelretorMenuItem.tCommand(this.miNolimit_Command);
            // 
            // ClientPanel
            // 
            this.ClientPanel.BackColor = System.Drawing.Color.White;
            this.ClientPanel.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            this.ClientPanel.Controls.Add(this.SolidGraphicsF);
            this.ClientPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MouseWheelEvent);
            // 
            // SolidGrap1
            // 
            this.SolidGrap1.Index = -1;
            this.SolidGrap1.MenuImage = null;
            resources.ApplyResources(this.SolidGrap1, "SolidGrap1");
            this.SolidGrap1.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap2
            // 
            this.SolidGrap2.Index = -1;
            this.SolidGrap2.MenuImage = null;
            resources.ApplyResources(this.SolidGrap2, "SolidGrap2");
            this.SolidGrap2.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap3
            // 
            this.SolidGrap3.Index = -1;
            this.SolidGrap3.MenuImage = null;
            resources.ApplyResources(this.SolidGrap3, "SolidGrap3");
            this.SolidGrap3.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap4
            // 
            this.SolidGrap4.Index = -1;
            this.SolidGrap4.MenuImage = null;
            resources.ApplyResources(this.SolidGrap4, "SolidGrap4");
            this.SolidGrap4.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap5
            // 
            this.SolidGrap5.Index = -1;
            this.SolidGrap5.MenuImage = null;
            resources.ApplyResources(this.SolidGrap5, "SolidGrap5");
            this.SolidGrap5.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap6
            // 
            this.SolidGrap6.Index = -1;
            this.SolidGrap6.MenuImage = null;
            resources.ApplyResources(this.SolidGrap6, "SolidGrap6");
            this.SolidGrap6.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap7
            // 
            this.SolidGrap7.Index = -1;
            this.SolidGrap7.MenuImage = null;
            resources.ApplyResources(this.SolidGrap7, "SolidGrap7");
            this.SolidGrap7.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap8
            // 
            this.SolidGrap8.Index = -1;
            this.SolidGrap8.MenuImage = null;
            resources.ApplyResources(this.SolidGrap8, "SolidGrap8");
            this.SolidGrap8.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // SolidGrap9
            // 
            this.SolidGrap9.Index = -1;
            this.SolidGrap9.MenuImage = null;
            resources.ApplyResources(this.SolidGrap9, "SolidGrap9");
            this.SolidGrap9.Type = VelretorMenuItem.tItemMode.RadioButton;
            // 
            // FSolidGrap
            // 
            this.ActiveCaptionTextColor = System.Drawing.Color.AliceBlue;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSizeMain = new System.Drawing.Size(650, 431);
            this.ForeColor = System.Drawing.Color.White;
            this.InactiveBorderColor = System.Drawing.Color.FromArgb(192, 192, 192);
            this.InactiveCaptionColor = System.Drawing.Color.DimGray;
            this.Name = "FSolidGrap";
            this.SavedBounds = new System.Drawing.Rectangle(15, 86, 654, 457);
            this.SavedWindows = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FSolidGrap_Closing);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Shared by all instances; it starts true and each constructor sets it false.
        /// </summary>
        public static bool allowwindows = true;
    }
}
