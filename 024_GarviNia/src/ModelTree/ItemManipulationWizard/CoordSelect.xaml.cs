/*
 * Maps each axis corner choice to the text shown in a combo box and back again. ToString looks up
 * the label for SelectedCorner, and FromString finds a label's position among the dictionary
 * values and returns the key at the same position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;

using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    public class CornerCBox
    {
        /// <summary>
        /// Twelve entries, four per axis (minus, middle, plus, original); a SelectedCorner with no
        /// entry here makes ToString throw KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<eCorner, string> cBoxCorner = new Dictionary<eCorner, string>()
        {{eCorner.XM, "X-" }, {eCorner.X0, "X middle" }, {eCorner.XP, "X+" }, {eCorner.XOrig, "X original"  },
        {eCorner.YM, "Y-" }, {eCorner.Y0, "Y middle" }, {eCorner.YP, "Y+" }, {eCorner.YOrig, "Y original"  },
        {eCorner.ZM, "Z-" }, {eCorner.Z0, "Z middle" }, {eCorner.ZP, "Z+" }, {eCorner.ZOrig, "Z original"  }};

        public CornerCBox(eCorner iVal)
        {
            SelectedCorner = iVal;
        }

        public eCorner SelectedCorner { get; set; }

        public override string ToString()
        {
            return cBoxCorner[SelectedCorner];
        }
        public eCorner FromString(string iString)
        {
            // Keys and Values of the same Dictionary enumerate in matching order, so an index into
            // Values picks the paired key; for example "Y middle" is at index 5, which gives
            // eCorner.Y0.
            int cornerIndex = cBoxCorner.Values.ToList().IndexOf(iString);
            if (cornerIndex >= 0)
            {
                return cBoxCorner.Keys.ElementAt(cornerIndex);
            }
            else
                throw new InvalidOperationException("Cannot convert \"" + iString + "\" to eCorner value");
        }
    }
}
