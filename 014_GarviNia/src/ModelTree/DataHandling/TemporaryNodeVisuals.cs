using System;
using System.Collections.Generic;

namespace GarviNia.ModelTree.DataHandling
{
    public static class TemporaryNodeVisuals
    {
        /// <summary>
        /// Utlilized sizes
        /// </summary>
        public enum eNodeSize
        {
            /// <summary>
            /// On init or error catch
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// Node not visible
            /// 0x0x0
            /// </summary>
            NotVisible = 1,
            /// <summary>
            /// Small size
            /// 40x40x40
            /// </summary>
            Small = 2,
            /// <summary>
            /// Medium size
            /// 80x80x80
            /// </summary>
            Medium = 3,
            /// <summary>
            /// Large size
            /// 160x160x160
            /// </summary>
            Large = 4,
            /// <summary>
            /// Huge size
            /// 480x480x480
            /// </summary>
            Huge = 5
        };

        private static readonly Dictionary<eNodeSize, int> Sizes = new Dictionary<eNodeSize, int>()
        {
            {eNodeSize.Unknown, 0}, {eNodeSize.NotVisible, 0}, {eNodeSize.Small, 40}, {eNodeSize.Medium, 80}, {eNodeSize.Large, 160}, {eNodeSize.Huge, 480}
        };

        private static eNodeSize ActiveSize = eNodeSize.Unknown;

        /// <summary>
        /// Set node size
        /// </summary>
        /// <param name="iSize">Enum of node size</param>
        public static void SetNodeSize(eNodeSize iSize)
        {
            ActiveSize = iSize;
        }

        /// <summary>
        /// Get current node size
        /// </summary>
        public static int GetNodeSize()
        {
            return Sizes[ActiveSize];
        }

        /// <summary>
        /// Get size of same
        /// </summary>
        /// <param name="iSize">size enum to retrun corresponding size</param>
        public static int GetSize(eNodeSize iSize)
        {
            return Sizes[iSize];
        }

    }

}
