namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Defines the current status of a part of the sequential chart that is to be displayed on the UI
    /// </summary>
    public enum eSeqState       {Unknown = 0, Available = 1, Open = 2, Locked = 3, Completed = 4, Hidden = 5}

    /// <summary>
    /// Defines the current status of the progress in the current step of the sequential chart related to eSeqState
    /// </summary>
    public enum eProgressState  {Unknown = 0, Inactive = 1, Active = 2, Invalid = 3, Valid = 4}

    /// <summary>
    /// Represents the intent of the EventValidity-Event
    /// </summary>
    public enum eOperation      {None = 0, ChangeEnabled = 1, Next = 2, Back = 3, ItemSelected = 4}

    /// <summary>
    /// Defines all possible paths in the sequential chart
    /// </summary>
    public enum ePath           {None = 0, AddElement = 1, Reference = 2, SetFrame = 3, Measure = 4, SwapSTL = 5, ExecuteMeasurement = 6, SubtreeMeasurement = 7, JointSetGen = 8, JointSetRot = 9}
}
