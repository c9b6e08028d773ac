/*
 * Holds two file-name strings, both initialized empty rather than left null.
 */
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.DataHandling
{
    public class MachModelFiles
    {
        public string MachFileName { get; set; } = "";
        public string EditSubtreeFile { get; set; } = "";
    }

}
