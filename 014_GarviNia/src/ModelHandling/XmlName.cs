namespace GarviNia.ModelHandling
{
  /// <summary>
  /// Token names
  /// </summary>
  public class XmlName
  {
    /// <summary>
    /// Split character in node name
    /// </summary>
    public const char Split = '_';

    /// <summary>
    /// Controller Axis node name
    /// </summary>
    public const string ServoAxis = "A";

    /// <summary>
    /// PLC Axis node name
    /// </summary>
    public const string PLCAxis = "PLCPOS";

    /// <summary>
    /// Minimum maximum node name
    /// </summary>
    public const string PLCMinMax = "PLCA";

    /// <summary>
    /// Spindle name
    /// </summary>
    public const string Spindle = "SC";

    /// <summary>
    /// Spindle transformation name
    /// </summary>
    public const string M4 = "M4";

    /// <summary>
    /// Axis negation name
    /// </summary>
    public const char Negate = 'N';

    /// <summary>
    /// Dot character
    /// </summary>
    public const char Dot = '.';

    /// <summary>
    /// M character
    /// </summary>
    public const char M = 'M';

    /// <summary>
    /// Channel name
    /// </summary>
    public const string Channel = "CH";

    /// <summary>
    /// PLC name
    /// </summary>
    public const string PLC = "PLC";

    public const string StockNr = "P";

    public const string Tool = "Tool";

    public const string Holder = "Holder";

    public const string ToolHolder = "ToolHolder";

    public const string TurretPlace = "T";

    /// <summary>
    /// arbor file name
    /// </summary>
    public const string ArborFile = "arbor.stl";

    /// <summary>
    /// holder file name
    /// </summary>
    public const string HolderFile = "holder.stl";

    /// <summary>
    /// shaft file name
    /// </summary>
    public const string ShaftFile = "shaft.stl";

    //Machine Part
    public const string MeasProbeMain = "TransMeas";

    /// <summary>
    /// Tool measurement probe name
    /// </summary>
    public const string ToolMeasProbe = "ToolMeasProbe";

    /// <summary>
    /// measurement probe name
    /// </summary>
    public const string MeasProbe = "MeasProbe";

    /// <summary>
    /// measurement input name
    /// </summary>
    public const char MeasInput = 'P';

    /// <summary>
    /// chuck object nodename
    /// </summary>
    public const string Chuck = "TransChuck";

    /// <summary>
    /// head main translation node name
    /// </summary>
    public const string HeadMain = "TransHead";

    /// <summary>
    /// head item node name
    /// </summary>
    public const string HeadItem = "Head";

    ///<summary>
    /// head last node name
    ///</summary>
    public const string HeadLast = "HeadLastLink";

    ///<summary>
    /// head spindle node name
    ///</summary>
    public const string HeadSpindle = "Spindle";

    ///<summary>
    /// Name of default node
    ///</summary>
    public const string HeadDefault = "Default";

    ///<summary>
    /// Name of housing node
    ///</summary>
    public const string Housing = "Housing";

    ///<summary>
    /// Name of rotary table node
    ///</summary>
    public const string RotaryTable = "TransRotTable";

    //general...

    ///<summary>
    /// visibility attached to node name
    ///</summary>
    public const string Visibility = "Vis";

    ///<summary>
    /// model extension
    ///</summary>
    public const string ModelExt = ".stl";
  }
}
