namespace MelbeDor
{
    public partial class LadderDiagramCtrl
    {
        /// <summary>The project the diagram belongs to.</summary>
        public PlcProgram PlcProgram;
    }
}
