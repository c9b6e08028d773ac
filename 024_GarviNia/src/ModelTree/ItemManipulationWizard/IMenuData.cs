namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// The data that a wizard path (menu) edits: addition, reference or measurement data
    /// </summary>
    public interface IMenuData
    {
    }
}
