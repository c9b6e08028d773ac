/*
 * Keeps one process-wide active node size and maps each size level to a number: 0 for Unknown and
 * NotVisible, and 40, 80, 160 and 480 for Small through Huge. The active level starts as Unknown,
 * so GetNodeSize returns 0 until SetNodeSize is called.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.TreeViewModel;
using System.Collections.Generic;

namespace GarviNia.ModelTree.DataHandling
{
    public static class TemporaryNodeVisuals
    {
        public enum eNodeSize { Unknown, NotVisible, Small, Medium, Large, Huge }

        private static readonly Dictionary<eNodeSize, int> Sizes = new Dictionary<eNodeSize, int>()
        {
            { eNodeSize.Unknown, 0 },
            { eNodeSize.NotVisible, 0 },
            { eNodeSize.Small, 40 },
            { eNodeSize.Medium, 80 },
            { eNodeSize.Large, 160 },
            { eNodeSize.Huge, 480 }
        };

        private static eNodeSize ActiveSize = eNodeSize.Unknown;

        public static void SetNodeSize(eNodeSize iSize)
        {
            ActiveSize = iSize;
        }
        public static int GetNodeSize()
        {
            return Sizes[ActiveSize];
        }
        public static int GetSize(eNodeSize iSize)
        {
            return Sizes[iSize];
        }
    } //end class TemporaryNodeVisuals
}
