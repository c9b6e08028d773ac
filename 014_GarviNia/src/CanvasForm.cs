/*
 * Hosts a Canvas control inside a TouchForm window and connects a touch menu to it. The
 * constructor parses program arguments into fields, builds the menu, docks the canvas into
 * ClientPanel and hooks a periodic timer whose ticks are passed on to the canvas. On first
 * activation the form subscribes to the canvas's soft-key update event, which enables and checks
 * the two camera items. Closing stops the timer and unsubscribes, and OnClosed then closes the
 * canvas. Menu clicks export the stock as STL, open the model editor or switch the camera.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using System.Runtime.ExceptionServices;
using System.Security;
using AlnoTos;
using GarviNia;
using GarviNia.ModelHandling.ViewProps;
using Language = TelmeDor.Language;


namespace GarviNia
{
    public class CanvasForm : TouchForm
    {
        #region Private
        Canvas belvariaCanvas = new Canvas();
        Point senderPoint;
        Rectangle senderUserRect;
        int idStyle = 4;
        IntPtr senderHandle = IntPtr.Zero;
        private bool bVerifyXml = false;
        private TelmeDor.VelretorMenuItem miExport;
        private TelmeDor.VelretorMenuItem miCamera;
        private TelmeDor.VelretorMenuItem mi_3;
        private TelmeDor.VelretorMenuItem mi_4;
        private TelmeDor.VelretorMenuItem mi_5;
        private TelmeDor.VelretorMenuItem mi_6;
        private TelmeDor.VelretorMenuItem mi_7;
        private TelmeDor.VelretorMenuItem mi_8;
        private TelmeDor.VelretorMenuItem miEditModel;
        private TelmeDor.VelretorMenuItem miCameraMach;
        private TelmeDor.VelretorMenuItem miCameraStock;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region CTOR
        /// <summary>
        /// Constructor for the canvas window
        /// </summary>
        public CanvasForm()
        {
            // Arguments are parsed before the menu is built, so any culture assigned by a lang:
            // argument is already set when InitializeComponent runs.
            GetArgumentsValue();

            InitializeComponent();

            this.belvariaCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormClass = FormClassEnum.RunPageRight;
            this.ClientPanel.Controls.Add(this.belvariaCanvas);

            captionBar.MenuBtnVisible = true;
            captionBar.MoveBtnVisible = true;

            // Each tick is forwarded to the canvas; the timer is only enabled in OnLoad and is
            // disabled again in OnClosing.
            TimerTick += new TimerEvent(CanvasForm_TimerTick);
            TimerInterval = 100;

            captionBar.MenuBtnVisible = false;
            this.CloseReally = false;

            this.ServiceWindow = true;
            this.ChannelIndex = -1;
            this.SetMultiChannel = false;
            this.MultiChannel = false;
            AutoDrawCaption = false;
            // The save dialog is created once here and reused by every export click.
            sd          = new FileDialogSaveNew(this);
        }

        /// <summary>
        /// Reads Config.HMIProgArguments into fields; a null or empty list changes nothing, and
        /// unknown prefixes are ignored. Each argument is first matched on its lowercased first
        /// three characters, then its full prefix is compared case-insensitively and the text after
        /// it is parsed. For example "progLoc:10,20" gives "pro", then "progloc:", then the Point
        /// (10, 20).
        /// </summary>
        private void GetArgumentsValue ()
        {
            if (Config.HMIProgArguments!=null && Config.HMIProgArguments.Length != 0)
            {
                foreach (string s in Config.HMIProgArguments)
                {
                    try
                    {
                        // Arguments of three characters or fewer are skipped; each longer prefix
                        // check below likewise tests the length before calling Remove.
                        if (s.Length > 3)
                        {
                            string st = s.Remove(3).ToLower();
                            switch (st)
                            {
                                case "id:":
                                    // For "id:1234" the rest, 1234, becomes senderHandle;
                                    // non-numeric text throws and is caught below.
                                    long i = System.Convert.ToInt64(s.Remove(0, 3));
                                    senderHandle = new IntPtr(i);
                                    break;
                                case "pro":
                                    if (s.Length > 8)
                                    {
                                        st = s.Remove(8).ToLower();
                                        if (st == "progloc:")
                                        {
                                            string[] xy = s.Remove(0, 8).Split(new char[] { ',' });
                                            // Anything other than exactly two comma-separated
                                            // parts leaves senderPoint unchanged.
                                            if (xy.Length == 2)
                                                senderPoint = new Point(int.Parse(xy[0]), int.Parse(xy[1]));
                                        }
                                    }
                                    break;
                                case "use":
                                    if (s.Length > 11)
                                    {
                                        st = s.Remove(11).ToLower();
                                        if (st == "userbounds:")
                                        {
                                            string[] wh = s.Remove(0, 11).Split(new char[] { ',' });
                                            // Needs exactly four parts, taken in the order x, y,
                                            // width, height; for example "userBounds:0,0,800,600".
                                            if (wh.Length == 4)
                                                senderUserRect = new Rectangle(int.Parse(wh[0]), int.Parse(wh[1]),
                                                                                     int.Parse(wh[2]), int.Parse(wh[3]));
                                        }
                                    }
                                    break;
                                case "lan":
                                    if (s.Length > 5)
                                    {
                                        st = s.Remove(5).ToLower();
                                        if (st == "lang:")
                                        {
                                            st = s.Remove(0, 5);
                                            // An empty name after "lang:" leaves the culture as it
                                            // was; the true argument asks CultureInfo to use user
                                            // overrides.
                                            if (st.Length > 0)
                                                Language.Culture = new System.Globalization.CultureInfo(st, true);
                                        }
                                    }
                                    break;
                                case "sty":
                                    if (s.Length > 6)
                                    {
                                        st = s.Remove(6).ToLower();
                                        if (st == "style:")
                                        {
                                            // Replaces the default style value of 4 set in the
                                            // field initializer.
                                            idStyle = System.Convert.ToInt32(s.Remove(0, 6));
                                        }
                                    }
                                    break;
                                case "sav":
                                    // Length 7 compares the whole argument, while longer ones
                                    // compare only the first seven characters, so "saveXml"
                                    // followed by any text still sets bVerifyXml.
                                    if (s.Length <= 6) break;
                                    if (s.Length == 7)
                                        st = s.ToLower();
                                    else
                                        st = s.Remove(7).ToLower();
                                    if (st == "savexml")
                                    {
                                        bVerifyXml = true;
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A bad argument is only written to debug output, and the loop goes on to
                        // the next one.
                        System.Diagnostics.Debug.WriteLine("Invalid program argument '" + s + "': " + ex.Message);
                    }
                }
            }
        }
        #endregion

        void CanvasForm_TimerTick(object sender, EventArgs e)
        {
            belvariaCanvas.Timer_Tick();
        }

        /// <summary>
        /// This function selects the style
        /// </summary>
        /// <param name="idStyle">identifier of the style</param>
        private void SetNCTStyle(int idStyle)
        {
            // Any exception is caught and only its message is kept in a local, so this method
            // never passes an error to its caller.
            try
            {
                StyleForm stylinfo = new StyleForm();
                stylinfo.SelectedStyle = idStyle;
            }
            catch (Exception exc)
            {
                string message = exc.Message;
            }
        }


        #region Event handlers
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// The channel settings from the constructor are applied again after base.OnLoad, and the
        /// form caption is taken from the canvas text.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Caption = belvariaCanvas.Text;
            Text = Caption;
            this.ServiceWindow = true;
            this.ChannelIndex = -1;
            this.MultiChannel = false;
            TimerEnabled = true;
        }

        /// <summary>
        /// When AutoDrawCaption is true the canvas text goes to Caption; otherwise it goes to the
        /// window Text.
        /// </summary>
        private void SetFormText()
        {
            if (AutoDrawCaption) Caption = belvariaCanvas.Text;
            else Text = belvariaCanvas.Text;
        }

        private void CanvasForm_EventFirstActivated(Control sender)
        {
            // Widening by one pixel and then restoring raises resize handling twice, with the
            // canvas already docked, and leaves the size as it was.
            Size = new Size(Size.Width + 1, Size.Height);
            Size = new Size(Size.Width - 1, Size.Height);
            // Subscribing before FirstActivated means any update the canvas raises during that
            // call still reaches the handler.
            belvariaCanvas.UpdateSoftKeyReq += BelvariaCanvas_UpdateSoftKeyReq;
            belvariaCanvas.FirstActivated();
            SetFormText();
        }

        /// <summary>
        /// Enabled states are copied from the settings each time. None clears both checks, Machine
        /// and Stock set only their own item's check, and any other value leaves the checks
        /// unchanged.
        /// </summary>
        void BelvariaCanvas_UpdateSoftKeyReq(Canvas.SoftKeyProps iSettings)
        {
            miCameraMach.Enabled = iSettings.Camera.MachEnabled;
            miCameraStock.Enabled = iSettings.Camera.StockEnabled;

            switch (iSettings.Camera.Selected)
            {
                case CameraBase.None:
                    if (miCameraMach.Checked) miCameraMach.Checked = false;
                    if (miCameraStock.Checked) miCameraStock.Checked = false;
                    break;
                case CameraBase.Machine:
                    miCameraMach.Checked = true;
                    break;
                case CameraBase.Stock:
                    miCameraStock.Checked = true;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Item_command
        private void MiExport_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based: 1 exports binary STL, 2 exports ASCII STL, and 3 (All
                // files) falls to the default branch and also exports binary. The boolean passed
                // to Cmd_ExportStock selects binary output.
                sd.Filter = "Binary stl (*.stl)|*.stl|ASCII stl (*.stl)|*.stl|All files (*.*)|*.*";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string filename = sd.FileName;
                    switch (sd.FilterIndex)
                    {
                        case 1://binary stl
                            this.belvariaCanvas.Cmd_ExportStock(filename, 0, true);
                            break;
                        case 2://ascii stl
                            this.belvariaCanvas.Cmd_ExportStock(filename, 0, false);
                            break;
                        default:
                            this.belvariaCanvas.Cmd_ExportStock(filename, 0, true);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MiExport_Command()
        {

        }


        /// <summary>
        /// Save dialog shared by export clicks; it is assigned in the constructor.
        /// </summary>
        FileDialogSaveNew sd;

        private void MiEditModel_Click(object sender, EventArgs e)
        {
            this.belvariaCanvas.ShowEditor();
        }
        private void miEditModel_Command()
        {

        }

        private void MiCameraMach_Click(object sender, EventArgs e)
        {
            // Selects the machine camera; the check marks are set later, when the canvas raises
            // its soft-key update.
            if (this.belvariaCanvas != null) this.belvariaCanvas.SetCamera(GarviNia.ModelHandling.ViewProps.CameraBase.Machine);
        }

        private void MiCameraStock_Click(object sender, EventArgs e)
        {
            if (this.belvariaCanvas != null) this.belvariaCanvas.SetCamera(GarviNia.ModelHandling.ViewProps.CameraBase.Stock);
        }

        #endregion

        /// <summary>
        /// The timer is stopped first so that no tick reaches the canvas while the form closes, and
        /// the handler added at first activation is removed here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            TimerEnabled = false;
            belvariaCanvas.UpdateSoftKeyReq -= BelvariaCanvas_UpdateSoftKeyReq;
            base.OnClosing(e);
        }

        /// <summary>
        /// Overridden with an empty body, so the base resize logic is not run for this form.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// The canvas is closed after the form has closed and before base cleanup.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.belvariaCanvas.Close();
            base.OnClosed(e);
        }

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base class dispose the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a main menu of nine top-level entries, with the two camera radio items under
        /// Camera. Both camera items start disabled until the first soft-key update enables them.
        /// mi_3 through mi_8 are command items with empty text and no handlers. Each Text is set
        /// after ApplyResources, so these literal strings replace any resource text. The
        /// first-activation handler is also registered here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanvasForm));
            this.miExport = new TelmeDor.VelretorMenuItem();
            this.miCamera = new TelmeDor.VelretorMenuItem();
            this.mi_3 = new TelmeDor.VelretorMenuItem();
            this.mi_4 = new TelmeDor.VelretorMenuItem();
            this.mi_5 = new TelmeDor.VelretorMenuItem();
            this.mi_6 = new TelmeDor.VelretorMenuItem();
            this.mi_7 = new TelmeDor.VelretorMenuItem();
            this.mi_8 = new TelmeDor.VelretorMenuItem();
            this.miEditModel = new TelmeDor.VelretorMenuItem();
            this.miCameraMach = new TelmeDor.VelretorMenuItem();
            this.miCameraStock = new TelmeDor.VelretorMenuItem();
            this.SuspendLayout();
            // 
            // mainMenuNCT
            // 
            this.mainMenuNCT.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miExport,
            this.miCamera,
            this.mi_3,
            this.mi_4,
            this.mi_5,
            this.mi_6,
            this.mi_7,
            this.mi_8,
            this.miEditModel});
            // 
            // miExport
            // 
            resources.ApplyResources(this.miExport, "miExport");
            this.miExport.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.miExport.Text = "Export Stock";
            this.miExport.Click += new System.EventHandler(this.MiExport_Click);
            this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiExport_Command);
            // 
            // miCamera
            // 
            resources.ApplyResources(this.miCamera, "miCamera");
            this.miCamera.Type = TelmeDor.VelretorMenuItem.tItemMode.submenu;
            this.miCamera.Text = "Camera";
            this.miCamera.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miCameraMach,
            this.miCameraStock});
            // 
            // miCameraMach
            // 
            resources.ApplyResources(this.miCameraMach, "miCameraMach");
            this.miCameraMach.Type = TelmeDor.VelretorMenuItem.tItemMode.radio;
            this.miCameraMach.Text = "Machine";
            this.miCameraMach.Click += new System.EventHandler(this.MiCameraMach_Click);
            this.miCameraMach.Enabled = false;
            // 
            // miCameraStock
            // 
            resources.ApplyResources(this.miCameraStock, "miCameraStock");
            this.miCameraStock.Type = TelmeDor.VelretorMenuItem.tItemMode.radio;
            this.miCameraStock.Text = "Stock";
            this.miCameraStock.Click += new System.EventHandler(this.MiCameraStock_Click);
            this.miCameraStock.Enabled = false;
            // 
            // mi_3
            // 
            resources.ApplyResources(this.mi_3, "mi_3");
            this.mi_3.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.mi_3.Text = "";
            // 
            // mi_4
            // 
            resources.ApplyResources(this.mi_4, "mi_4");
            this.mi_4.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.mi_4.Text = "";
            // 
            // mi_5
            // 
            resources.ApplyResources(this.mi_5, "mi_5");
            this.mi_5.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.mi_5.Text = "";
            // 
            // mi_6
            // 
            resources.ApplyResources(this.mi_6, "mi_6");
            this.mi_6.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.mi_6.Text = "";
            // 
            // mi_7
            // 
            resources.ApplyResources(this.mi_7, "mi_7");
            this.mi_7.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.mi_7.Text = "";
            // 
            // mi_8
            // 
            resources.ApplyResources(this.mi_8, "mi_8");
            this.mi_8.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.mi_8.Text = "";
            // 
            // miEditModel
            // 
            resources.ApplyResources(this.miEditModel, "miEditModel");
            this.miEditModel.Type = TelmeDor.VelretorMenuItem.tItemMode.command;
            this.miEditModel.Text = "Edit Model";
            this.miEditModel.Click += new System.EventHandler(this.MiEditModel_Click);
            this.miEditModel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miEditModel_Command);
            // 
            // CanvasForm
            // 
            this.EventFirstActivated += new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(this.CanvasForm_EventFirstActivated);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "CanvasForm";
            this.Text = "CanvasForm";
            this.ResumeLayout(false);

        }
    }
}
