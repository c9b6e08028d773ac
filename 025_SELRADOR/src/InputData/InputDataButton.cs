/*
 * Describes a button input of a panel: its label, text, width, help and back image or colour, with
 * no NC word of its own. Changes to the image or colour are raised as events so that a shown
 * control can follow them. A click, whether from the control or from code, is raised again with
 * this data as sender.
 */
using System;
using System.Drawing;

namespace SELRADOR.InputData
{
    /// <summary>
    /// A button input of a panel (tool select, teach, contour element): no NC word, only a click
    /// </summary>
    public class InputDataButton : InputDataBase
    {
        public delegate void BtnBackImgChangedEvent(object sender, EventArgs e);
        public delegate void BtnBackColorChangedEvent(object sender, EventArgs e);

        public string BtnText;
        public int BtnWidth;
        private string btnBackImage = "";
        private Color btnBackColor = Color.Transparent;

        /// <summary>
        /// Width 0: InputCtrlButton turns a width of 0 or less into 100 px.
        /// </summary>
        public InputDataButton(string iAddress, string iLabel, string iBtnText, string iPicture, string iHelpText)
            : this(iAddress, iLabel, iBtnText, iPicture, iHelpText, 0)
        {
        }

        public InputDataButton(string iAddress, string iLabel, string iBtnText, string iPicture, string iHelpText, int iBtnWidth)
        {
            Address = iAddress;
            LabelText = iLabel;
            BtnText = iBtnText;
            HelpImage = iPicture;
            HelpTxt = iHelpText;
            BtnWidth = iBtnWidth;
            // A button is not an address word and belongs to no comment tag.
            LinkType = eLinkType.NCNOTDirectAddress;
            TagType = eTagType.None;
        }

        public string BtnBackImage
        {
            get { return btnBackImage; }
            set
            {
                // Raised on every set, even when the value is the same.
                btnBackImage = value;
                if (BtnBackImgChangeValue != null) BtnBackImgChangeValue(this, new EventArgs());
            }
        }

        public Color BtnBackColor
        {
            get { return btnBackColor; }
            set
            {
                btnBackColor = value;
                if (BtnBackColorChangeValue != null) BtnBackColorChangeValue(this, new EventArgs());
            }
        }

        /// <summary>
        /// Empty whatever NCValue holds, so the button never adds to the NC text.
        /// </summary>
        public override string NCWord { get { return ""; } }

        public event BtnBackImgChangedEvent BtnBackImgChangeValue;
        public event BtnBackColorChangedEvent BtnBackColorChangeValue;

        /// <summary>
        /// The control was clicked
        /// </summary>
        public void CtrlInputBtnClick(object sender, EventArgs e)
        {
            // The control's sender is replaced by this data object.
            InputBtnClickEventFire(this, e);
        }

        /// <summary>
        /// Clicks the button from code
        /// </summary>
        public void ClickBtnClick()
        {
            InputBtnClickEventFire(this, new EventArgs());
        }
    }
}
