/*
 * A static table describes each view type with a display name, a direction vector and an up-axis
 * vector. From it the class builds an XML name of three parts joined by SplitChar. The first part
 * comes from ViewProps.ViewFrom, which classifies the view from its name and direction. The last
 * part depends only on whether the enum member's name starts with X, Y or Z. Lookups index the
 * table directly and throw KeyNotFoundException for a value not in it.
 */
using System;
using System.Collections.Generic;

using GLVisualizerNET;
using static GLVisualizerNET.vecH4;

namespace GarviNia.ModelTree.DataHandling
{
    public static class ViewInfo
    {
        #region Fields

        private struct ViewProps
        {
            public string Name;
            public vecH4 Direction;
            public vecH4 UpAxis;

            public ViewProps(string iName, vecH4 iDirection, vecH4 iUpAxis)
            {
                Name = iName;
                Direction = iDirection;
                UpAxis = iUpAxis;
            }

            /// <summary>
            /// A name starting with "Iso" wins first. Then the first component that is not exactly
            /// 0.5 decides the side, checked in the order x, y, z. Example: XPZP has direction
            /// (0.5,1,0.5); x passes on, and y=1 gives YP. A zero direction such as USER's gives
            /// XN, since 0 &lt; 0.5. Undefined results only when all three components are exactly
            /// 0.5 or cannot be compared.
            /// </summary>
            public eViewSide ViewFrom()
            {
                eViewSide ret = eViewSide.Undefined;
                if (Name.StartsWith("Iso"))
                    ret = eViewSide.ISO;
                else if (Direction.x > 0.5)
                    ret = eViewSide.XP;
                else if (Direction.x < 0.5)
                    ret = eViewSide.XN;
                else if (Direction.y > 0.5)
                    ret = eViewSide.YP;
                else if (Direction.y < 0.5)
                    ret = eViewSide.YN;
                else if (Direction.z > 0.5)
                    ret = eViewSide.ZP;
                else if (Direction.z < 0.5)
                    ret = eViewSide.ZN;
                return ret;
            }
        }

        /// <summary>
        /// The classification result of ViewFrom, used only inside this class.
        /// </summary>
        private enum eViewSide
        {
            Undefined,
            ISO,
            XP,
            XN,
            YP,
            YN,
            ZP,
            ZN
        }

        /// <summary>
        /// Of these members, the 24 named with two axis-sign pairs are the ones IsOrthographic
        /// treats as orthographic. Undefined, USER and ISO1 to ISO3 are not.
        /// </summary>
        public enum eViewType
        {
            Undefined,
            USER,
            ISO1,
            ISO2,
            ISO3,
            XPYP,
            XPZP,
            XPYN,
            XPZN,
            XNYP,
            XNZN,
            XNYN,
            XNZP,
            YPXP,
            YPZN,
            YPXN,
            YPZP,
            YNXP,
            YNZP,
            YNXN,
            YNZN,
            ZPXP,
            ZPYP,
            ZPXN,
            ZPYN,
            ZNXP,
            ZNYN,
            ZNXN,
            ZNYP
        }

        /// <summary>
        /// Undefined, USER and the three isometric entries have zero direction and up-axis vectors.
        /// For the 24 axis entries, UpAxis is the unit vector of the first pair in the member name,
        /// for example XNZP gets (-1,0,0). Its name reverses the pairs as "ZP-XN". The direction
        /// has one component of ±1 and 0.5 elsewhere.
        /// </summary>
        private static readonly Dictionary<eViewType, ViewProps> AllViewData =
            new Dictionary<eViewType, ViewProps>() { { eViewType.Undefined, new ViewProps("Undef", V0(0,0,0), V0(0,0,0)) },
                                                     { eViewType.USER, new ViewProps("User", V0(0,0,0), V0(0,0,0)) },
                                                     { eViewType.ISO1, new ViewProps("Isometric 1", V0(0,0,0), V0(0,0,0)) },
                                                     { eViewType.ISO2, new ViewProps("Isometric 2", V0(0,0,0), V0(0,0,0)) },
                                                     { eViewType.ISO3, new ViewProps("Isometric 3", V0(0,0,0), V0(0,0,0)) },
                                                     { eViewType.XPYP, new ViewProps("YP-XP", V0(0.5,0.5,-1), V0(1,0,0)) },
                                                     { eViewType.XPZP, new ViewProps("ZP-XP", V0(0.5,1,0.5), V0(1,0,0)) },
                                                     { eViewType.XPYN, new ViewProps("YN-XP", V0(0.5,0.5,1), V0(1,0,0)) },
                                                     { eViewType.XPZN, new ViewProps("ZN-XP", V0(0.5,-1,0.5), V0(1,0,0)) },
                                                     { eViewType.XNYP, new ViewProps("YP-XN", V0(0.5,0.5,1), V0(-1,0,0)) },
                                                     { eViewType.XNZN, new ViewProps("ZN-XN", V0(0.5,1,0.5), V0(-1,0,0)) },
                                                     { eViewType.XNYN, new ViewProps("YN-XN", V0(0.5,0.5,-1), V0(-1,0,0)) },
                                                     { eViewType.XNZP, new ViewProps("ZP-XN", V0(0.5,-1,0.5), V0(-1,0,0)) },
                                                     { eViewType.YPXP, new ViewProps("XP-YP", V0(0.5,0.5,1), V0(0,1,0)) },
                                                     { eViewType.YPZN, new ViewProps("ZN-YP", V0(1,0.5,0.5), V0(0,1,0)) },
                                                     { eViewType.YPXN, new ViewProps("XN-YP", V0(0.5,0.5,-1), V0(0,1,0)) },
                                                     { eViewType.YPZP, new ViewProps("ZP-YP", V0(-1,0.5,0.5), V0(0,1,0)) },
                                                     { eViewType.YNXP, new ViewProps("XP-YN", V0(0.5,0.5,-1), V0(0,-1,0)) },
                                                     { eViewType.YNZP, new ViewProps("ZP-YN", V0(1,0.5,0.5), V0(0,-1,0)) },
                                                     { eViewType.YNXN, new ViewProps("XN-YN", V0(0.5,0.5,1), V0(0,-1,0)) },
                                                     { eViewType.YNZN, new ViewProps("ZN-YN", V0(-1,0.5,0.5), V0(0,-1,0)) },
                                                     { eViewType.ZPXP, new ViewProps("XP-ZP", V0(0.5,-1,0.5), V0(0,0,1)) },
                                                     { eViewType.ZPYP, new ViewProps("YP-ZP", V0(1,0.5,0.5), V0(0,0,1)) },
                                                     { eViewType.ZPXN, new ViewProps("XN-ZP", V0(0.5,1,0.5), V0(0,0,1)) },
                                                     { eViewType.ZPYN, new ViewProps("YN-ZP", V0(-1,0.5,0.5), V0(0,0,1)) },
                                                     { eViewType.ZNXP, new ViewProps("XP-ZN", V0(0.5,1,0.5), V0(0,0,-1)) },
                                                     { eViewType.ZNYN, new ViewProps("YN-ZN", V0(1,0.5,0.5), V0(0,0,-1)) },
                                                     { eViewType.ZNXN, new ViewProps("XN-ZN", V0(0.5,-1,0.5), V0(0,0,-1)) },
                                                     { eViewType.ZNYP, new ViewProps("YP-ZN", V0(-1,0.5,0.5), V0(0,0,-1)) }};

        /// <summary>
        /// Joins the three XML name sections. A section can be empty, so a name may start or end
        /// with this character.
        /// </summary>
        public static readonly char SplitChar = '_';
        public static readonly string GeneratedIndicator = "gen";

        #endregion

        #region Functions

        /// <summary>
        /// Each getter indexes the table directly; a cast integer outside the enum throws
        /// KeyNotFoundException.
        /// </summary>
        public static string GetName(eViewType iType) => AllViewData[iType].Name;
        public static vecH4 GetDir(eViewType iType) => AllViewData[iType].Direction;
        public static vecH4 GetUpAxis(eViewType iType) => AllViewData[iType].UpAxis;

        /// <summary>
        /// Example: ISO1 classifies as ISO, giving "Perspective". It is not orthographic, so the
        /// last section is empty, and the result is "Perspective_ISO1_".
        /// </summary>
        public static string GetXMLName(eViewType iType) => $"{GetFirstSection(iType)}{SplitChar}{iType}{SplitChar}{GetLastSection(iType)}";
        /// <summary>
        /// Depends on the enum member names through ToString, so renaming a member changes the
        /// result.
        /// </summary>
        public static bool IsOrthographic(eViewType iType)
        {
            if (iType.ToString().StartsWith("X")
               || iType.ToString().StartsWith("Y")
               || iType.ToString().StartsWith("Z"))
                return true;
            return false;
        }

        /// <summary>
        /// Returns an empty string for an Undefined side and "Perspective" for isometric names.
        /// USER needs the explicit check because its zero direction classifies as XN, not ISO.
        /// </summary>
        static string GetFirstSection(eViewType iType)
        {
            var viewSide = AllViewData[iType].ViewFrom();
            if (viewSide == eViewSide.Undefined)
                return "";
            if (viewSide == eViewSide.ISO || iType == eViewType.USER)
                return "Perspective";

            var elevationType = "";

            string outAxis = "";

            // ver and clat share one side-to-label mapping; hor and lat remap the Y and Z sides.
            // For example, YP is Back under ver but Top under hor and lat.
            if (elevationType == "ver" || elevationType == "clat")
            {
                switch (viewSide)
                {
                    case eViewSide.XP:
                        outAxis = "Right";
                        break;
                    case eViewSide.XN:
                        outAxis = "Left";
                        break;
                    case eViewSide.YP:
                        outAxis = "Back";
                        break;
                    case eViewSide.YN:
                        outAxis = "Front";
                        break;
                    case eViewSide.ZP:
                        outAxis = "Top";
                        break;
                    case eViewSide.ZN:
                        outAxis = "Bottom";
                        break;
                }
            }
            else if (elevationType == "hor")
            {
                switch (viewSide)
                {
                    case eViewSide.XP:
                        outAxis = "Right";
                        break;
                    case eViewSide.XN:
                        outAxis = "Left";
                        break;
                    case eViewSide.YP:
                        outAxis = "Top";
                        break;
                    case eViewSide.YN:
                        outAxis = "Bottom";
                        break;
                    case eViewSide.ZP:
                        outAxis = "Front";
                        break;
                    case eViewSide.ZN:
                        outAxis = "Back";
                        break;
                }
            }
            else if (elevationType == "lat")
            {
                switch (viewSide)
                {
                    case eViewSide.XP:
                        outAxis = "Back";
                        break;
                    case eViewSide.XN:
                        outAxis = "Front";
                        break;
                    case eViewSide.YP:
                        outAxis = "Top";
                        break;
                    case eViewSide.YN:
                        outAxis = "Bottom";
                        break;
                    case eViewSide.ZP:
                        outAxis = "Right";
                        break;
                    case eViewSide.ZN:
                        outAxis = "Left";
                        break;
                }
            }

            return outAxis;
        }

        /// <summary>
        /// "ORTHOGRAPHIC" for the 24 axis-pair types; otherwise empty, which leaves a trailing
        /// SplitChar in GetXMLName.
        /// </summary>
        static string GetLastSection(eViewType iType)
        {
            if (IsOrthographic(iType))
                return "ORTHOGRAPHIC";
            return "";
        }
        #endregion
    }
}
