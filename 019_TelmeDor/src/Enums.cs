/*
 * Enumerations shared by the controls and the screens: message box buttons/icons/results, the
 * kind of a screen (FormClassEnum, by which screens ask the main window for each other),
 * alignments, DataListView cell types, DataButtons states and the button click sound mode.
 */
namespace TelmeDor
{
    public enum VELRETORDialogResult
    {
        None, OK, Cancel, Abort, Retry, Ignore, Yes, No, YesToAll, NoToAll, TryAgain, Continue,
    }

    public enum VELRETORMessageBoxButtons
    {
        OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel, YesNoAllCancel, YesNoYesToAllNoToAll, CancelTryAgainContinue,
    }

    public enum VELRETORMessageBoxIcon
    {
        None, Hand, Question, Exclamation, Asterisk, Stop, Error, Warning, Information,
    }

    public enum VELRETORMessageBoxDefaultButton
    {
        Button1, Button2, Button3,
    }

    /// <summary>Kind of a screen; the main window maps each value to the screen it opens.</summary>
    public enum FormClassEnum
    {
        None,
        Canvas,
        CanvasN,
        DataBlock,
        Editor,
        FCount,
        FTTimers,
        FToolTimer,
        FormVarPla,
        Graphic,
        History,
        LazerConverter,
        MachineGraphic,
        NCTFormClass16,
        Nct3D,
        Normal,
        O,
        OperationListForm,
        Processing,
        R500,
        RunPageRight,
        ScriptEditor,
        ServiceIOTest,
        SimpleToolTable,
        Strobe,
        SymIOTestFull,
        TOOL_CARTRIDGE_MANAGEMENT,
        ToolCartridge,
        VarArbitrary,
        WOffTable,
        Woffsets,
        formToffMillTable,
        lorleTo,
        lorleToSimulation3,
        myNCTDXFExportInformation,
        turn2,
        turn3,
    }

    public enum TextAlignH
    {
        Left, Center, Right,
        Middle = Center,
    }

    /// <summary>The drawing planes of the graphics, by their G code: G17 XY, G18 XZ, G19 YZ.</summary>
    public enum TGrPlane { XY = 17, XZ = 18, YZ = 19 }

    public enum VerticalAlignment
    {
        Top, Center, Bottom,
    }

    /// <summary>Kind of a DataListView cell.</summary>
    public enum CellType
    {
        Text, TextBox, ComboBox, CheckBox, CheckLabel,
        /// <summary>The cell shows the text of its column's ComboList entry (a list of named values).</summary>
        ComboList,
        /// <summary>A layer name: shown as text. A whole number: edited in the text box (the screen validates it).</summary>
        LatheLayerName = Text, IntegerNumeric = TextBox,
        /// <summary>The pallet screens' names (008): a validated value and a number are edited in the text box.</summary>
        TextBoxValidate = TextBox, Number = TextBox,
    }

    public enum DataButtonState
    {
        ButtonUp, ButtonDown, ButtonDownMiddle,
    }

    /// <summary>When a button plays its click sound.</summary>
    public enum AudioByClick
    {
        Down, Up, Both,
    }
}
