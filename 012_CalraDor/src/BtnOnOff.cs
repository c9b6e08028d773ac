using System;
using System.ComponentModel;

namespace CalraDor
{
    /// <summary>
    /// On/off button: a click switches it, when on it stays down and shows OnText.
    /// </summary>
    public class BtnOnOff : Btn
    {
        private bool fOn;
        private string offText = "";
        private string onText = "";
        private bool fStaySecDown;

        public BtnOnOff()
        {
        }

        public BtnOnOff(IContainer container) : base(container)
        {
        }

        /// <summary>The button is switched on.</summary>
        public bool On
        {
            get { return fOn; }
            set
            {
                if (fOn != value)
                {
                    fOn = value;
                    StayDown = value;
                    SetOnText();
                }
            }
        }

        /// <summary>Text while the button is on (empty: the same text).</summary>
        public string OnText
        {
            get { return onText; }
            set { onText = value; SetOnText(); }
        }

        /// <summary>The second image stays drawn as pressed too.</summary>
        public bool StaySecDown
        {
            get { return fStaySecDown; }
            set { fStaySecDown = value; Invalidate(); }
        }

        private void SetOnText()
        {
            if (onText == null || onText.Length == 0)
                return;
            if (fOn)
            {
                if (Text != onText)
                    offText = Text;
                Text = onText;
            }
            else if (Text == onText)
                Text = offText;
        }

        protected override void OnClick(EventArgs e)
        {
            On = !fOn;
            base.OnClick(e);
        }
    }
}
