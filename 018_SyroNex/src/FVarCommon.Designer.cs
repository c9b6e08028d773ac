namespace SyroNex {
    using TelmeDor;
    using AlnoTo;
    using System;
    using System.Runtime.CompilerServices;
    
    
    public partial class FVarCommon : CalraDor.TouchForm {
        
        private System.ComponentModel.IContainer components;
        
        protected TelmeDor.VelretorMenuItem miviewvarnew;
        
        protected TelmeDor.VelretorMenuItem miviewvarexp;
        
        protected TelmeDor.VelretorMenuItem miviewvarimp;
        
        protected TelmeDor.VelretorMenuItem miviewvarsave;
        
        protected TelmeDor.VelretorMenuItem miviewvarundo;
        
        protected TelmeDor.VelretorMenuItem miviewvarredo;
        
        protected TelmeDor.VelretorMenuItem miviewvarcclear;
        
        protected TelmeDor.VelretorMenuItem miviewvarclear;
        
        protected TelmeDor.VelretorMenuItem miviewvarnull;
        
        protected TelmeDor.VelretorMenuItem misubviewvar1;
        
        protected TelmeDor.VelretorMenuItem misubviewvar2;
        
        protected TelmeDor.VelretorMenuItem misubviewvar3;
        
        protected TelmeDor.VelretorMenuItem misubviewvar4;
        
        protected TelmeDor.VelretorMenuItem misubviewvar5;
        
        protected TelmeDor.VelretorMenuItem misubviewvar6;
        
        protected TelmeDor.VelretorMenuItem misubviewvar7;
        
        protected TelmeDor.VelretorMenuItem misubviewvar8;
        
        protected TelmeDor.VelretorMenuItem misubviewvarset;
        
        protected TelmeDor.VelretorMenuItem misubviewvarhlp;
        
        private CalraDor.FileDialogSaveNew velretorSaveFileDialog1;
        
        protected TelmeDor.DataListView dataListViewVar;
        
        private CalraDor.FileDialogOpenNew velretorOpenFileDialog1;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FVarCommon));
            this.miviewvarnew = new TelmeDor.VelretorMenuItem();
            this.miviewvarexp = new TelmeDor.VelretorMenuItem();
            this.misubviewvar1 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar2 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar3 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar4 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar5 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar6 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar7 = new TelmeDor.VelretorMenuItem();
            this.misubviewvar8 = new TelmeDor.VelretorMenuItem();
            this.misubviewvarset = new TelmeDor.VelretorMenuItem();
            this.misubviewvarhlp = new TelmeDor.VelretorMenuItem();
            this.miviewvarsave = new TelmeDor.VelretorMenuItem();
            this.miviewvarundo = new TelmeDor.VelretorMenuItem();
            this.miviewvarredo = new TelmeDor.VelretorMenuItem();
            this.miviewvarcclear = new TelmeDor.VelretorMenuItem();
            this.miviewvarclear = new TelmeDor.VelretorMenuItem();
            this.miviewvarnull = new TelmeDor.VelretorMenuItem();
            this.miviewvarimp = new TelmeDor.VelretorMenuItem();
            this.velretorSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.dataListViewVar = new TelmeDor.DataListView();
            this.velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarnew);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarimp);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarexp);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarsave);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarundo);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarredo);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarcclear);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarclear);
            this.mainMenuVELRETOR.MenuItems.Add(this.miviewvarnull);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar1);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar2);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar3);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar4);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar5);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar6);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar7);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvar8);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvarset);
            this.mainMenuOperation.MenuItems.Add(this.misubviewvarhlp);
            // 
            // miviewvarnew
            // 
            resources.ApplyResources(this.miviewvarnew, "miviewvarnew");
            this.miviewvarnew.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarnew.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarnew_Command);
            // 
            // miviewvarexp
            // 
            resources.ApplyResources(this.miviewvarexp, "miviewvarexp");
            this.miviewvarexp.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarexp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarexp_Command);
            // 
            // misubviewvar1
            // 
            resources.ApplyResources(this.misubviewvar1, "misubviewvar1");
            this.misubviewvar1.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(1));
            this.misubviewvar1.Command += new TelmeDor.VelretorMenuItem.tCommand(this.misubNoFormat_Command);
            // 
            // misubviewvar2
            // 
            resources.ApplyResources(this.misubviewvar2, "misubviewvar2");
            this.misubviewvar2.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(1));
            // 
            // misubviewvar3
            // 
            resources.ApplyResources(this.misubviewvar3, "misubviewvar3");
            this.misubviewvar3.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(1));
            this.misubviewvar3.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miEnterToNext_Command);
            // 
            // misubviewvar4
            // 
            resources.ApplyResources(this.misubviewvar4, "misubviewvar4");
            this.misubviewvar4.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // misubviewvar5
            // 
            resources.ApplyResources(this.misubviewvar5, "misubviewvar5");
            this.misubviewvar5.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // misubviewvar6
            // 
            resources.ApplyResources(this.misubviewvar6, "misubviewvar6");
            this.misubviewvar6.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // misubviewvar7
            // 
            resources.ApplyResources(this.misubviewvar7, "misubviewvar7");
            this.misubviewvar7.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // misubviewvar8
            // 
            resources.ApplyResources(this.misubviewvar8, "misubviewvar8");
            this.misubviewvar8.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // misubviewvarset
            // 
            resources.ApplyResources(this.misubviewvarset, "misubviewvarset");
            this.misubviewvarset.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // misubviewvarhlp
            // 
            resources.ApplyResources(this.misubviewvarhlp, "misubviewvarhlp");
            this.misubviewvarhlp.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            // 
            // miviewvarsave
            // 
            resources.ApplyResources(this.miviewvarsave, "miviewvarsave");
            this.miviewvarsave.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarsave.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarsave_Command);
            // 
            // miviewvarundo
            // 
            resources.ApplyResources(this.miviewvarundo, "miviewvarundo");
            this.miviewvarundo.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarundo.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarundo_Command);
            // 
            // miviewvarredo
            // 
            resources.ApplyResources(this.miviewvarredo, "miviewvarredo");
            this.miviewvarredo.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarredo.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarredo_Command);
            // 
            // miviewvarcclear
            // 
            resources.ApplyResources(this.miviewvarcclear, "miviewvarcclear");
            this.miviewvarcclear.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarcclear.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarcclear_Command);
            // 
            // miviewvarclear
            // 
            resources.ApplyResources(this.miviewvarclear, "miviewvarclear");
            this.miviewvarclear.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarclear.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarclear_Command);
            // 
            // miviewvarnull
            // 
            resources.ApplyResources(this.miviewvarnull, "miviewvarnull");
            this.miviewvarnull.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarnull.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarnull_Command);
            // 
            // miviewvarimp
            // 
            resources.ApplyResources(this.miviewvarimp, "miviewvarimp");
            this.miviewvarimp.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
            this.miviewvarimp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miviewvarimp_Command);
            // 
            // velretorSaveFileDialog1
            // 
            this.velretorSaveFileDialog1.FileName = "";
            this.velretorSaveFileDialog1.Filter = "";
            this.velretorSaveFileDialog1.FilterIndex = 1;
            this.velretorSaveFileDialog1.InitialDirectory = "";
            // 
            // dataListViewVar
            // 
            this.dataListViewVar.BackColor = System.Drawing.SystemColors.Window;
            this.dataListViewVar.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListViewVar.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListViewVar.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListViewVar.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListViewVar.CaptionText = "";
            this.dataListViewVar.CaptionTextUnit = "";
            this.dataListViewVar.CaptionVisible = false;
            this.dataListViewVar.CurrentRowIndex = -1;
            resources.ApplyResources(this.dataListViewVar, "dataListViewVar");
            this.dataListViewVar.Name = "dataListViewVar";
            this.dataListViewVar.ReadOnly = false;
            this.dataListViewVar.RowHeadersCommon = 0;
            this.dataListViewVar.RowHeadersText = "";
            this.dataListViewVar.RowHeadersTextMax = "";
            this.dataListViewVar.RowHeadersVisible = true;
            this.dataListViewVar.SelectFullRow = false;
            // 
            // FVarCommon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientPanel.Controls.Add(this.dataListViewVar);
            this.Name = "FVarCommon";
            this.ResumeLayout(false);
        }
    }
}
