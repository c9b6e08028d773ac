/*
 * Shows either a help bitmap from the resources or an attached DXF drawing, with a multi-line
 * description label and a button that toggles an enlarged view. ResizePanel lays out the children
 * from the panel size and the fullScreen flag. Outside water-jet mode the picture box and DXF
 * control share one rectangle; in water-jet mode the DXF control fills the panel and the button
 * and label are hidden. MyImage picks the bitmap or the DXF view by the value's prefix.
 * AddDXFControl has to run before ResizePanel outside water-jet mode, because that branch uses
 * dxfControl without a null check. Label clicks and toggle clicks are passed on through events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using WelvoNia;
using PelnoZo;
using PelnoZo.Solid;
using TelmeDor;
using SELRADOR.SubOpData.DXFPanelInputListItem;

namespace SELRADOR.MainCtrls
{
   public class HelpBox: UserControl
   {
      /// <summary>
      /// Stays null until AddDXFControl stores the control; it is disposed and nulled again in
      /// OnHandleDestroyed.
      /// </summary>
      private FDXFcontrol dxfControl;
      private SolidGraphics solidGraphCtrl;

      public void ResizePanel(int panelsHeight, int panelsWidth)
      {
         this.Height = panelsHeight;
         this.Width = panelsWidth;

         if (MachinePostProc.myParams.WaterJetMode == false)
         {
            if (fullScreen == true)
            {
               // In the enlarged view the drawing area takes four fifths of the height, otherwise
               // half; with a height of 590 that gives 472 or 295. Width minus 4 leaves a 2 px
               // margin on each side.
               pictureBox1.Size = new Size(panelsWidth - 4, panelsHeight * 4 / 5);
               dxfControl.Size = new Size(panelsWidth - 4, panelsHeight * 4 / 5);
               fullScreenBtn.ButtonImage = Resources.ToOriginalScreen;
            }
            else
            {
               pictureBox1.Size = new Size(panelsWidth - 4, panelsHeight / 2);
               dxfControl.Size = new Size(panelsWidth - 4, panelsHeight / 2);
               fullScreenBtn.ButtonImage = Resources.ToFullScreen;
            }


            // With an even width this gives x = 2, so the area is centred with the same margin
            // left and right.
            int x = (this.Width / 2) - (pictureBox1.Width / 2);
            int y = 2;

            pictureBox1.Location = new Point(x, y);
            dxfControl.Location = new Point(x, y);

            if (fullScreen == true)
            {
               // The label gets the remaining fifth minus the button height (590/5 − 30 = 88) and
               // is pinned to the bottom edge by a_y = Height − label height.
               lbDescription.MaximumSize = new Size(panelsWidth, panelsHeight / 5 - this.fullScreenBtn.Height);
               lbDescription.Size = new Size(panelsWidth, panelsHeight / 5 - this.fullScreenBtn.Height);
               int a_x = (this.Width / 2) - (lbDescription.Width / 2);
               int a_y = (this.Height) - (lbDescription.Height);

               // The button sits at the left, 5 px below the drawing area.
               fullScreenBtn.Location = new Point(2, this.Height * 4 / 5 + 5);
               lbDescription.Location = new Point(a_x, a_y);
            }
            else
            {
               lbDescription.MaximumSize = new Size(panelsWidth, panelsHeight / 2 - this.fullScreenBtn.Height);
               lbDescription.Size = new Size(panelsWidth, panelsHeight / 2 - this.fullScreenBtn.Height);
               int a_x = (this.Width / 2) - (lbDescription.Width / 2);
               int a_y = (this.Height) - (lbDescription.Height);

               fullScreenBtn.Location = new Point(2, this.Height / 2 + 5);
               lbDescription.Location = new Point(a_x, a_y);
            }
         }
         else if (MachinePostProc.myParams.WaterJetMode == true)
         {
            const int border = 2;

            if (dxfControl != null)
            {
               dxfControl.Location = new Point(border, border);
               // The size is computed from the location, so a 2 px border remains on all four
               // sides.
               dxfControl.Size = new Size(this.Width - border - dxfControl.Location.X, this.Height - border - dxfControl.Location.Y);

               // Keeps the picture box the same size as the DXF control, because MyImage uses the
               // picture box as the size limit for the DXF control.
               pictureBox1.Size = dxfControl.Size;

               fullScreenBtn.Visible = false;
               lbDescription.Visible = false;
               dxfControl.VisibleFixButtonBar = true;
            }
         }
      }

      private void ShowHideDXFButtonBar()
      {
         // The fix button bar follows fullScreen whenever the view is normal, or when it is
         // enlarged and wide enough for the bar. If the bar already matches, or the enlarged view
         // is too narrow, only the graph is recalculated.
         if ((dxfControl != null && fullScreen && dxfControl.Width > dxfControl.GetFixButtonBarMaxWidth) || fullScreen == false)
         {
            if (dxfControl.VisibleFixButtonBar != fullScreen)
            {
               dxfControl.VisibleFixButtonBar = fullScreen;
            }
            else
            {
               dxfControl.CalcGraphObjectListOnlyGraph();
            }
         }
         else
         {
            dxfControl.CalcGraphObjectListOnlyGraph();
         }
      }

      public string MyImage
      {
         set
         {
            try
            {
               System.Resources.ResourceManager man = Resources.ResourceManager;

               // A null or empty value is ignored and the current display stays as it is.
               if ((value != null) && (value.Length > 0))
               {
                  if (!value.StartsWith(DXFPanelInput.dxfHelpIMG))
                  {
                     //Ha kapcsoltunk rejtett leíró képre, akkor a DXF kontrolokat rejtjük Fullscreen nélkül.
                     if (dxfControl != null)
                     {
                        dxfControl.Visible = false;
                        fullScreenBtn.Visible = false;
                     }

                     if (fullScreen == true)
                     {
                        // Simulating a click leaves the enlarged view, so the flag flips and
                        // DXFFullScreenEventValue subscribers are notified.
                        fullScreenBtn_Click(this, new EventArgs());
                     }

                     pictureBox1.Visible = true;

                     // An unknown name yields null from GetObject and reaches the error branch
                     // below; any exception jumps to the catch.
                     Image myImg = (Bitmap)man.GetObject(value);

                     if (pictureBox1.Width > this.Width)
                        pictureBox1.Width = this.Width;

                     if (pictureBox1.Height > this.Height)
                        pictureBox1.Height = this.Height;

                     if (myImg != null)
                     {
                        // A larger image is zoomed to fit with its aspect ratio kept. For example,
                        // 400×200 in a 296×295 box is zoomed, while 200×100 is centred at its own
                        // size.
                        if ((myImg.Width > pictureBox1.ClientSize.Width) ||
                           (myImg.Height > pictureBox1.ClientSize.Height))
                        {
                           //Zoom or Stretch Image
                           //Kép zoomolása a dobozba, kép arányok megtartásával
                           pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                        }
                        else
                        {
                           //centered Image
                           //Kép vízszintes és függőleges középre helyezése
                           pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
                        }

                        pictureBox1.Image = myImg;
                     }
                     else
                     {
                        myMessage.SetMessage(this.Name, "SET HelpIMG Error! value: " + value, 600);
                        if (Config.GetDebug)
                           myMessage.ShowMessageBox(this, "Dear lorleTo Developer! SET HelpIMG Error occured! value: " + value);
                     }
                  }
                  else if (value.StartsWith(DXFPanelInput.dxfHelpIMG))
                  {
                     pictureBox1.Visible = false;

                     // A DXF control larger than the picture box in either dimension is shrunk to
                     // the box and moved onto it; a smaller one keeps its size and position.
                     if ((dxfControl.Width > pictureBox1.Width) ||
                        (dxfControl.Height > pictureBox1.Height))
                     {
                        dxfControl.Width = pictureBox1.Width;
                        dxfControl.Height = pictureBox1.Height;
                        dxfControl.Location = pictureBox1.Location;
                     }

                     dxfControl.Visible = true;
                     dxfControl.VisibleGridLines = true;
                  
                     // The toggle is offered only outside water-jet mode, matching ResizePanel,
                     // which hides it there.
                     if (MachinePostProc.myParams.WaterJetMode == false)
                     {
                        fullScreenBtn.Visible = true;
                     }

                  }
               }
            }
            catch (Exception)
            {
               // Any exception from the steps above is reported in a message box and not rethrown.
               myMessage.SetMSGANDShowMessageBox(this, this.Name, "SetHelpImgError", "SetHelpImgError");
            }
         }
      }

      /// <summary>
      /// Only the first call stores iCTRL. Later calls restyle and re-add the control already held,
      /// placing it over the picture box bounds.
      /// </summary>
      public void AddDXFControl(ref FDXFcontrol iCTRL)
      {
         if (dxfControl == null)
         {
            dxfControl = iCTRL;
         }

         //dxf control
         dxfControl.Name = "dxf Név";
         dxfControl.BackColor = this.BackColor;
         dxfControl.Bounds = pictureBox1.Bounds;
         dxfControl.BorderStyle = BorderStyle.FixedSingle;
         dxfControl.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
         dxfControl.Location = pictureBox1.Location;
         this.Controls.Add(dxfControl);
         
         lorletoCommons.ActivateControl(dxfControl);
      }

      /// <summary>
      /// Alignment is changed only when a DXF control exists; otherwise the label keeps its
      /// previous alignment. G41 is tested first, so text containing both codes is aligned
      /// MiddleLeft.
      /// </summary>
      public string MyDescriptionText
      {
         set
         {
            lbDescription.Text = value;

            if (dxfControl != null)
            {
               if (dxfControl.Visible == true && lbDescription.Text.Contains("G41"))
               {
                  lbDescription.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
               }
               else if (dxfControl.Visible == true && lbDescription.Text.Contains("G42"))
               {
                  lbDescription.TextAlign = VELRETORLabel.tTextAlign.Right;
               }
               else
               {
                  lbDescription.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
               }
            }
         }
      }

      public HelpBox()
   	{
	    	InitializeComponent();
         lbDescription.MultiLine = true;
         lbDescription.ScrollEnable = true;
         lbDescription.EnableWrapText = true;
         lbDescription.MouseDown += LbDescription_MouseDown;
         // Hidden until a DXF image is shown through MyImage.
         fullScreenBtn.Visible = false;
      }

      private void LbDescription_MouseDown(object sender, MouseEventArgs e)
      {
         // Passes on the label line under the mouse, not the mouse coordinates.
         int index = lbDescription.GetMouseLineNr;
         LabelMouseDownFire(index);
      }

      public delegate void LabelMouseDown(int index);

      /// <summary>
      /// An event with explicit accessors over the private delegate field below.
      /// </summary>
      public event LabelMouseDown LabelMouseDownVal
      {
         add { _LabelMouseDown += value; }
         remove { _LabelMouseDown -= value; }
      }
      private LabelMouseDown _LabelMouseDown;

      private void LabelMouseDownFire(int index)
      {
         // With no subscribers the click is dropped without error.
         if (_LabelMouseDown != null)
         {
            _LabelMouseDown.Invoke(index);
         }
      }

      /// <summary>
      /// The DXF and solid graphics controls are released when the window handle goes away, not in
      /// Dispose. The fields are nulled so that a repeated call skips them.
      /// </summary>
      protected override void OnHandleDestroyed(EventArgs e)
      {
         if (dxfControl != null)
         {
            dxfControl.Dispose();
            dxfControl = null;
         }

         if (solidGraphCtrl != null)
         {
            solidGraphCtrl.Dispose();
            solidGraphCtrl = null;
         }

         base.OnHandleDestroyed(e);
      }

      /// <summary>
      /// Starts false, which is the normal half-height layout.
      /// </summary>
      private bool fullScreen;

      private void fullScreenBtn_Click(object sender, EventArgs e)
      {
         // The flag flips before notifying and updating the bar, so both see the new state. The
         // button image changes only in ResizePanel.
         fullScreen = !fullScreen;

         DXFFullScreenEventFire(sender, e, fullScreen);

         ShowHideDXFButtonBar();
      }

      /// <summary>
      /// Carries the new fullScreen state to subscribers.
      /// </summary>
      public delegate void DXFFullScreenEvent(object sender, EventArgs e, bool fullScreen);

      public event DXFFullScreenEvent DXFFullScreenEventValue
      {
         add { dxfFullScreen += value; }
         remove { dxfFullScreen -= value; }
      }
      private DXFFullScreenEvent dxfFullScreen;

      private void DXFFullScreenEventFire(object sender, EventArgs e, bool fullScreen)
      {
         if (dxfFullScreen != null)
         {
            dxfFullScreen.Invoke(sender, e, fullScreen);
         }
      }

      private IContainer components;
      private VELRETORLabel lbDescription;
      private PictureBox pictureBox1;
      private Btn fullScreenBtn;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Sets the initial layout of 300×300 picture, button at y 306 and label from y 340.
      /// ResizePanel replaces these sizes and positions.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new Container();
         this.lbDescription = new VELRETORLabel();
         this.pictureBox1 = new PictureBox();
         this.fullScreenBtn = new Btn(this.components);
         ((ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // lbDescription
         // 
         this.lbDescription.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
         this.lbDescription.Location = new Point(0, 340);
         this.lbDescription.Name = "lbDescription";
         this.lbDescription.Size = new Size(300, 250);
         this.lbDescription.TabIndex = 2;
         this.lbDescription.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
         // 
         // pictureBox1
         // 
         this.pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
         this.pictureBox1.Location = new Point(0, 0);
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.Size = new Size(300, 300);
         this.pictureBox1.TabIndex = 0;
         this.pictureBox1.TabStop = false;
         // 
         // fullScreenBtn
         // 
         this.fullScreenBtn.BackColor = SystemColors.ControlLight;
         this.fullScreenBtn.BorderColor = SystemColors.ActiveBorder;
         this.fullScreenBtn.BorderRounded = true;
         this.fullScreenBtn.BorderStyle = Btn.tBorderStyle.Single;
         this.fullScreenBtn.ButtonImage = Resources.ToFullScreen;
         this.fullScreenBtn.ButtonImageFit = true;
         this.fullScreenBtn.ButtonSecondImage = null;
         this.fullScreenBtn.Location = new Point(116, 306);
         this.fullScreenBtn.Name = "fullScreenBtn";
         this.fullScreenBtn.Size = new Size(30, 30);
         this.fullScreenBtn.StayDown = false;
         this.fullScreenBtn.TabIndex = 3;
         this.fullScreenBtn.TransparentImage = false;
         this.fullScreenBtn.Click += new EventHandler(this.fullScreenBtn_Click);
         // 
         // HelpBox
         // 
         this.AutoScaleMode = AutoScaleMode.None;
         this.BackColor = Color.White;
         this.Controls.Add(this.fullScreenBtn);
         this.Controls.Add(this.pictureBox1);
         this.Controls.Add(this.lbDescription);
         this.Margin = new Padding(0);
         this.Name = "HelpBox";
         this.Size = new Size(300, 590);
         ((ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);
      }
   }

}
