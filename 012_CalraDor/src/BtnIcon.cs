using System.ComponentModel;

namespace CalraDor
{
    /// <summary>
    /// Icon button: a Btn whose image is drawn as it is (not stretched), transparent.
    /// </summary>
    public class BtnIcon : Btn
    {
        public BtnIcon()
        {
            ButtonLikeProp();
        }

        public BtnIcon(IContainer container) : base(container)
        {
            ButtonLikeProp();
        }
    }
}
