using SELRADOR.InputCtrl;
using System;

namespace SELRADOR.InputData
{
    /// <summary>
    /// Is used for inputs which are rpresented as comboboxes, class represents single item rows
    /// </summary>
    public class ComboListItemBase
    {
        /// <summary>
        /// Is used for inputs which are rpresented as comboboxes, class represents single item rows
        /// </summary>
        /// <param name="iText">Item describtion text(for renrering into combobox control)</param>
        /// <param name="iNCVal">Value for g-code</param>
        /// <param name="iIsMainGcode"></param>
        /// <param name="iHelpImg"></param>
        /// <param name="iHelpText"></param>
        /// <summary>
        /// An item without help whose value is its NC word (main G code), so the choice is saved
        /// and read back with the operation
        /// </summary>
        /// <summary>
        /// An item with a help image and no help text
        /// </summary>
        public ComboListItemBase(string iText, object iNCVal, bool iIsMainGcode, string iHelpImg)
            : this(iText, iNCVal, iIsMainGcode, iHelpImg, "")
        {
        }

        public ComboListItemBase(string iText, object iNCVal)
            : this(iText, iNCVal, true, "", "")
        {
        }

        public ComboListItemBase(string iText, object iNCVal, bool iIsMainGcode, string iHelpImg, string iHelpText)
        {
            // Val and IsMainGcode are fixed here. Only the text and help entries can change later.
            Val = iNCVal;
            this.Text = iText;
            this.IsMainGcode = iIsMainGcode;
            this.HelpImg = iHelpImg;
            this.HelpText = iHelpText;
        }

        /// <summary>
        /// When item is main gcode address, used when you have two values for work with i.e. Data.KERF == Kerf mode active/inactive
        /// </summary>
        public bool IsMainGcode { get; }

        /// <summary>
        /// Value (may not be text, Type is not string)
        /// </summary>
        public object Val { get; }

        /// <summary>
        /// Item describtion text(for renrering into combobox control)
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Help image, visible on screen
        /// </summary>
        public string HelpImg { get; set; }
        /// <summary>
        /// Help text, visible im tooltipw
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// Type of value
        /// </summary>
        public Type ValueType {
            get {
                // Type.Missing is not a Type, so the cast yields null. Callers get null when Val
                // is null.
                if (Val != null) {
                    return Val.GetType();
                }
                return Type.Missing as Type;
            }
        }

        /// <summary>
        /// Returns item describtion text(for renrering into combobox control)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The combo box shows this text, so an item with a null Text shows as an empty row.
            return Text;
        }
    }
}
