using System.Linq;

namespace GarviNia.ModelTree.ItemManipulation
{
    /// <summary>
    /// Can be used to set the font size from outside the object. May be useful when triggering zoom operations.
    /// </summary>
    public interface IEditorControl
    {
        /// <summary>
        /// sets the generel font size
        /// </summary>
        double FontSizeM
        {
            // This is write-only, so implementers apply the size at once and callers cannot read
            // it back.
            set;
        }
    }
}
