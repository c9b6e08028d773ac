namespace SELRADOR
{
    /// <summary>
    /// The cycle macros of turning controls, installed like those of ResourceMacro
    /// (ResourceMacroTurn.resx beside it; the macro files did not come with the code, it holds none)
    /// </summary>
    internal class ResourceMacroTurn
    {
    }
}
