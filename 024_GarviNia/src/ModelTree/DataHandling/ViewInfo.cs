/*
 * Maps each predefined camera view to a display name, a view direction and an up axis, and derives
 * from these an XML name and an orthographic flag. The public getters and GetXMLName all read one
 * static table, AllViewData, whose rows are ViewProps values. GetXMLName joins three parts with
 * SplitChar: a first section chosen from ViewProps.ViewFrom, the enum member's name, and an
 * orthographic marker. The table is built once by the static initializer, and no call changes any
 * state.
 */
using System;
using System.Collections.Generic;
using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling {
    public static class ViewInfo {
        /// <summary>
        /// Indexing the dictionary throws KeyNotFoundException for a value outside the enum's named
        /// members; every named member has a row.
        /// </summary>
        public static string GetName(eViewType iType) { return AllViewData[iType].Name; }
        public static vecH4 GetDir(eViewType iType) { return AllViewData[iType].Direction; }
        public static vecH4 GetUpAxis(eViewType iType) { return AllViewData[iType].UpAxis; }
        /// <summary>
        /// Worked example: ISO1 gives first section Perspective, the name ISO1 and an empty last
        /// section, so the result is Perspective_ISO1_ with a trailing separator. An axis pair such
        /// as XPYP ends in _ORTHOGRAPHIC.
        /// </summary>
        public static string GetXMLName(eViewType iType) {
            return GetFirstSection(iType) + SplitChar + iType.ToString() + SplitChar + GetLastSection(iType);
        }
        /// <summary>
        /// The decision is made from the enum member's name, not from the table. The 24 axis-pair
        /// members start with X, Y or Z and count as orthographic. Undefined, USER and ISO1 to ISO3
        /// do not.
        /// </summary>
        public static bool IsOrthographic(eViewType iType) {
            if ((iType.ToString().StartsWith("X") || iType.ToString().StartsWith("Y")) || iType.ToString().StartsWith("Z"))
                return true; else return false;
        }
        /// <summary>
        /// Undefined yields an empty string, and isometric views and USER yield Perspective; USER
        /// needs its own test because its name does not start with Iso, so ViewFrom does not
        /// classify it as ISO.
        /// </summary>
        private static string GetFirstSection(eViewType iType) {
            eViewSide vs = AllViewData[iType].ViewFrom();
            if (vs == eViewSide.Undefined) return "";
            else if (vs == eViewSide.ISO || iType == eViewType.USER) return "Perspective";
            else {
                string pos = "";
                string type = "";
                if (pos == "ver" || pos == "clat") {
                    if (vs == eViewSide.XP) type = "Right";
                    else if (vs == eViewSide.XN) type = "Left";
                    else if (vs == eViewSide.YP) type = "Back";
                    else if (vs == eViewSide.YN) type = "Front";
                    else if (vs == eViewSide.ZP) type = "Top";
                    else if (vs == eViewSide.ZN) type = "Bottom";
                } else if (pos == "hor") {
                    if (vs == eViewSide.XP) type = "Right";
                    else if (vs == eViewSide.XN) type = "Left";
                    else if (vs == eViewSide.YP) type = "Top";
                    else if (vs == eViewSide.YN) type = "Bottom";
                    else if (vs == eViewSide.ZP) type = "Front";
                    else if (vs == eViewSide.ZN) type = "Back";
                } else if (pos == "lat") {
                    if (vs == eViewSide.XP) type = "Back";
                    else if (vs == eViewSide.XN) type = "Front";
                    else if (vs == eViewSide.YP) type = "Top";
                    else if (vs == eViewSide.YN) type = "Bottom";
                    else if (vs == eViewSide.ZP) type = "Right";
                    else if (vs == eViewSide.ZN) type = "Left";
                }
                return type;
            }
        }
        private static string GetLastSection(eViewType iType) {
            return IsOrthographic(iType) ? "ORTHOGRAPHIC" : "";
        }
        /// <summary>
        /// One table row: display name, view direction and up axis.
        /// </summary>
        private struct ViewProps {
            public string Name;
            public vecH4 Direction;
            public vecH4 UpAxis;
            public ViewProps(string iName, vecH4 iDirection, vecH4 iUpAxis) {
                Name = iName;
                Direction = iDirection;
                UpAxis = iUpAxis;
            }
            /// <summary>
            /// Tests run in a fixed order and the first match wins: a name starting with Iso, then
            /// the X, Y and Z components of Direction against 0.5. A component of exactly 0.5
            /// passes neither test for its axis, so the next axis decides. For XPYP the direction
            /// is (.5, .5, -1), so the X and Y tests are skipped and the result is ZN because -1
            /// &lt; 0.5.
            /// </summary>
            public eViewSide ViewFrom() {
                eViewSide vs = eViewSide.Undefined;
                if (Name.StartsWith("Iso")) vs = eViewSide.ISO;
                else if (Direction.X > 0.5) vs = eViewSide.XP;
                else if (Direction.X < 0.5) vs = eViewSide.XN;
                else if (Direction.Y > 0.5) vs = eViewSide.YP;
                else if (Direction.Y < 0.5) vs = eViewSide.YN;
                else if (Direction.Z > 0.5) vs = eViewSide.ZP;
                else if (Direction.Z < 0.5) vs = eViewSide.ZN;
                return vs;
            }
        }
        /// <summary>
        /// Private classification of the side a view looks from; callers see only the strings
        /// derived from it.
        /// </summary>
        private enum eViewSide {
            Undefined, ISO, XP, XN, YP, YN, ZP, ZN
        }
        /// <summary>
        /// Members after ISO3 name two signed axes, with P or N as the sign. Each group of four
        /// shares its first signed axis, which is the up axis in the table.
        /// </summary>
        public enum eViewType {
            Undefined, USER, ISO1, ISO2, ISO3,
            XPYP, XPZP, XPYN, XPZN, XNYP, XNZN, XNYN, XNZP,
            YPXP, YPZN, YPXN, YPZP, YNXP, YNZP, YNXN, YNZN,
            ZPXP, ZPYP, ZPXN, ZPYN, ZNXP, ZNYN, ZNXN, ZNYP
        }

        /// <summary>
        /// Each axis-pair row's display name lists the member's two parts in reverse order, joined
        /// by a hyphen, so XPYP is named YP-XP. Its up axis is the unit vector of the first part.
        /// The Undefined, USER and isometric rows carry zero vectors, so GetDir and GetUpAxis
        /// return zero vectors for them.
        /// </summary>
        private static readonly Dictionary<eViewType, ViewProps> AllViewData = new Dictionary<eViewType, ViewProps> {
            { eViewType.Undefined, new ViewProps("Undef", vecH4.Direction(0,0,0), vecH4.Direction(0,0,0)) },
            { eViewType.USER, new ViewProps("User", vecH4.Direction(0,0,0), vecH4.Direction(0,0,0)) },
            { eViewType.ISO1, new ViewProps("Isometric 1", vecH4.Direction(0,0,0), vecH4.Direction(0,0,0)) },
            { eViewType.ISO2, new ViewProps("Isometric 2", vecH4.Direction(0,0,0), vecH4.Direction(0,0,0)) },
            { eViewType.ISO3, new ViewProps("Isometric 3", vecH4.Direction(0,0,0), vecH4.Direction(0,0,0)) },
            { eViewType.XPYP, new ViewProps("YP-XP", vecH4.Direction(.5, .5, -1), vecH4.Direction(1,0,0)) },
            { eViewType.XPZP, new ViewProps("ZP-XP", vecH4.Direction(.5, 1, .5), vecH4.Direction(1,0,0)) },
            { eViewType.XPYN, new ViewProps("YN-XP", vecH4.Direction(.5, .5, 1), vecH4.Direction(1,0,0)) },
            { eViewType.XPZN, new ViewProps("ZN-XP", vecH4.Direction(.5, -1, .5), vecH4.Direction(1,0,0)) },
            { eViewType.XNYP, new ViewProps("YP-XN", vecH4.Direction(.5, .5, 1), vecH4.Direction(-1,0,0)) },
            { eViewType.XNZN, new ViewProps("ZN-XN", vecH4.Direction(.5, 1, .5), vecH4.Direction(-1,0,0)) },
            { eViewType.XNYN, new ViewProps("YN-XN", vecH4.Direction(.5, .5, -1), vecH4.Direction(-1,0,0)) },
            { eViewType.XNZP, new ViewProps("ZP-XN", vecH4.Direction(.5, -1, .5), vecH4.Direction(-1,0,0)) },
            { eViewType.YPXP, new ViewProps("XP-YP", vecH4.Direction(.5, .5, 1), vecH4.Direction(0,1,0)) },
            { eViewType.YPZN, new ViewProps("ZN-YP", vecH4.Direction(1, .5,.5), vecH4.Direction(0,1,0)) },
            { eViewType.YPXN, new ViewProps("XN-YP", vecH4.Direction(.5, .5, -1), vecH4.Direction(0,1,0)) },
            { eViewType.YPZP, new ViewProps("ZP-YP", vecH4.Direction(-1, .5, .5), vecH4.Direction(0,1,0)) },
            { eViewType.YNXP, new ViewProps("XP-YN", vecH4.Direction(.5, .5, -1), vecH4.Direction(0,-1,0)) },
            { eViewType.YNZP, new ViewProps("ZP-YN", vecH4.Direction(1, .5, .5), vecH4.Direction(0,-1,0)) },
            { eViewType.YNXN, new ViewProps("XN-YN", vecH4.Direction(.5, .5, 1), vecH4.Direction(0,-1,0)) },
            { eViewType.YNZN, new ViewProps("ZN-YN", vecH4.Direction(-1, .5, .5), vecH4.Direction(0,-1,0)) },
            { eViewType.ZPXP, new ViewProps("XP-ZP", vecH4.Direction(.5, -1, .5), vecH4.Direction(0,0,1)) },
            { eViewType.ZPYP, new ViewProps("YP-ZP", vecH4.Direction(1, .5, .5), vecH4.Direction(0,0,1)) },
            { eViewType.ZPXN, new ViewProps("XN-ZP", vecH4.Direction(.5, 1, .5), vecH4.Direction(0,0,1)) },
            { eViewType.ZPYN, new ViewProps("YN-ZP", vecH4.Direction(-1, .5, .5), vecH4.Direction(0,0,1)) },
            { eViewType.ZNXP, new ViewProps("XP-ZN", vecH4.Direction(.5, 1, .5), vecH4.Direction(0,0,-1)) },
            { eViewType.ZNYN, new ViewProps("YN-ZN", vecH4.Direction(1, .5, .5), vecH4.Direction(0,0,-1)) },
            { eViewType.ZNXN, new ViewProps("XN-ZN", vecH4.Direction(.5, -1, .5), vecH4.Direction(0,0,-1)) },
            { eViewType.ZNYP, new ViewProps("YP-ZN", vecH4.Direction(-1, .5, .5), vecH4.Direction(0,0,-1)) }
        };
        /// <summary>
        /// Separator placed between the three sections of GetXMLName.
        /// </summary>
        public static readonly char SplitChar = '_';
        public static readonly string GeneratedIndicator = "gen";
    }
}
