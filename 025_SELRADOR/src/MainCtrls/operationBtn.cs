/*
 * A flat image button for one operation, built in one of three ways: from an enum id, from a
 * string id with its image scaled to the button, or bound to a SubOpDataBase panel. For a bound
 * panel the icon is loaded from resources by the panel's icon name, and the panel's image-change
 * event is raised again with this button as sender. SetIcon picks the bitmap from the enabled and
 * validated flags. myDispose detaches from the panel and needs a bound panel.
 */
using SELRADOR.InputData;
using SELRADOR.Operations;
using SELRADOR.SubOpData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SELRADOR.MainCtrls
{
    public class OperationBtn : myButtonBase
    {

        /// <summary>
        /// Backing delegate for ImageChangedValue, invoked by ImageChangedEventFire.
        /// </summary>
        private SubOpDataBase.ImageChangedEvent _ImageChangedEvent;

        private IContainer components;


        /// <summary>
        /// Helper used to scale the image in the string-id constructor.
        /// </summary>
        private lorletoCommons graph = new lorletoCommons();
        public SubOpDataBase myInputPanel { get; }
        public Type GenerateOprType { get;}
		public string IdNCCode { get; }



		public OperationBtn()
        {
            InitializeComponent();
        }
        public OperationBtn(Enum id, Type iGenerateType, Image img, EventHandler ClickHandler)
        {
            // The enum id is kept as its name string.
            IdNCCode = id.ToString();
            GenerateOprType = iGenerateType;
            InitializeComponent();
            this.BackgroundImage = img;
            this.Click += ClickHandler;
        }
        public OperationBtn(string id, Type iGenerateType, Image img, bool visible, EventHandler ClickHandler)
        {
            IdNCCode = id;
            GenerateOprType = iGenerateType;
            InitializeComponent();
            this.Visible = visible;
            // Scaled after InitializeComponent, so the image matches the 60 x 60 default size.
            this.BackgroundImage = graph.SetImageSize(img, this.Width, this.Height);
            this.Click += ClickHandler;
        }


        public OperationBtn(SubOpDataBase iPanel, EventHandler ClickHandler,int w,int h)
        {
            InitializeComponent();
            System.Resources.ResourceManager rs = Resources.ResourceManager;
            myInputPanel = iPanel;
            // The panel's icon name is looked up in the resources and cast to Bitmap.
            this.BackgroundImage = (Image)(Bitmap)rs.GetObject(myInputPanel.MyIcon);
            // Applied after InitializeComponent; the 30 to 70 size limits still bound w and h.
            this.Width = w;
            this.Height = h;
            this.Click += ClickHandler;
            myInputPanel.ImageChangedValue += MyInputPanel_ImageChangedValue;


        }
        private void MyInputPanel_ImageChangedValue(object sender, EventArgs e, string iNewIcon, bool iInputEnabled, bool iValidated)
        {
            ImageChangedEventFire(iNewIcon, iInputEnabled, iValidated);
        }
        /// <summary>
        /// Disabled input always shows the inactive icon; enabled input shows the failed icon until
        /// validated, then the normal one.
        /// </summary>
        public void SetIcon(SubOpGeneratedBitmaps.GenBitmaps genBitMaps, bool iInputEnabled, bool iValidated)
        {
            Bitmap tmpBmp = null;
            if (iInputEnabled)
            {
                if (!iValidated)
                    tmpBmp = genBitMaps.GetFailedIcon();
                else
                    tmpBmp = genBitMaps.GetIcon();
            }
            else
                tmpBmp = genBitMaps.GetInactiveICon();
            BackgroundImage = tmpBmp;

        }


        public event SubOpDataBase.ImageChangedEvent ImageChangedValue
        {
            add
            {
                _ImageChangedEvent += value;
            }
            remove
            {
                _ImageChangedEvent -= value;
            }
        }

        /// <summary>
        /// Fired only when a handler is attached.
        /// </summary>
        public void ImageChangedEventFire(string iNewIcon, bool iInputEnabled, bool iValidated)
        {
            if (_ImageChangedEvent != null)
            {
                _ImageChangedEvent(this, new EventArgs(), iNewIcon, iInputEnabled, iValidated);
            }
        }



        /// <summary>
        /// Without a bound panel the getter gives false and the setter does nothing.
        /// </summary>
        public bool InputVisible
        {
            get
            {
                
                if (myInputPanel == null)
                    return false;
                else
                    return myInputPanel.Visible;
            }
            set
            {
                if (myInputPanel != null)
                    myInputPanel.Visible = value;
            }
        }
        
        /// <summary>
        /// Only for buttons made with a panel; for the others myInputPanel is null.
        /// </summary>
        public void myDispose()
        {
            myInputPanel.ImageChangedValue -= MyInputPanel_ImageChangedValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Flat, borderless button with a zoomed background image, 60 x 60, limited to 30 to 70 px.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OperationBtn
            // 
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = FlatStyle.Flat;
            this.Font = new Font("Open Sans Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.MaximumSize = new Size(70, 70);
            this.MinimumSize = new Size(30, 30);
            this.Size = new Size(60, 60);
            this.ResumeLayout(false);
        }


    }
}
