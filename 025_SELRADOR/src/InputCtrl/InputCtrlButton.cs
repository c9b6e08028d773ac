/*
 * Shows a button input: the inherited label on the left and a flat button on the right, whose
 * text, width, colour and resource image can be set. A click on the button or on the label is
 * raised through the base events with the control as sender. DataBtnBackImgChanged and
 * DataBtnBackColorChanged copy the image and colour from an InputDataButton when it reports a
 * change. On resize the button keeps to the right edge and the label takes the remaining width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELRADOR.InputCtrl
{
    /// <summary>
    /// The control of an InputDataButton: the label and a button (text, back image or colour)
    /// </summary>
    public class InputCtrlButton : InputCtrlBase
    {
        private readonly Button button1;
        private string btnBackImage;

        /// <summary>
        /// Empty address, label, text and image, with the default width and a visible label.
        /// </summary>
        public InputCtrlButton() : this("", "", "", "", false)
        {
        }

        public InputCtrlButton(string iAddress, string iLabel, string iBtnText, string iBtnBackImage, bool iMinimalSize)
            : this(iAddress, iLabel, iBtnText, 0, iBtnBackImage, iMinimalSize, true)
        {
        }

        /// <summary>
        /// A width of 0 or less gives a 100 px button, placed at x 178 beside the 170 px label.
        /// </summary>
        public InputCtrlButton(string iAddress, string iLabel, string iBtnText, int iBtnWidth, string iBtnBackImage, bool iMinimalSize, bool iLabelTextVisible)
        {
            button1 = new Button();
            button1.Name = "button1";
            button1.FlatStyle = FlatStyle.Flat;
            button1.Size = new Size(iBtnWidth > 0 ? iBtnWidth : 100, 30);
            button1.Location = new Point(178, 1);
            // The button's own sender is replaced by this control, so listeners see the
            // InputCtrlButton.
            button1.Click += (s, e) => InputBtnClickEventFire(this, e);
            label1.MouseClick += (s, e) => InputLblClickEventFire();
            Controls.Add(button1);
            Size = new Size(280, 32);
            Address = iAddress;
            LabelText = iLabel;
            BtnText = iBtnText;
            BtnBackImage = iBtnBackImage;
            MinimalSize = iMinimalSize;
            LabelTextVisible = iLabelTextVisible;
        }

        public string BtnText { get { return button1.Text; } set { button1.Text = value; } }
        public int BtnWidth { get { return button1.Width; } set { button1.Width = value; } }
        public Color BtnBackColor { get { return button1.BackColor; } set { button1.BackColor = value; } }
        public Color BtnInactiveBackColor { get; set; }

        /// <summary>
        /// Name of the image (Properties.Resources) shown on the button; null or empty: none
        /// </summary>
        public string BtnBackImage
        {
            get { return btnBackImage; }
            set
            {
                btnBackImage = value;
                // The trimmed name is looked up in the resources; a missing name or a resource
                // that is not an Image leaves the button without an image, while the untrimmed
                // name is what is stored.
                button1.BackgroundImage = string.IsNullOrEmpty(value) ? null : Properties.Resources.ResourceManager.GetObject(value.Trim()) as Image;
                button1.BackgroundImageLayout = ImageLayout.Zoom;
            }
        }

        public override bool LabelTextVisible
        {
            get { return label1.Visible; }
            set
            {
                label1.Visible = value;
                // With the label hidden, the button moves to the label's x, which is 0 here, and
                // keeps its vertical position; showing the label again moves the button back only
                // on the next resize.
                if (!value) button1.Location = new Point(label1.Location.X, button1.Location.Y);
            }
        }

        protected override void InputCtrlBase_SizeChanged(object sender, EventArgs e)
        {
            // button1 is still null while the base constructor runs. Example: a width of 280 and a
            // 100 px button put the button at 280 - 100 - 2 = 178 and make the label 178 - 0 - 2 =
            // 176 wide.
            if (button1 != null && label1.Visible)
            {
                button1.Location = new Point(Width - button1.Width - GapBeetweenControls, button1.Location.Y);
                label1.Width = button1.Location.X - label1.Location.X - GapBeetweenControls;
            }
        }

        /// <summary>
        /// Clicks the button from code
        /// </summary>
        public void ClickBtnClick()
        {
            // Raises the same event that a real click does, with this control as sender and empty
            // args.
            InputBtnClickEventFire(this, new EventArgs());
        }

        public void DataBtnBackImgChanged(object sender, EventArgs e)
        {
            // Takes the image name from the data that raised the change; other senders are
            // ignored.
            InputData.InputDataButton data = sender as InputData.InputDataButton;
            if (data != null) BtnBackImage = data.BtnBackImage;
        }

        public void DataBtnBackColorChanged(object sender, EventArgs e)
        {
            InputData.InputDataButton data = sender as InputData.InputDataButton;
            if (data != null) BtnBackColor = data.BtnBackColor;
        }
    }
}
