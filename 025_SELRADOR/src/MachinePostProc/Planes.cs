/*
 * Maps a G17, G18 or G19 plane to the letters that NC words use for that plane: its two axis
 * letters in order and the matching arc-centre increment letters. G17 gives X/Y and I/J, G18 gives
 * Z/X and K/I, and G19 gives Y/Z and J/K.
 */
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;

namespace SELRADOR.MachinePostProc
{
    public class Planes
    {
        public enum Plane
        {
            G17,
            G18,
            G19
        }

        public string GetFirstAxisValue(Plane p) {
            // The switch matches on the enum member's name. A value outside the three members
            // becomes its number string and gets the empty result. The three sibling methods work
            // the same way.
            switch (p.ToString()) {
                case "G17":
                    return "X";
                case "G19":
                    return "Y";
                case "G18":
                    return "Z";
                default:
                    return "";
            }
        }
        public string GetSecondAxisValue(Plane p) {
            switch (p.ToString()) {
                case "G17":
                    return "Y";
                case "G19":
                    return "Z";
                case "G18":
                    return "X";
                default:
                    return "";
            }
        }

        public string GetFirstIncrementValue(Plane p) {
            switch (p.ToString()) {
                case "G17":
                    return "I";
                case "G19":
                    return "J";
                case "G18":
                    return "K";
                default:
                    return "";
            }
        }
        public string GetSecondIncrementValue(Plane p) {
            switch (p.ToString()) {
                case "G17":
                    return "J";
                case "G19":
                    return "K";
                case "G18":
                    return "I";
                default:
                    return "";
            }
        }
    }
}
