/*
 * Displays a compensation report in a Compen5Dvisualizer and lets the user export it to a file.
 * The caller constructs the form and then calls Init with the FiveAxisCompensation object. Init
 * reads the report header for the form's channel through Get_Riport, copies each table entry from
 * Get_RiportTable into the visualizer's PointValue list, and sets the grid scale from the largest
 * error it finds. The Export menu command passes a user-chosen file name to Get_Export for the
 * same channel. Active is cleared when the form closes.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using static AlnoTo.Direct.Channel.RotaryComp;

#endregion

namespace CalvoLio
{
    /// <summary>
    /// Summary description for Form_Compen5D.
    /// </summary>
    public class Form_Compen5D : TouchForm
    {

       /// <summary>
       /// Set to false by Form_Compen_Closing when the form closes.
       /// </summary>
       public bool Active;

       public Form_Compen5D()
       {
          //
          // Required for Windows Form Designer support
          //
          InitializeComponent();

          this.captionBar.MoveBtnVisible = true;
          SetMultiChannel = false;
          AutoDrawCaption = false;
          // InitializeComponent has already added menu_Item1 and menu_Export, so this loop appends
          // empty VelretorMenuItem entries until the menu holds nine; with only those two present,
          // it adds seven.
          while (this.mainMenuVELRETOR.MenuItems.Count < 9)
             this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
          Text = CalvoLio_Resource.WindowCompen5DText;
          captionBar.Text = CalvoLio_Resource.WindowCompen5DText;
          CloseReally = true;
          SetMyFormStyle();

          SendShowKeyboardVisible = true;
          ServiceWindow = true;
       }

       /// <summary>
       /// The body is empty and does not call the base class's version, so this form does no
       /// resizing of its own here.
       /// </summary>
       public override void DoResizeControls()
       {
       }

       /// <summary>
       /// The body is empty, so the base class's version is not called and no sizes are stored.
       /// </summary>
       public override void StoreOriginalSizes()
       {
       }

       /// <summary>
       /// Base styling runs first, so this form's own settings are applied last and take
       /// precedence.
       /// </summary>
       public override void SetFormStyle()
       {
          base.SetFormStyle();
          SetMyFormStyle();
       }

       /// <summary>
       /// Only suspends and resumes layout; no property is changed between the two calls.
       /// </summary>
       private void SetMyFormStyle()
       {
          SuspendLayout();
          ResumeLayout();
       }

       /// <summary>
       /// Reference to the compensation object last passed to Init.
       /// </summary>
       private FiveAxisCompensation comp5DRef;

       /// <summary>
       /// Returns the visualizer's OptimalSize unchanged.
       /// </summary>
       public Size OptimalSize { get { return this.compen5Dvisualizer1.OptimalSize; } }

       /// <summary>
       /// Paraméterek beállítása
       /// </summary>
       /// <param name="iComp5D"></param>
       public void Init(ref FiveAxisCompensation iComp5D)
       {
          try
          {
             this.comp5DRef = iComp5D;
             tRotComp_Riport riport = new tRotComp_Riport();
             // Shows one more decimal digit than the channel's increment setting, so a setting of
             // 3 gives four digits.
             compen5Dvisualizer1.DecimalDigits = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1;
             int axRot1 = AlnoTo.Parameters.Params.Channel[this.ChannelIndex].AxRot1;
             int axRot2 = AlnoTo.Parameters.Params.Channel[this.ChannelIndex].AxRot2;
             // A negative axis index is skipped, which leaves the visualizer's existing name for
             // that axis unchanged.
             if (axRot1 >= 0)
                compen5Dvisualizer1.RotAx1Name = AlnoTo.Parameters.Params.Axis[axRot1].DispName1;
             if (axRot2 >= 0)
                compen5Dvisualizer1.RotAx2Name = AlnoTo.Parameters.Params.Axis[axRot2].DispName1;
             // Data is loaded only when the call returns 0; any other code leaves the visualizer
             // without report parameters or points.
             if (Get_Riport(ChannelIndex, ref riport) == 0)
             {
                if (compen5Dvisualizer1 != null)
                {
                   compen5Dvisualizer1.ReportParams = riport;
                   double gridScaling = 0;
                   double max_errX = 0;
                   double max_errY = 0;
                   double max_errZ = 0;
                   double max_err = 0;
                   double sum_err = 0;
                   int numDotsD = 0;
                   uint j, k;
                   for (j = 0; j < riport.Fi1_Num; j++)
                   {
                      for (k = 0; k < riport.Fi2_Num; k++)
                      {
                         tRotComp_Riport_Table item = new tRotComp_Riport_Table();
                         // Entries are numbered row by row: with Fi2_Num = 4, j = 1 and k = 2,
                         // entry 1*4+2 = 6 is read. An entry whose read returns a nonzero code is
                         // skipped without a message.
                         if (Get_RiportTable(ChannelIndex, j * riport.Fi2_Num + k, ref item) == 0)
                         {
                            if (max_errX < Math.Abs(item.ErrX)) max_errX = Math.Abs(item.ErrX);
                            if (max_errY < Math.Abs(item.ErrY)) max_errY = Math.Abs(item.ErrY);
                            if (max_errZ < Math.Abs(item.ErrZ)) max_errZ = Math.Abs(item.ErrZ);
                            // curr becomes the largest absolute error among the three components
                            // at this point; sum_err adds these values and numDotsD counts the
                            // points that were read.
                            double curr = Math.Abs(item.ErrX);
                            if (curr < Math.Abs(item.ErrY)) curr = Math.Abs(item.ErrY);
                            if (curr < Math.Abs(item.ErrZ)) curr = Math.Abs(item.ErrZ);
                            sum_err += curr;
                            numDotsD++;
                            compen5Dvisualizer1.PointValue.Add(item);
                         }
                      }
                   }
                   // gridScaling becomes the largest absolute error of any component at any point.
                   // With maxima 0.02, 0.04 and 0.01 it is 0.04, and the visualizer receives 0.04
                   // * 0.75 = 0.03.
                   if (gridScaling < max_errX) gridScaling = max_errX;
                   if (gridScaling < max_errY) gridScaling = max_errY;
                   if (gridScaling < max_errZ) gridScaling = max_errZ;
                   // The count check prevents a division by zero when no entry was read.
                   if (numDotsD > 0) max_err = sum_err / numDotsD;
                   compen5Dvisualizer1.GridScaling = gridScaling * 0.75;
                }
             }
          }
          catch (Exception ex)
          {
             // An exception stops loading at that point; any points already added remain in
             // PointValue.
             VELRETORMessageBox.Show(this, ex.Message, "5D compensation");
          }

       }

       /// <summary>
       /// Attached to the Closing event in InitializeComponent.
       /// </summary>
       private void Form_Compen_Closing(object sender, CancelEventArgs e)
       {
          this.Active = false;
       }

       protected override void DisposeAll()
       {
          base.DisposeAll();
       }

       protected override void OnActivated(EventArgs e)
       {
          base.OnActivated(e);
       }

       protected override void OnDeactivate(EventArgs e)
       {
          base.OnDeactivate(e);
       }


       protected override void OnClosing(CancelEventArgs e)
       {
          base.OnClosing(e);
       }

       private void menu_Export_Command()
       {
          try
          {
             NCTSaveFileDialog saveFileDialog1 = new NCTSaveFileDialog();
             saveFileDialog1.Filter = CommonText.TextFilesFilterNct;
             // The default name uses the one-based channel number padded to two digits, so channel
             // index 0 gives Compen5D_01.
             saveFileDialog1.FileName = "Compen5D_" + (this.ChannelIndex + 1).ToString("D2");
             if (saveFileDialog1.ShowDialog() == DialogResult.OK)
             {
                // Get_Export receives the chosen path. A return of 0 is reported as success; any
                // other value is shown as an error code.
                int err = Get_Export(this.ChannelIndex, saveFileDialog1.FileName);
                string msg = "";
                if (err == 0) msg = "Export succeeded";
                else msg = "Export error: " + err.ToString();
                VELRETORMessageBox.Show(this, msg, this.Caption);
             }
             saveFileDialog1.Dispose();
          }
          catch (Exception ex)
          {
             VELRETORMessageBox.Show(this, ex.Message, this.Caption);
          }
       }

       /// <summary>
       /// Releases the designer container, then lets the base class dispose the rest.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
          if (disposing && components != null)
          {
             components.Dispose();
          }
          base.Dispose(disposing);
       }

       #region Component Designer generated code

       /// <summary>
       /// Required method for Designer support - do not modify
       /// the contents of this method with the code editor.
       /// </summary>
       private void InitializeComponent()
       {
          this.compen5Dvisualizer1 = new CalvoLio.Compen5Dvisualizer();
          this.menu_Item1 = new TelmeDor.VelretorMenuItem();
          this.menu_Export = new TelmeDor.VelretorMenuItem();
          this.ClientPanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // ClientPanel
          // 
          this.ClientPanel.Controls.Add(this.compen5Dvisualizer1);
          // 
          // compen5Dvisualizer1
          // 
          this.compen5Dvisualizer1.BackColor = System.Drawing.SystemColors.Control;
          this.compen5Dvisualizer1.Location = new System.Drawing.Point(0, 0);
          this.compen5Dvisualizer1.Name = "compen5Dvisualizer1";
          this.compen5Dvisualizer1.Size = new System.Drawing.Size(634, 429);
          this.compen5Dvisualizer1.Dock = DockStyle.Fill;
          this.compen5Dvisualizer1.TabIndex = 0;
          // 
          // mainMenuNCT
          // 
          this.mainMenuVELRETOR.MenuItems.Add(this.menu_Item1);
          this.mainMenuVELRETOR.MenuItems.Add(this.menu_Export);
          // 
          // menu_Item1
          // 
          this.menu_Item1.MenuImage = null;
          this.menu_Item1.Type = VelretorMenuItem.tItemMode.Command;
          // 
          // menu_Export
          // 
          this.menu_Export.MenuImage = null;
          this.menu_Export.Name = "menu_Export";
          this.menu_Export.Type = VelretorMenuItem.tItemMode.Command;
          this.menu_Export.Command += new VelretorMenuItem.tCommand(this.menu_Export_Command);
          this.menu_Export.Text = "Export";
          // 
          // Form_Compen5D
          // 
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
          this.Location = new System.Drawing.Point(0, 0);
          this.MinimumSize = new System.Drawing.Size(600, 300 - 75);
          this.Name = "Form_Compen5D";
          this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Compen_Closing);
          this.ClientPanel.ResumeLayout(false);
          this.ResumeLayout(false);
       }
       #endregion

       private System.ComponentModel.IContainer components;
       private Compen5Dvisualizer compen5Dvisualizer1;
       private TelmeDor.VelretorMenuItem menu_Item1;
       private TelmeDor.VelretorMenuItem menu_Export;
    }
}
