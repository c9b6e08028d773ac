/*
 * Holds the managed description of one rigid body: identifiers, names, STL geometry, and collision
 * and geometry settings kept as plain fields, plus properties whose values live on the native
 * side. The geometry scale mode, geometry visibility and link enabled flag are not cached here.
 * Each get or set of them calls a Module1 function keyed by m_RB_sceneID, so it reads or changes
 * the native body at that moment. The scene ID starts at -1 and is changed through set_sceneID, so
 * these native-backed properties address whichever ID is stored when they are called.
 */
using System.Runtime.InteropServices;

namespace GLVisualizerNET{
    public partial class RIGID_BODY_NET_2{
        public string RB_xmlID;
        public string RB_xml_file_name;
        /// <summary>
        /// Key for every native call in this file; it is -1 until assigned.
        /// </summary>
        private int m_RB_sceneID;
        private int m_RB_parentLink_sceneID;
        public string RB_Name;
        private string m_RB_ScenePath;
        public int RB_sceneID
        {
            get { return m_RB_sceneID; }
        }

        public int RB_parentLink_sceneID
        {
            get { return m_RB_parentLink_sceneID; } 
        }

        // full xmlID consisting of filename@xmlID
        public string RB_Full_xmlID
        {
            // Example: file name "cell.xml" and xmlID "base" give "cell.xml@base"; with the
            // constructor's empty defaults the result is just "@".
            get { return RB_xml_file_name+"@"+RB_xmlID; }
        }

        public string RB_ScenePath
        {
            get { return m_RB_ScenePath; }
        }

        public matH4 World_Trafo
        {
            get { return getWorldTransformation(); }
        }

        public STL_GEOM_NET_2[] RB_STLGeoms;        
        public bool RB_collidePrevQ;
        public RIGID_BODY_TYPE RB_Type;
        public vecH4 RB_toolDir;

        /// <summary>
        /// Three entries, each -1 after construction; the getter hands out the array reference
        /// itself, so callers can change the entries in place.
        /// </summary>
        private double[] m_RB_Collision_Scale;
        public double[] RB_Collision_Scale
        {
            get { return m_RB_Collision_Scale; }
        }

        private double m_RB_Collision_Offset;
        public double RB_Collision_Offset
        {
            get { return m_RB_Collision_Offset; }
        }

        public InflationModeNET RB_Collision_GeometryScaleMode
        {
            get { return GetgeometryScaleMode(); }
            set { SetgeometryScaleMode(value); }
        }
        
        private double[] m_RB_Geometry_Center;
        public double[] RB_Geometry_Center
        {
            get { return m_RB_Geometry_Center; }
        }

        private double[,] m_RB_Geometry_BBox;
        public double[,] RB_Geometry_BBox
        {
            get { return m_RB_Geometry_BBox; }
        }

        public bool RB_GeometryVisibility
        {
            // U1 marshals the bool as a single byte across the native boundary.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return GetGeometryVisibility(); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { SetGeometryVisibility(value); }
        }

        public bool RB_LinkEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return IsLinkEnabled(); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { SetLinkEnabled(value); }
        }

        public RIGID_BODY_NET_2()
        {
            RB_xmlID = "";
            RB_xml_file_name = "";
            m_RB_sceneID = -1;
            m_RB_parentLink_sceneID = -1;
            RB_Name = "Unknown";
            RB_collidePrevQ = false;
            RB_Type = RIGID_BODY_TYPE.Link;
            RB_toolDir = new vecH4(0,0,1,0);
            // Collision scale starts with all three entries at -1 and offset at 0; the center and
            // the 3-by-2 bounding box start zeroed.
            m_RB_Collision_Scale = new double[3] { -1, -1, -1 };
            m_RB_Collision_Offset = 0;
            m_RB_Geometry_Center = new double[3] { 0,0,0 };
            m_RB_Geometry_BBox = new double[3,2] { {0,0},{0,0},{0,0} };
        }
        /// <summary>
        /// No range check is made: any int is stored, and later native-backed property calls use it
        /// as is.
        /// </summary>
        public void set_sceneID(int val)
        {
            m_RB_sceneID = val;
        }

        private InflationModeNET GetgeometryScaleMode()
        {
            InflationModeNET imode = InflationModeNET.BoundingBoxScale;
            InflationMode var = Module1.cqo(m_RB_sceneID);
            switch (var)
            {
                case InflationMode.BOUNDING_BOX_SCALE:
                    imode = InflationModeNET.BoundingBoxScale;
                    break;
                case InflationMode.TRIANGLE_OFFSET:
                    imode = InflationModeNET.TriangleOffset;
                    break;
                // Any native value other than the two known modes is reported as BoundingBoxScale.
                default:
                    imode = InflationModeNET.BoundingBoxScale;
                    break;
            }
            return imode;
        }

        private void SetgeometryScaleMode(InflationModeNET var)
        {
            // Values outside the two named modes match no case, so no native call is made.
            switch (var)
            {
                case InflationModeNET.BoundingBoxScale:
                    Module1.cqm(m_RB_sceneID, InflationMode.BOUNDING_BOX_SCALE);
                    break;
                case InflationModeNET.TriangleOffset:
                    Module1.cqm(m_RB_sceneID, InflationMode.TRIANGLE_OFFSET);
                    break;
            }
        }

        private void SetGeometryVisibility([MarshalAs (UnmanagedType.U1)] bool visibleQ )
        {
            // Visibility is not stored in this object; the native body keyed by the scene ID holds
            // it.
            Module1.cqh(m_RB_sceneID, visibleQ);
        } 

        [return: MarshalAs(UnmanagedType.U1)]
        private bool GetGeometryVisibility()
        {
            return Module1.cqg(m_RB_sceneID);
        }

        private void SetLinkEnabled([MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            // The enabled flag follows the same pattern: both set and read go straight to the
            // native body.
            Module1.cqf(m_RB_sceneID, enabled);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsLinkEnabled()
        {
            return Module1.cqe(m_RB_sceneID);
        }



    }
}
