namespace SyroNex
{
    /// <summary>Answer of MacroVariables.GetSysByName/GetSysByVal: 1 = the variable exists (as the Get*Var calls answer 1).</summary>
    public enum eVariableMode
    {
        VAR_Exist = 1
    }

    /// <summary>Bit of a variable's null/status byte: bit 0 = null (as MacroVariables.sMacroVar.Status).</summary>
    public enum eVariableBitNull
    {
        nim = 0
    }

    /// <summary>Bit of a variable's null/status byte: bit 1 = incremental, shown with an "I" (as MacroVariables.sMacroVar.Status).</summary>
    public enum eVariableBitText
    {
        str = 1
    }
}

namespace SyroNex
{
    /// <summary>Message numbers of the C# side: PopupError = 902, the number the other variable pages send with "Var: " + error.</summary>
    public enum AlarmMessageCSharp
    {
        PopupError = 902
    }
}
