using System;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// Used as a data interface class for fill in lists specificity for the Ecat parameters
    /// </summary>
    public class ExtListItem
    {
        /// <summary>
        /// Gets and sets the text to be used in the list 
        /// </summary>
        public String Text { get; set; }
        /// <summary>
        /// Gets and sets the extra data code
        /// </summary>
        public Int32 ExtraDataCode { get; set; }
        /// <summary>
        /// Short description of the object
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Text display for object as read
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return Text;
        }
    }
}
