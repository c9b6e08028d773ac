/*
 * Holds two file names, MachFileName and EditSubtreeFile, each starting as an empty string.
 */
namespace GarviNia.ModelTree.DataHandling
{
    public class MachModelFiles
    {
        public string MachFileName { get; set; } = "";
        public string EditSubtreeFile { get; set; } = "";
        public MachModelFiles() { }

    }
}
