using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CalraDor;
using MiriRel;
using TelmeDor;
using GalveNia;


namespace PelnoZo
{
  public partial class FGrap : TouchForm
  {
    #region " Windows Form Designer generated code"
    private void InitializeComponent()
    { 
      this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FGrap));
			this.migrapnew = new TelmeDor.VelretorMenuItem();
			this.migraphview = new TelmeDor.VelretorMenuItem();
			this.migraphviewIso = new TelmeDor.VelretorMenuItem();
			this.migraphviewCar = new TelmeDor.VelretorMenuItem();
			this.migraphviewXY = new TelmeDor.VelretorMenuItem();
			this.migraphviewZX = new TelmeDor.VelretorMenuItem();
			this.migraphviewZY = new TelmeDor.VelretorMenuItem();
			this.migraphXYset = new TelmeDor.VelretorMenuItem();
			this.miviewXY1 = new TelmeDor.VelretorMenuItem();
			this.miviewYX3 = new TelmeDor.VelretorMenuItem();
			this.miviewXY3 = new TelmeDor.VelretorMenuItem();
			this.miviewYX2 = new TelmeDor.VelretorMenuItem();
			this.miviewXYnone = new TelmeDor.VelretorMenuItem();
			this.miviewYX1 = new TelmeDor.VelretorMenuItem();
			this.miviewXY2 = new TelmeDor.VelretorMenuItem();
			this.miviewYX4 = new TelmeDor.VelretorMenuItem();
			this.miviewXY4 = new TelmeDor.VelretorMenuItem();
			this.migraphXZset = new TelmeDor.VelretorMenuItem();
			this.miviewxz1 = new TelmeDor.VelretorMenuItem();
			this.miviewxz3 = new TelmeDor.VelretorMenuItem();
			this.miviewzx3 = new TelmeDor.VelretorMenuItem();
			this.miviewzx2 = new TelmeDor.VelretorMenuItem();
			this.miviewxznone = new TelmeDor.VelretorMenuItem();
			this.miviewzx1 = new TelmeDor.VelretorMenuItem();
			this.miviewxz2 = new TelmeDor.VelretorMenuItem();
			this.miviewxz4 = new TelmeDor.VelretorMenuItem();
			this.miviewzx4 = new TelmeDor.VelretorMenuItem();
			this.migraphYZset = new TelmeDor.VelretorMenuItem();
			this.miviewYZ1 = new TelmeDor.VelretorMenuItem();
			this.miviewZY3 = new TelmeDor.VelretorMenuItem();
			this.miviewYZ3 = new TelmeDor.VelretorMenuItem();
			this.miviewZY2 = new TelmeDor.VelretorMenuItem();
			this.miviewYZnone = new TelmeDor.VelretorMenuItem();
			this.miviewZY1 = new TelmeDor.VelretorMenuItem();
			this.miviewYZ2 = new TelmeDor.VelretorMenuItem();
			this.miviewZY4 = new TelmeDor.VelretorMenuItem();
			this.miviewYZ4 = new TelmeDor.VelretorMenuItem();
			this.migraphviewSet = new TelmeDor.VelretorMenuItem();
			this.migraphviewFKR = new TelmeDor.VelretorMenuItem();
			this.migraphzoom = new TelmeDor.VelretorMenuItem();
			this.migraphzoomfit = new TelmeDor.VelretorMenuItem();
			this.migraphzoomIn = new TelmeDor.VelretorMenuItem();
			this.migraphzoomOut = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwin = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinLeft = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinRight = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinDown = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinUp = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinIn = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinOut = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwinSet = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwin8 = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwin9 = new TelmeDor.VelretorMenuItem();
			this.migraphzoomwin0 = new TelmeDor.VelretorMenuItem();
			this.migraphsplit = new TelmeDor.VelretorMenuItem();
			this.migraphzoom5 = new TelmeDor.VelretorMenuItem();
			this.migraphzoomWithG0 = new TelmeDor.VelretorMenuItem();
			this.migraphzoom7 = new TelmeDor.VelretorMenuItem();
			this.migraphzoom8 = new TelmeDor.VelretorMenuItem();
			this.migraphzoom9 = new TelmeDor.VelretorMenuItem();
			this.migraphzoom0 = new TelmeDor.VelretorMenuItem();
			this.migraphmove = new TelmeDor.VelretorMenuItem();
			this.migraphmoveLeft = new TelmeDor.VelretorMenuItem();
			this.migraphmoveRight = new TelmeDor.VelretorMenuItem();
			this.migraphmoveDown = new TelmeDor.VelretorMenuItem();
			this.migraphmoveUp = new TelmeDor.VelretorMenuItem();
			this.migraphmove0 = new TelmeDor.VelretorMenuItem();
			this.migraphmove5 = new TelmeDor.VelretorMenuItem();
			this.migraphmove6 = new TelmeDor.VelretorMenuItem();
			this.migraphmove7 = new TelmeDor.VelretorMenuItem();
			this.migraphmove8 = new TelmeDor.VelretorMenuItem();
			this.migraphmove9 = new TelmeDor.VelretorMenuItem();
			this.migraphrot = new TelmeDor.VelretorMenuItem();
			this.migraphrotLeft = new TelmeDor.VelretorMenuItem();
			this.migraphrotRight = new TelmeDor.VelretorMenuItem();
			this.migraphrotDown = new TelmeDor.VelretorMenuItem();
			this.migraphrotUp = new TelmeDor.VelretorMenuItem();
			this.migraphrot5 = new TelmeDor.VelretorMenuItem();
			this.migraphrot6 = new TelmeDor.VelretorMenuItem();
			this.migraphrot7 = new TelmeDor.VelretorMenuItem();
			this.migraphrot8 = new TelmeDor.VelretorMenuItem();
			this.migraphrot9 = new TelmeDor.VelretorMenuItem();
			this.migraphrot0 = new TelmeDor.VelretorMenuItem();
			this.migraphgraph = new TelmeDor.VelretorMenuItem();
			this.migraphgraphClear = new TelmeDor.VelretorMenuItem();
			this.migraphAutoClear = new TelmeDor.VelretorMenuItem();
			this.migraphG40 = new TelmeDor.VelretorMenuItem();
			this.migraphG53 = new TelmeDor.VelretorMenuItem();
			this.migraphParallel = new TelmeDor.VelretorMenuItem();
			this.migraphParallelEnabled = new TelmeDor.VelretorMenuItem();
			this.miParallelX = new TelmeDor.VelretorMenuItem();
			this.miParallelY = new TelmeDor.VelretorMenuItem();
			this.miParallelZ = new TelmeDor.VelretorMenuItem();
			this.migraphG0 = new TelmeDor.VelretorMenuItem();
			this.migraphgraphRedraw = new TelmeDor.VelretorMenuItem();
			this.migraphgraphSketch = new TelmeDor.VelretorMenuItem();
			this.migraphgraphline = new TelmeDor.VelretorMenuItem();
			this.migraphgraphsave = new TelmeDor.VelretorMenuItem();
			this.migraphsaveCl = new TelmeDor.VelretorMenuItem();
			this.migraphStockSave = new TelmeDor.VelretorMenuItem();
			this.migraphStockDel = new TelmeDor.VelretorMenuItem();
			this.migraphExport = new TelmeDor.VelretorMenuItem();
			this.migraphImport = new TelmeDor.VelretorMenuItem();
			this.migraphStockOpen = new TelmeDor.VelretorMenuItem();
			this.migraphStockShow = new TelmeDor.VelretorMenuItem();
			this.migraphStockFit = new TelmeDor.VelretorMenuItem();
			this.migraphStockSet = new TelmeDor.VelretorMenuItem();
			this.migraphStockChange = new TelmeDor.VelretorMenuItem();
			this.migraphUndo = new TelmeDor.VelretorMenuItem();
			this.migraphRedo = new TelmeDor.VelretorMenuItem();
			this.migraphchs = new TelmeDor.VelretorMenuItem();
			this.misubgraphsave = new TelmeDor.VelretorMenuItem();
			this.migraphVisTool = new TelmeDor.VelretorMenuItem();
			this.misubScopePos = new TelmeDor.VelretorMenuItem();
			this.misubScopeCom = new TelmeDor.VelretorMenuItem();
			this.misubVisToolLength = new TelmeDor.VelretorMenuItem();
			this.misubScopeDual = new TelmeDor.VelretorMenuItem();
			this.misubgraph7 = new TelmeDor.VelretorMenuItem();
			this.misubTestDifColor = new TelmeDor.VelretorMenuItem();
			this.misubIntErr = new TelmeDor.VelretorMenuItem();
			this.misubUnwrap = new TelmeDor.VelretorMenuItem();
			this.misubgraph9 = new TelmeDor.VelretorMenuItem();
			this.misubgraph0 = new TelmeDor.VelretorMenuItem();
			this.saveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
			this.graphControl = new PelnoZo.GraphControl();
			this.migraphtrans = new TelmeDor.VelretorMenuItem();
			this.migraphLimitShow = new TelmeDor.VelretorMenuItem();
			this.migraphLimitNo = new TelmeDor.VelretorMenuItem();
			this.migraphColor = new TelmeDor.VelretorMenuItem();
			this.migraphAutoPlane = new TelmeDor.VelretorMenuItem();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ControlBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			//
      this.ClientPanel.Controls.Add(this.graphControl);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			//
			// mainMenuVELRETOR
			//
			this.mainMenuVELRETOR.MenuItems.Add(this.migrapnew);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphAutoClear);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphG40);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphG53);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphsplit);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphgraph);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphview);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphtrans);
			this.mainMenuVELRETOR.MenuItems.Add(this.migraphchs);
			this.mainMenuOperation.MenuItems.Add(this.misubgraphsave);
			this.mainMenuOperation.MenuItems.Add(this.migraphVisTool);
			this.mainMenuOperation.MenuItems.Add(this.misubVisToolLength);
			this.mainMenuOperation.MenuItems.Add(this.misubScopeCom);
			this.mainMenuOperation.MenuItems.Add(this.misubScopePos);
			this.mainMenuOperation.MenuItems.Add(this.misubScopeDual);
			this.mainMenuOperation.MenuItems.Add(this.misubTestDifColor);
			this.mainMenuOperation.MenuItems.Add(this.misubIntErr);
			this.mainMenuOperation.MenuItems.Add(this.misubUnwrap);
			this.mainMenuOperation.MenuItems.Add(this.misubgraph0);
			//
			// migrapnew
			//
			resources.ApplyResources(this.migrapnew, "migrapnew");
			this.migrapnew.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migrapnew.Command += new VelretorMenuItem.tCommand(this.miviewgrapnew_Command);
			//
			// migraphview
			//
			this.migraphview.MenuItems.Add(this.migraphviewIso);
			this.migraphview.MenuItems.Add(this.migraphviewCar);
			this.migraphview.MenuItems.Add(this.migraphviewXY);
			this.migraphview.MenuItems.Add(this.migraphviewZX);
			this.migraphview.MenuItems.Add(this.migraphviewZY);
			this.migraphview.MenuItems.Add(this.migraphXYset);
			this.migraphview.MenuItems.Add(this.migraphXZset);
			this.migraphview.MenuItems.Add(this.migraphYZset);
			this.migraphview.MenuItems.Add(this.migraphviewSet);
			this.migraphview.MenuItems.Add(this.migraphviewFKR);
			resources.ApplyResources(this.migraphview, "migraphview");
			this.migraphview.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// migraphviewIso
			//
			resources.ApplyResources(this.migraphviewIso, "migraphviewIso");
			this.migraphviewIso.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphviewIso.Command += new VelretorMenuItem.tCommand(this.miIsometric_Command);
			//
			// migraphviewCar
			//
			resources.ApplyResources(this.migraphviewCar, "migraphviewCar");
			this.migraphviewCar.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphviewCar.Command += new VelretorMenuItem.tCommand(this.migraphviewCar_Command);
			//
			// migraphviewXY
			//
			resources.ApplyResources(this.migraphviewXY, "migraphviewXY");
			this.migraphviewXY.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphviewXY.Command += new VelretorMenuItem.tCommand(this.miXY_Command);
			//
			// migraphviewZX
			//
			resources.ApplyResources(this.migraphviewZX, "migraphviewZX");
			this.migraphviewZX.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphviewZX.Command += new VelretorMenuItem.tCommand(this.miXZ_Command);
			//
			// migraphviewZY
			//
			resources.ApplyResources(this.migraphviewZY, "migraphviewZY");
			this.migraphviewZY.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphviewZY.Command += new VelretorMenuItem.tCommand(this.miZY_Command);
			//
			// migraphXYset
			//
			this.migraphXYset.MenuItems.Add(this.miviewXY1);
			this.migraphXYset.MenuItems.Add(this.miviewYX3);
			this.migraphXYset.MenuItems.Add(this.miviewXY3);
			this.migraphXYset.MenuItems.Add(this.miviewYX2);
			this.migraphXYset.MenuItems.Add(this.miviewXYnone);
			this.migraphXYset.MenuItems.Add(this.miviewYX1);
			this.migraphXYset.MenuItems.Add(this.miviewXY2);
			this.migraphXYset.MenuItems.Add(this.miviewYX4);
			this.migraphXYset.MenuItems.Add(this.miviewXY4);
			resources.ApplyResources(this.migraphXYset, "migraphXYset");
			this.migraphXYset.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphXYset.Command += new VelretorMenuItem.tCommand(this.migraphXYset_Command);
			//
			// miviewXY1
			//
      this.miviewXY1.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewXY1.MenuImage")));
			resources.ApplyResources(this.miviewXY1, "miviewXY1");
			this.miviewXY1.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewXY1.Command += new VelretorMenuItem.tCommand(this.miviewXY1_Command);
			//
			// miviewYX3
			//
      this.miviewYX3.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYX3.MenuImage")));
			resources.ApplyResources(this.miviewYX3, "miviewYX3");
			this.miviewYX3.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYX3.Command += new VelretorMenuItem.tCommand(this.miviewYX3_Command);
			//
			// miviewXY3
			//
      this.miviewXY3.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewXY3.MenuImage")));
			resources.ApplyResources(this.miviewXY3, "miviewXY3");
			this.miviewXY3.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewXY3.Command += new VelretorMenuItem.tCommand(this.miviewXY3_Command);
			//
			// miviewYX2
			//
      this.miviewYX2.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYX2.MenuImage")));
			resources.ApplyResources(this.miviewYX2, "miviewYX2");
			this.miviewYX2.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYX2.Command += new VelretorMenuItem.tCommand(this.miviewYX2_Command);
			//
			// miviewXYnone
			//
			resources.ApplyResources(this.miviewXYnone, "miviewXYnone");
			this.miviewXYnone.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// miviewYX1
			//
      this.miviewYX1.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYX1.MenuImage")));
			resources.ApplyResources(this.miviewYX1, "miviewYX1");
			this.miviewYX1.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYX1.Command += new VelretorMenuItem.tCommand(this.miviewYX1_Command);
			//
			// miviewXY2
			//
      this.miviewXY2.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewXY2.MenuImage")));
			resources.ApplyResources(this.miviewXY2, "miviewXY2");
			this.miviewXY2.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewXY2.Command += new VelretorMenuItem.tCommand(this.miviewXY2_Command);
			//
			// miviewYX4
			//
      this.miviewYX4.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYX4.MenuImage")));
			resources.ApplyResources(this.miviewYX4, "miviewYX4");
			this.miviewYX4.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYX4.Command += new VelretorMenuItem.tCommand(this.miviewYX4_Command);
			//
			// miviewXY4
			//
      this.miviewXY4.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewXY4.MenuImage")));
			resources.ApplyResources(this.miviewXY4, "miviewXY4");
			this.miviewXY4.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewXY4.Command += new VelretorMenuItem.tCommand(this.miviewXY4_Command);
			//
			// migraphXZset
			//
			this.migraphXZset.MenuItems.Add(this.miviewxz1);
			this.migraphXZset.MenuItems.Add(this.miviewxz3);
			this.migraphXZset.MenuItems.Add(this.miviewzx3);
			this.migraphXZset.MenuItems.Add(this.miviewzx2);
			this.migraphXZset.MenuItems.Add(this.miviewxznone);
			this.migraphXZset.MenuItems.Add(this.miviewzx1);
			this.migraphXZset.MenuItems.Add(this.miviewxz2);
			this.migraphXZset.MenuItems.Add(this.miviewxz4);
			this.migraphXZset.MenuItems.Add(this.miviewzx4);
			resources.ApplyResources(this.migraphXZset, "migraphXZset");
			this.migraphXZset.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphXZset.Command += new VelretorMenuItem.tCommand(this.migraphXZset_Command);
			//
			// miviewxz1
			//
      this.miviewxz1.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewxz1.MenuImage")));
			resources.ApplyResources(this.miviewxz1, "miviewxz1");
			this.miviewxz1.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewxz1.Command += new VelretorMenuItem.tCommand(this.miviewxz1_Command);
			//
			// miviewxz3
			//
      this.miviewxz3.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewxz3.MenuImage")));
			resources.ApplyResources(this.miviewxz3, "miviewxz3");
			this.miviewxz3.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewxz3.Command += new VelretorMenuItem.tCommand(this.miviewxz3_Command);
			//
			// miviewzx3
			//
      this.miviewzx3.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewzx3.MenuImage")));
			resources.ApplyResources(this.miviewzx3, "miviewzx3");
			this.miviewzx3.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewzx3.Command += new VelretorMenuItem.tCommand(this.miviewzx3_Command);
			//
			// miviewzx2
			//
      this.miviewzx2.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewzx2.MenuImage")));
			resources.ApplyResources(this.miviewzx2, "miviewzx2");
			this.miviewzx2.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewzx2.Command += new VelretorMenuItem.tCommand(this.miviewzx2_Command);
			//
			// miviewxznone
			//
			resources.ApplyResources(this.miviewxznone, "miviewxznone");
			this.miviewxznone.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// miviewzx1
			//
      this.miviewzx1.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewzx1.MenuImage")));
			resources.ApplyResources(this.miviewzx1, "miviewzx1");
			this.miviewzx1.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewzx1.Command += new VelretorMenuItem.tCommand(this.miviewzx1_Command);
			//
			// miviewxz2
			//
      this.miviewxz2.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewxz2.MenuImage")));
			resources.ApplyResources(this.miviewxz2, "miviewxz2");
			this.miviewxz2.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewxz2.Command += new VelretorMenuItem.tCommand(this.miviewxz2_Command);
			//
			// miviewxz4
			//
      this.miviewxz4.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewxz4.MenuImage")));
			resources.ApplyResources(this.miviewxz4, "miviewxz4");
			this.miviewxz4.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewxz4.Command += new VelretorMenuItem.tCommand(this.miviewxz4_Command);
			//
			// miviewzx4
			//
      this.miviewzx4.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewzx4.MenuImage")));
			resources.ApplyResources(this.miviewzx4, "miviewzx4");
			this.miviewzx4.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewzx4.Command += new VelretorMenuItem.tCommand(this.miviewzx4_Command);
			//
			// migraphYZset
			//
			this.migraphYZset.MenuItems.Add(this.miviewYZ1);
			this.migraphYZset.MenuItems.Add(this.miviewZY3);
			this.migraphYZset.MenuItems.Add(this.miviewYZ3);
			this.migraphYZset.MenuItems.Add(this.miviewZY2);
			this.migraphYZset.MenuItems.Add(this.miviewYZnone);
			this.migraphYZset.MenuItems.Add(this.miviewZY1);
			this.migraphYZset.MenuItems.Add(this.miviewYZ2);
			this.migraphYZset.MenuItems.Add(this.miviewZY4);
			this.migraphYZset.MenuItems.Add(this.miviewYZ4);
			resources.ApplyResources(this.migraphYZset, "migraphYZset");
			this.migraphYZset.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphYZset.Command += new VelretorMenuItem.tCommand(this.migraphYZset_Command);
			//
			// miviewYZ1
			//
      this.miviewYZ1.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYZ1.MenuImage")));
			resources.ApplyResources(this.miviewYZ1, "miviewYZ1");
			this.miviewYZ1.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYZ1.Command += new VelretorMenuItem.tCommand(this.miviewYZ1_Command);
			//
			// miviewZY3
			//
      this.miviewZY3.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewZY3.MenuImage")));
			resources.ApplyResources(this.miviewZY3, "miviewZY3");
			this.miviewZY3.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewZY3.Command += new VelretorMenuItem.tCommand(this.miviewZY3_Command);
			//
			// miviewYZ3
			//
      this.miviewYZ3.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYZ3.MenuImage")));
			resources.ApplyResources(this.miviewYZ3, "miviewYZ3");
			this.miviewYZ3.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYZ3.Command += new VelretorMenuItem.tCommand(this.miviewYZ3_Command);
			//
			// miviewZY2
			//
      this.miviewZY2.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewZY2.MenuImage")));
			resources.ApplyResources(this.miviewZY2, "miviewZY2");
			this.miviewZY2.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewZY2.Command += new VelretorMenuItem.tCommand(this.miviewZY2_Command);
			//
			// miviewYZnone
			//
			resources.ApplyResources(this.miviewYZnone, "miviewYZnone");
			this.miviewYZnone.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// miviewZY1
			//
      this.miviewZY1.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewZY1.MenuImage")));
			resources.ApplyResources(this.miviewZY1, "miviewZY1");
			this.miviewZY1.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewZY1.Command += new VelretorMenuItem.tCommand(this.miviewZY1_Command);
			//
			// miviewYZ2
			//
      this.miviewYZ2.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYZ2.MenuImage")));
			resources.ApplyResources(this.miviewYZ2, "miviewYZ2");
			this.miviewYZ2.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYZ2.Command += new VelretorMenuItem.tCommand(this.miviewYZ2_Command);
			//
			// miviewZY4
			//
      this.miviewZY4.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewZY4.MenuImage")));
			resources.ApplyResources(this.miviewZY4, "miviewZY4");
			this.miviewZY4.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewZY4.Command += new VelretorMenuItem.tCommand(this.miviewZY4_Command);
			//
			// miviewYZ4
			//
      this.miviewYZ4.MenuImage = ((System.Drawing.Image)(resources.GetObject("miviewYZ4.MenuImage")));
			resources.ApplyResources(this.miviewYZ4, "miviewYZ4");
			this.miviewYZ4.Type = VelretorMenuItem.tItemMode.Command;
			this.miviewYZ4.Command += new VelretorMenuItem.tCommand(this.miviewYZ4_Command);
			//
			// migraphviewSet
			//
			resources.ApplyResources(this.migraphviewSet, "migraphviewSet");
			this.migraphviewSet.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphviewSet.Command += new VelretorMenuItem.tCommand(this.migraphviewSet_Command);
			//
			// migraphviewFKR
			//
			resources.ApplyResources(this.migraphviewFKR, "migraphviewFKR");
			this.migraphviewFKR.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphviewFKR.Command += new VelretorMenuItem.tCommand(this.migraphviewFKR_Command);
			//
			// migraphtrans
			//
			this.migraphtrans.MenuItems.Add(this.migraphzoom);
			this.migraphtrans.MenuItems.Add(this.migraphmove);
			this.migraphtrans.MenuItems.Add(this.migraphrot);
			this.migraphtrans.MenuItems.Add(new VelretorMenuItem());
			this.migraphtrans.MenuItems.Add(new VelretorMenuItem());
			this.migraphtrans.MenuItems.Add(this.migraphUndo);
			this.migraphtrans.MenuItems.Add(this.migraphRedo);
			resources.ApplyResources(this.migraphtrans, "migraphtrans");
			this.migraphtrans.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// migraphzoom
			//
			this.migraphzoom.MenuItems.Add(this.migraphzoomfit);
			this.migraphzoom.MenuItems.Add(this.migraphzoomIn);
			this.migraphzoom.MenuItems.Add(this.migraphzoomOut);
			this.migraphzoom.MenuItems.Add(this.migraphzoomwin);
			this.migraphzoom.MenuItems.Add(this.migraphzoom5);
			this.migraphzoom.MenuItems.Add(this.migraphzoomWithG0);
			this.migraphzoom.MenuItems.Add(this.migraphzoom7);
			this.migraphzoom.MenuItems.Add(this.migraphzoom8);
			this.migraphzoom.MenuItems.Add(this.migraphzoom9);
			this.migraphzoom.MenuItems.Add(this.migraphzoom0);
			resources.ApplyResources(this.migraphzoom, "migraphzoom");
			this.migraphzoom.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphzoom.Command += new VelretorMenuItem.tCommand(this.migraphzoom_Command);
			this.migraphzoom.EscapePressed += new VelretorMenuItem.tCommand(this.migraphzoom_EscapePressed);
			//
			// migraphzoomfit
			//
			resources.ApplyResources(this.migraphzoomfit, "migraphzoomfit");
			this.migraphzoomfit.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomfit.Command += new VelretorMenuItem.tCommand(this.mi_fit_Command);
			//
			// migraphzoomIn
			//
			resources.ApplyResources(this.migraphzoomIn, "migraphzoomIn");
			this.migraphzoomIn.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomIn.Command += new VelretorMenuItem.tCommand(this.mi_ZoomIn_Command);
			//
			// migraphzoomOut
			//
			resources.ApplyResources(this.migraphzoomOut, "migraphzoomOut");
			this.migraphzoomOut.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomOut.Command += new VelretorMenuItem.tCommand(this.miZoomOut_Command);
			//
			// migraphzoomwin
			//
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinLeft);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinRight);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinDown);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinUp);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwin8);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinIn);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinOut);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwinSet);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwin9);
			this.migraphzoomwin.MenuItems.Add(this.migraphzoomwin0);
			resources.ApplyResources(this.migraphzoomwin, "migraphzoomwin");
			this.migraphzoomwin.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphzoomwin.Command += new VelretorMenuItem.tCommand(this.migraphzoomwin_Command);
			this.migraphzoomwin.EscapePressed += new VelretorMenuItem.tCommand(this.migraphzoomwin_EscapePressed);
			//
			// migraphzoomwinLeft
			//
			resources.ApplyResources(this.migraphzoomwinLeft, "migraphzoomwinLeft");
			this.migraphzoomwinLeft.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinLeft.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinLeft_Command);
			//
			// migraphzoomwinRight
			//
			resources.ApplyResources(this.migraphzoomwinRight, "migraphzoomwinRight");
			this.migraphzoomwinRight.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinRight.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinRight_Command);
			//
			// migraphzoomwinDown
			//
			resources.ApplyResources(this.migraphzoomwinDown, "migraphzoomwinDown");
			this.migraphzoomwinDown.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinDown.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinDown_Command);
			//
			// migraphzoomwinUp
			//
			resources.ApplyResources(this.migraphzoomwinUp, "migraphzoomwinUp");
			this.migraphzoomwinUp.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinUp.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinUp_Command);
			//
			// migraphzoomwinIn
			//
			resources.ApplyResources(this.migraphzoomwinIn, "migraphzoomwinIn");
			this.migraphzoomwinIn.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinIn.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinIn_Command);
			//
			// migraphzoomwinOut
			//
			resources.ApplyResources(this.migraphzoomwinOut, "migraphzoomwinOut");
			this.migraphzoomwinOut.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinOut.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinOut_Command);
			//
			// migraphzoomwinSet
			//
			resources.ApplyResources(this.migraphzoomwinSet, "migraphzoomwinSet");
			this.migraphzoomwinSet.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphzoomwinSet.Command += new VelretorMenuItem.tCommand(this.migraphzoomwinSet_Command);
			//
			// migraphzoomwin8
			//
			resources.ApplyResources(this.migraphzoomwin8, "migraphzoomwin8");
			this.migraphzoomwin8.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphzoomwin9
			//
			resources.ApplyResources(this.migraphzoomwin9, "migraphzoomwin9");
			this.migraphzoomwin9.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphzoomwin0
			//
			resources.ApplyResources(this.migraphzoomwin0, "migraphzoomwin0");
			this.migraphzoomwin0.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphsplit
			//
			resources.ApplyResources(this.migraphsplit, "migraphsplit");
			this.migraphsplit.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphsplit.Command += new VelretorMenuItem.tCommand(this.migraphsplit_Command);
			//
			// migraphzoom5
			//
			resources.ApplyResources(this.migraphzoom5, "migraphzoom5");
			this.migraphzoom5.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphzoomWithG0
			//
			resources.ApplyResources(this.migraphzoomWithG0, "migraphzoomWithG0");
			this.migraphzoomWithG0.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphzoomWithG0.Command += new VelretorMenuItem.tCommand(this.migraphzoomWithG0_Command);
			//
			// migraphzoom7
			//
			resources.ApplyResources(this.migraphzoom7, "migraphzoom7");
			this.migraphzoom7.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphzoom8
			//
			resources.ApplyResources(this.migraphzoom8, "migraphzoom8");
			this.migraphzoom8.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphzoom9
			//
			resources.ApplyResources(this.migraphzoom9, "migraphzoom9");
			this.migraphzoom9.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphzoom0
			//
			resources.ApplyResources(this.migraphzoom0, "migraphzoom0");
			this.migraphzoom0.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphmove
			//
			this.migraphmove.MenuItems.Add(this.migraphmoveLeft);
			this.migraphmove.MenuItems.Add(this.migraphmoveRight);
			this.migraphmove.MenuItems.Add(this.migraphmoveDown);
			this.migraphmove.MenuItems.Add(this.migraphmoveUp);
			this.migraphmove.MenuItems.Add(this.migraphmove0);
			this.migraphmove.MenuItems.Add(this.migraphmove5);
			this.migraphmove.MenuItems.Add(this.migraphmove6);
			this.migraphmove.MenuItems.Add(this.migraphmove7);
			this.migraphmove.MenuItems.Add(this.migraphmove8);
			this.migraphmove.MenuItems.Add(this.migraphmove9);
			resources.ApplyResources(this.migraphmove, "migraphmove");
			this.migraphmove.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// migraphmoveLeft
			//
			resources.ApplyResources(this.migraphmoveLeft, "migraphmoveLeft");
			this.migraphmoveLeft.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphmoveLeft.Command += new VelretorMenuItem.tCommand(this.miLeft_Command);
			//
			// migraphmoveRight
			//
			resources.ApplyResources(this.migraphmoveRight, "migraphmoveRight");
			this.migraphmoveRight.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphmoveRight.Command += new VelretorMenuItem.tCommand(this.miRight_Command);
			//
			// migraphmoveDown
			//
			resources.ApplyResources(this.migraphmoveDown, "migraphmoveDown");
			this.migraphmoveDown.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphmoveDown.Command += new VelretorMenuItem.tCommand(this.miDown_Command);
			//
			// migraphmoveUp
			//
			resources.ApplyResources(this.migraphmoveUp, "migraphmoveUp");
			this.migraphmoveUp.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphmoveUp.Command += new VelretorMenuItem.tCommand(this.miUp_Command);
			//
			// migraphmove0
			//
			resources.ApplyResources(this.migraphmove0, "migraphmove0");
			this.migraphmove0.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphmove5
			//
			resources.ApplyResources(this.migraphmove5, "migraphmove5");
			this.migraphmove5.Type = VelretorMenuItem.tItemMode.CheckBox;
			this.migraphmove5.Command += new VelretorMenuItem.tCommand(this.migraphmove5_Command);
			//
			// migraphmove6
			//
			resources.ApplyResources(this.migraphmove6, "migraphmove6");
			this.migraphmove6.Type = VelretorMenuItem.tItemMode.CheckBox;
			this.migraphmove6.Command += new VelretorMenuItem.tCommand(this.migraphmove6_Command);
			//
			// migraphmove7
			//
			this.migraphmove7.Checked = true;
			resources.ApplyResources(this.migraphmove7, "migraphmove7");
			this.migraphmove7.Type = VelretorMenuItem.tItemMode.CheckBox;
			this.migraphmove7.Command += new VelretorMenuItem.tCommand(this.migraphmove7_Command);
			//
			// migraphmove8
			//
			resources.ApplyResources(this.migraphmove8, "migraphmove8");
			this.migraphmove8.Type = VelretorMenuItem.tItemMode.CheckBox;
			this.migraphmove8.Command += new VelretorMenuItem.tCommand(this.migraphmove8_Command);
			//
			// migraphmove9
			//
			resources.ApplyResources(this.migraphmove9, "migraphmove9");
			this.migraphmove9.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphrot
			//
			this.migraphrot.MenuItems.Add(this.migraphrotLeft);
			this.migraphrot.MenuItems.Add(this.migraphrotRight);
			this.migraphrot.MenuItems.Add(this.migraphrotDown);
			this.migraphrot.MenuItems.Add(this.migraphrotUp);
			this.migraphrot.MenuItems.Add(this.migraphrot5);
			this.migraphrot.MenuItems.Add(this.migraphrot6);
			this.migraphrot.MenuItems.Add(this.migraphrot7);
			this.migraphrot.MenuItems.Add(this.migraphrot8);
			this.migraphrot.MenuItems.Add(this.migraphrot9);
			this.migraphrot.MenuItems.Add(this.migraphrot0);
			resources.ApplyResources(this.migraphrot, "migraphrot");
			this.migraphrot.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// migraphrotLeft
			//
			resources.ApplyResources(this.migraphrotLeft, "migraphrotLeft");
			this.migraphrotLeft.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphrotLeft.Command += new VelretorMenuItem.tCommand(this.migraphrotLeft_Command);
			//
			// migraphrotRight
			//
			resources.ApplyResources(this.migraphrotRight, "migraphrotRight");
			this.migraphrotRight.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphrotRight.Command += new VelretorMenuItem.tCommand(this.migraphrotRight_Command);
			//
			// migraphrotDown
			//
			resources.ApplyResources(this.migraphrotDown, "migraphrotDown");
			this.migraphrotDown.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphrotDown.Command += new VelretorMenuItem.tCommand(this.migraphrotDown_Command);
			//
			// migraphrotUp
			//
			resources.ApplyResources(this.migraphrotUp, "migraphrotUp");
			this.migraphrotUp.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphrotUp.Command += new VelretorMenuItem.tCommand(this.migraphrotUp_Command);
			//
			// migraphrot5
			//
			resources.ApplyResources(this.migraphrot5, "migraphrot5");
			this.migraphrot5.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphrot6
			//
			resources.ApplyResources(this.migraphrot6, "migraphrot6");
			this.migraphrot6.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphrot7
			//
			resources.ApplyResources(this.migraphrot7, "migraphrot7");
			this.migraphrot7.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphrot8
			//
			resources.ApplyResources(this.migraphrot8, "migraphrot8");
			this.migraphrot8.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphrot9
			//
			resources.ApplyResources(this.migraphrot9, "migraphrot9");
			this.migraphrot9.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphrot0
			//
			resources.ApplyResources(this.migraphrot0, "migraphrot0");
			this.migraphrot0.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// migraphgraph
			//
			this.migraphgraph.MenuItems.Add(this.migraphgraphClear);
			this.migraphgraph.MenuItems.Add(this.migraphLimitShow);
			this.migraphgraph.MenuItems.Add(this.migraphLimitNo);
			this.migraphgraph.MenuItems.Add(this.migraphColor);
			this.migraphgraph.MenuItems.Add(this.migraphParallel);
			this.migraphgraph.MenuItems.Add(this.migraphG0);
			this.migraphgraph.MenuItems.Add(this.migraphgraphRedraw);
			this.migraphgraph.MenuItems.Add(this.migraphgraphline);
			this.migraphgraph.MenuItems.Add(this.migraphExport);
			this.migraphgraph.MenuItems.Add(this.migraphAutoPlane);
			resources.ApplyResources(this.migraphgraph, "migraphgraph");
			this.migraphgraph.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// migraphAutoPlane
			//
			this.migraphAutoPlane.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphAutoPlane.Command += new VelretorMenuItem.tCommand(this.migraphAutoPlane_Command);
			//
			// migraphLimitShow
			//
			resources.ApplyResources(this.migraphLimitShow, "migraphLimitShow");
			this.migraphLimitShow.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphLimitShow.Command += new VelretorMenuItem.tCommand(this.migraphLimitShow_Command);
			this.migraphLimitShow.EventDown += new VelretorMenuItem.EventDownDelegate(this.migraphLimitShow_EventDown);
			this.migraphLimitShow.EventUp += new VelretorMenuItem.EventUpDelegate(this.migraphLimitShow_EventUp);
			//
			// migraphColor
			//
			resources.ApplyResources(this.migraphColor, "migraphColor");
			this.migraphColor.Type = VelretorMenuItem.tItemMode.Command;
			this.migraphColor.Command += new VelretorMenuItem.tCommand(this.migraphColor_Command);
			//
			// migraphLimitNo
			//
			resources.ApplyResources(this.migraphLimitNo, "migraphLimitNo");
			this.migraphLimitNo.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphLimitNo.Command += new VelretorMenuItem.tCommand(this.migraphLimitNo_Command);
			//
			// migraphgraphClear
			//
			resources.ApplyResources(this.migraphgraphClear, "migraphgraphClear");
			this.migraphgraphClear.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphgraphClear.Command += new VelretorMenuItem.tCommand(this.miClear_Command);
			//
			// migraphAutoClear
			//
			resources.ApplyResources(this.migraphAutoClear, "migraphAutoClear");
			this.migraphAutoClear.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphAutoClear.Command += new VelretorMenuItem.tCommand(this.migraphAutoClear_Command);
			//
			// migraphG40
			//
			resources.ApplyResources(this.migraphG40, "migraphG40");
			this.migraphG40.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphG40.Command += new VelretorMenuItem.tCommand(this.migraphG40_Command);
			//
			// migraphG53
			//
			resources.ApplyResources(this.migraphG53, "migraphG53");
			this.migraphG53.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphG53.Command += new VelretorMenuItem.tCommand(this.migraphG53_Command);
			//
			// migraphParallel
			//
			this.migraphParallel.MenuItems.Add(this.migraphParallelEnabled);
			this.migraphParallel.MenuItems.Add(this.miParallelX);
			this.migraphParallel.MenuItems.Add(this.miParallelY);
			this.migraphParallel.MenuItems.Add(this.miParallelZ);
			resources.ApplyResources(this.migraphParallel, "migraphParallel");
			this.migraphParallel.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphParallel.Command += new VelretorMenuItem.tCommand(this.migraphParallel_Command);
			//
			// migraphParallelEnabled
			//
			resources.ApplyResources(this.migraphParallelEnabled, "migraphParallelEnabled");
			this.migraphParallelEnabled.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphParallelEnabled.Command += new VelretorMenuItem.tCommand(this.migraphParallelEnabled_Command);
			//
			// miParallelX
			//
			resources.ApplyResources(this.miParallelX, "miParallelX");
			this.miParallelX.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// miParallelY
			//
			resources.ApplyResources(this.miParallelY, "miParallelY");
			this.miParallelY.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// miParallelZ
			//
			resources.ApplyResources(this.miParallelZ, "miParallelZ");
			this.miParallelZ.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// migraphG0
			//
			resources.ApplyResources(this.migraphG0, "migraphG0");
			this.migraphG0.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphG0.Command += new VelretorMenuItem.tCommand(this.migraphG0_Command);
			//
			// migraphgraphRedraw
			//
			resources.ApplyResources(this.migraphgraphRedraw, "migraphgraphRedraw");
			this.migraphgraphRedraw.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphgraphRedraw.Command += new VelretorMenuItem.tCommand(this.migraphgraphRedraw_Command);
			//
			// migraphgraphSketch
			//
			resources.ApplyResources(this.migraphgraphSketch, "migraphgraphSketch");
			this.migraphgraphSketch.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphgraphSketch.Command += new VelretorMenuItem.tCommand(this.migraphgraphSketch_Command);
			//
			// migraphgraphline
			//
			resources.ApplyResources(this.migraphgraphline, "migraphgraphline");
			this.migraphgraphline.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphgraphline.Command += new VelretorMenuItem.tCommand(this.migraphgraphline_Command);
			//
			// migraphgraphsave
			//
			resources.ApplyResources(this.migraphgraphsave, "migraphgraphsave");
			this.migraphgraphsave.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphgraphsave.Command += new VelretorMenuItem.tCommand(this.migraphgraphsave_Command);
			//
			// migraphExport
			//
			resources.ApplyResources(this.migraphExport, "migraphExport");
			this.migraphExport.Type = VelretorMenuItem.tItemMode.Simple;
			this.migraphExport.MenuItems.Add(this.migraphImport);
			this.migraphExport.MenuItems.Add(this.migraphgraphsave);
			this.migraphExport.MenuItems.Add(this.migraphsaveCl);
			this.migraphExport.MenuItems.Add(this.migraphStockSave);
			this.migraphExport.MenuItems.Add(this.migraphStockDel);
			this.migraphExport.MenuItems.Add(this.migraphStockShow);
			this.migraphExport.MenuItems.Add(this.migraphStockSet);
			this.migraphExport.MenuItems.Add(this.migraphStockChange);
			this.migraphExport.MenuItems.Add(this.migraphStockFit);
			this.migraphExport.MenuItems.Add(this.migraphStockOpen);
			this.migraphExport.Command += new VelretorMenuItem.tCommand(this.migraphExport_Command);
			//
			// migraphsaveCl
			//
			resources.ApplyResources(this.migraphsaveCl, "migraphsaveCl");
			this.migraphsaveCl.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphsaveCl.Command += new VelretorMenuItem.tCommand(this.migraphsaveCl_Command);
			//
			// migraphStockSave
			//
			resources.ApplyResources(this.migraphStockSave, "migraphStockSave");
			this.migraphStockSave.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphStockSave.Command += new VelretorMenuItem.tCommand(this.migraphStockSave_Command);
			//
			// migraphStockDel
			//
			resources.ApplyResources(this.migraphStockDel, "migraphStockDel");
			this.migraphStockDel.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphStockDel.Command += new VelretorMenuItem.tCommand(this.migraphStockDel_Command);
			//
			// migraphImport
			//
			resources.ApplyResources(this.migraphImport, "migraphImport");
			this.migraphImport.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphImport.Command += new VelretorMenuItem.tCommand(this.migraphImport_Command);
			//
			// migraphStockOpen
			//
			resources.ApplyResources(this.migraphStockOpen, "migraphStockOpen");
			this.migraphStockOpen.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphStockOpen.Command += new VelretorMenuItem.tCommand(this.migraphStockOpen_Command);
			//
			// migraphStockShow
			//
			resources.ApplyResources(this.migraphStockShow, "migraphStockShow");
			this.migraphStockShow.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphStockShow.Command += new VelretorMenuItem.tCommand(this.migraphStockShow_Command);
			//
			// migraphStockChange
			//
			resources.ApplyResources(this.migraphStockChange, "migraphStockChange");
			this.migraphStockChange.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphStockChange.Command += new VelretorMenuItem.tCommand(this.migraphStockChange_Command);
			//
			// migraphStockSet
			//
			resources.ApplyResources(this.migraphStockSet, "migraphStockSet");
			this.migraphStockSet.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphStockSet.Command += new VelretorMenuItem.tCommand(this.migraphStockSet_Command);
			//
			// migraphStockFit
			//
			resources.ApplyResources(this.migraphStockFit, "migraphStockFit");
			this.migraphStockFit.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphStockFit.Command += new VelretorMenuItem.tCommand(this.migraphStockFit_Command);
			//
			// migraphUndo
			//
			resources.ApplyResources(this.migraphUndo, "migraphUndo");
			this.migraphUndo.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphUndo.Command += new VelretorMenuItem.tCommand(this.migraphUndo_Command);
			//
			// migraphRedo
			//
			resources.ApplyResources(this.migraphRedo, "migraphRedo");
			this.migraphRedo.Type = VelretorMenuItem.tItemMode.Leaf;
			this.migraphRedo.Command += new VelretorMenuItem.tCommand(this.migraphRedo_Command);
			//
			// migraphchs
			//
			resources.ApplyResources(this.migraphchs, "migraphchs");
			this.migraphchs.Type = VelretorMenuItem.tItemMode.Simple;
			//
			// misubgraphsave
			//
			resources.ApplyResources(this.misubgraphsave, "misubgraphsave");
			this.misubgraphsave.Type = VelretorMenuItem.tItemMode.Leaf;
			this.misubgraphsave.Command += new VelretorMenuItem.tCommand(this.misubgraphsave_Command);
			//
			// migraphVisTool
			//
			resources.ApplyResources(this.migraphVisTool, "migraphVisTool");
			this.migraphVisTool.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.migraphVisTool.Command += new VelretorMenuItem.tCommand(this.migraphVisTool_Command);
			//
			// misubScopePos
			//
			resources.ApplyResources(this.misubScopePos, "misubScopePos");
			this.misubScopePos.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubScopePos.Command += new VelretorMenuItem.tCommand(this.migraphScope_Command);
			//
			// misubScopeCom
			//
			resources.ApplyResources(this.misubScopeCom, "misubScopeCom");
			this.misubScopeCom.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubScopeCom.Command += new VelretorMenuItem.tCommand(this.misubScopeCom_Command);
			//
			// misubVisToolLength
			//
			resources.ApplyResources(this.misubVisToolLength, "misubVisToolLength");
			this.misubVisToolLength.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubVisToolLength.Command += new VelretorMenuItem.tCommand(this.misubVisToolLength_Command);
			//
			// misubScopeDual
			//
			resources.ApplyResources(this.misubScopeDual, "misubScopeDual");
			this.misubScopeDual.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubScopeDual.Command += new VelretorMenuItem.tCommand(this.misubScopeDual_Command);
			//
			// misubgraph7
			//
			resources.ApplyResources(this.misubgraph7, "misubgraph7");
			this.misubgraph7.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// misubTestDifColor
			//
			resources.ApplyResources(this.misubTestDifColor, "misubTestDifColor");
			this.misubTestDifColor.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubTestDifColor.Command += new VelretorMenuItem.tCommand(this.misubTestDifColor_Command);
			//
			// misubIntErr
			//
			resources.ApplyResources(this.misubIntErr, "misubIntErr");
			this.misubIntErr.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubIntErr.Command += new VelretorMenuItem.tCommand(this.misubIntErr_Command);
			//
			// misubUnwrap
			//
			resources.ApplyResources(this.misubUnwrap, "misubUnwrap");
			this.misubUnwrap.Type = VelretorMenuItem.tItemMode.CheckItem;
			this.misubUnwrap.Command += new VelretorMenuItem.tCommand(this.misubUnwrap_Command);
			//
			// misubgraph9
			//
			resources.ApplyResources(this.misubgraph9, "misubgraph9");
			this.misubgraph9.Type = VelretorMenuItem.tItemMode.Leaf;
			//
			// misubgraph0
			//
			resources.ApplyResources(this.misubgraph0, "misubgraph0");
			this.misubgraph0.Type = VelretorMenuItem.tItemMode.Command;
			this.misubgraph0.Command += new VelretorMenuItem.tCommand(this.misubgraph0_Command);
			//
			// graphControl
			//
			resources.ApplyResources(this.graphControl, "graphControl");
			this.graphControl.Name = "graphControl";
			//
			// FGrap
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
      this.ClientSizeMain = new System.Drawing.Size(434, 279);
			this.Name = "FGrap";
			this.Load += new System.EventHandler(this.FGrap_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FGrap_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FGrap_MouseDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FGrap_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FGrap_KeyDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FGrap_MouseMove);
			this.ClientPanel.ResumeLayout(false);
      this.ResumeLayout(false);

		}
    #endregion
  }
}
