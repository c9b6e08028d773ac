/*
 * Plain data carriers for the visualizer: camera view points, lathe and mill tool records, a
 * holder with one record of each plus a type tag, and STL shape descriptors. The tool records'
 * copy constructors and op_Assign copy every field into a new object, while the holder's copy
 * constructor shares its two records. The STL descriptor keeps color, matrix and transparency
 * locally. Only a color write with a shape id above zero, and ChangeTransparency, go to the native
 * scene.
 */
using System;

namespace GLVisualizerNET {

/// <summary>
/// The constructor sets nothing, so cameraMatrix and Name stay null and the numbers stay zero until
/// they are assigned.
/// </summary>
public class ViewPointNET {
	public int cameraID;
	public Matrix4 cameraMatrix;
	public String Name;
	public ProjectionTypeNET projection;
	public int nodeID;
	public double speed;

	public ViewPointNET() {
	}
}


public class ToolDataLatheNET {

    //--------------------------------------------
    public int chIndex;
    public int offsetIndex;
    //--------------------------------------------
    // field of struct ToolData

    public eSolidToolDirNET oToolDir;  // LEFT    0, RIGHT   1   see enum eSolidToolDirNET
    public int oToolSubType;  // 0 wegkugel, 1 Spitze, 2 Plan, 3 Abstech, 

    public double oThickness;  // tool thickness	12.7
    public double oDiameter;  // tool diameter	30.
    public double oRadius;  // tool nose radius	2

    public float offsFormTurn;
    public double oFormAngle;  // cutting angle	 45.
    public double oCutWidth;  // cutting width	12.7 
    public double oCutLength;  // extra turning length (3.) 
    public double oExtraC;  // helpparam C      
    public double oExtraD;  // helpparam D      
    public double oExtraE;  // helpparam E      
    // vorerst nicht benutzen :
    public double valXgeo;  // x value ?	0.
    public double valYgeo;	   // y value ?	0.
    public double valZgeo;	   // z value ?	0.
    public double valXwr;     // WearX
    public double valYwr;	// WearY
    public double valZwr;	  // WearZ
    public double valRwr;  // WearRad

    public sbyte Qval;
    // für die DYD
    public eToolHolderTypeNET oHolderType;  // HSK klassische Aufnahme, MAX, CTH, SK
    public double oArborShaftLengthA;
    public double oHolderHeight;
    public double oHolderLength;
    public double oArborLengthB;
    public double oShaftWidthC;
    public double oArborWidthD;
    public double oArborChamferLengthE;
    public double oArborChamferWidthF;
    public double oArborAngleG;
    public double oArborOverLengthH;
    public double oArborOverWidthI;
    public eInsertNET Insert;

    // Konstruktor ToolData  
  public ToolDataLatheNET(ToolDataLatheNET rhs) {
    // Copies every field one by one, including the enum fields and Insert.
    chIndex = rhs.chIndex;
    offsetIndex = rhs.offsetIndex;
    oToolDir = rhs.oToolDir;
    oToolSubType = rhs.oToolSubType;
    oThickness = rhs.oThickness;
    oDiameter = rhs.oDiameter;
    oRadius = rhs.oRadius;
    offsFormTurn = rhs.offsFormTurn;
    oFormAngle = rhs.oFormAngle;
    oCutWidth = rhs.oCutWidth;
    oCutLength = rhs.oCutLength;
    oExtraC = rhs.oExtraC;
    oExtraD = rhs.oExtraD;
    oExtraE = rhs.oExtraE;
    valXgeo = rhs.valXgeo;
    valYgeo = rhs.valYgeo;
    valZgeo = rhs.valZgeo;
    valXwr = rhs.valXwr;
    valYwr = rhs.valYwr;
    valZwr = rhs.valZwr;
    valRwr = rhs.valRwr;
    Qval = rhs.Qval;
    oHolderType = rhs.oHolderType;
    oArborShaftLengthA = rhs.oArborShaftLengthA;
    oHolderHeight = rhs.oHolderHeight;
    oHolderLength = rhs.oHolderLength;
    oArborLengthB = rhs.oArborLengthB;
    oShaftWidthC = rhs.oShaftWidthC;
    oArborWidthD = rhs.oArborWidthD;
    oArborChamferLengthE = rhs.oArborChamferLengthE;
    oArborChamferWidthF = rhs.oArborChamferWidthF;
    oArborAngleG = rhs.oArborAngleG;
    oArborOverLengthH = rhs.oArborOverLengthH;
    oArborOverWidthI = rhs.oArborOverWidthI;
    Insert = rhs.Insert;
  }
  /// <summary>
  /// Leaves all fields at their zero defaults, which for the enums is the member with value 0.
  /// </summary>
  public ToolDataLatheNET() {
  }

  // Zuweisungsoperator ToolData
  public void op_Assign(ref ToolDataLatheNET a, ToolDataLatheNET tl)
  {
    // The instance this is called on is not used; the caller's variable is replaced by a new copy
    // of tl, so later changes to tl do not reach it.
    a = new ToolDataLatheNET(tl);
  }

};


// ToolData für Fraesen
// ----------------------------------------------------------
public class ToolDataMillNET {

  public int chIndex;
  public double oToolNoseRad;    // TOOL NOSE RADIUS
  public double oCutLength;      // CUTTING LENGTH
  public double oDrillAngle;     // DRILLING	ANGLE, 180 for cylindrical cutter
  public double oToolNoseRadWear;  // TOOL NOSE RADIUS WEAR, ! only for NC-programming, no additional offset
  public double oShankDiam;      // TOOL DIAMETER, SHANK DIAMETER
  public double oLGeom;          // LENGTH GEOMETRY 
  public double oLWear;          // LENGTH WEAR, ! only for NC-programming, no additional offset
  public double oRGeom;          // RADIUS GEOMETRY 
  public double oRWear;		      // RADIUS WEAR,  ! only for NC-programming, no additional offset
  public sbyte oQValue;          // TOOL NOSE ORIENTATION 
  public int oNumbOfCuttingEdges;	 // Anzahl der Schneiden
   // Konstruktor ToolData 
  public ToolDataMillNET( ToolDataMillNET rhs ) {
    // Copies every field one by one into the new record.
    chIndex = rhs.chIndex;
    oToolNoseRad = rhs.oToolNoseRad;
    oCutLength = rhs.oCutLength;
    oDrillAngle = rhs.oDrillAngle;
    oToolNoseRadWear = rhs.oToolNoseRadWear;
    oShankDiam = rhs.oShankDiam;
    oLGeom = rhs.oLGeom;
    oLWear = rhs.oLWear;
    oRGeom = rhs.oRGeom;
    oRWear = rhs.oRWear;
    oQValue = rhs.oQValue;
    oNumbOfCuttingEdges = rhs.oNumbOfCuttingEdges;
  }
  public ToolDataMillNET() {

  }
  // Zuweisungsoperator ToolData
  public void op_Assign(ref ToolDataMillNET a, ToolDataMillNET td)
  {
    // As in the lathe record, this replaces the caller's variable with an independent copy of td.
    a = new ToolDataMillNET(td);
  }
};


public class uToolDataNET {
  public eSolidToolTypeNET ToolType; // See enum eSolidToolType
  public ToolDataMillNET tdm;
  public ToolDataLatheNET tdl;
  /// <summary>
  /// Unlike the record copy constructors, this one shares the tdm and tdl objects with rhs, so
  /// editing a record through the copy also changes rhs.
  /// </summary>
  public uToolDataNET(uToolDataNET rhs )
  {
    ToolType = rhs.ToolType;
    tdm = rhs.tdm;
    tdl = rhs.tdl;
  }
  public uToolDataNET()
  {
    // Both records are allocated, so either one can be filled whatever ToolType says; ToolType
    // keeps its zero value.
    tdm = new ToolDataMillNET();
    tdl = new ToolDataLatheNET();
  }
};


public partial class STL_GEOM_NET_2 {
  /// <summary>
  /// The id is set before STL_Color, so with an id above zero the color setter takes the scene
  /// branch and does not write m_STL_Color; with an id of 0 or below the color is stored locally.
  /// </summary>
  public STL_GEOM_NET_2(int id, String path) {
		m_STL_Shape_ID = id;
		m_STL_Path = path;
		STL_Color = System.Drawing.Color.Gray;
		m_STL_Mx = new matH4();
		m_STL_Transparency = 0.0;
	}
	public STL_GEOM_NET_2() {
		// Because the id is -1 here, the following STL_Color assignment only stores the color
		// locally.
		m_STL_Shape_ID = -1;// Ermöglicht spätere Initialisierung der id
		m_STL_Path = "";
		STL_Color = System.Drawing.Color.Gray;// default Defintionsfarbe
		m_STL_Mx = new matH4();// default Einheitsmatrix
		m_STL_Transparency = 0.0; // Ermöglicht spätere Initialisierung der transparency
	}// init with undefined values; NO ERROR

	/// <summary>
	/// The constructors overwrite this initializer.
	/// </summary>
	private int m_STL_Shape_ID = -1;

	private String m_STL_Path;
	private System.Drawing.Color m_STL_Color;      // initial default color, if inside stl given
	private matH4 m_STL_Mx;              // initial default matrix (identity matrix)
	private double m_STL_Transparency;    // initial default

	public int STL_Shape_ID
	{
		get { return m_STL_Shape_ID; }
		set { m_STL_Shape_ID = value; }
	}

	public String STL_Path
	{
		get { return m_STL_Path; }
		set { m_STL_Path = value; }
	}

	public System.Drawing.Color STL_Color
	{
		get { return m_STL_Color; }
		set {
			// Any id of 0 or below, not just -1, is treated as not placed in the scene.
			if (this.m_STL_Shape_ID <=0) // id is invalid, no setting in the scene
				m_STL_Color = value;
			else
				ChangeSTLColor(value); // set new color in STL component in the scene
		}
	}

	public matH4 STL_Mx
	{
		get { 
				           return m_STL_Mx; 
		             }
		set { 
				// Only the field is stored; no native call is made, so the scene is not changed by
				// this setter.
				m_STL_Mx = value;
			}
	}

	public Double STL_Transparency
	{
		get { return m_STL_Transparency; }
		set {
				// This also stores only locally; ChangeTransparency is the call that reaches the
				// scene.
				m_STL_Transparency = value;
		}
	}

	public void Set_STL_Matrix(Matrix4 value)
	{
		// Does the same as the STL_Mx setter.
		m_STL_Mx = new matH4(value);
	}

	public void Set_STL_Transparency(double value)
	{
		m_STL_Transparency = value;
	}
	public bool ChangeTransparency(double newtransparency)
	{
		// The field is updated only when the native call reports success, so m_STL_Transparency
		// keeps the last accepted value, and the native result is returned as is.
		bool ok = ExportInterface.ChangeSTLGraphTrans(m_STL_Shape_ID, newtransparency);
		if(ok)
			m_STL_Transparency = newtransparency;
    
		return ok;
	}


};
}
