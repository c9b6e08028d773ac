using System.Collections.Generic;



namespace GarviNia
{
    /// <summary>
    /// Visible properties of openGL scene
    /// </summary>
    public class VisibleProps
    {
        /// <summary>
        /// Visibility flags
        /// </summary>
        [System.Flags]
        public enum VisibilityFlags : int
        {
            /// <summary>
            /// Nothing visible
            /// </summary>
            vNone = 0,
            /// <summary>
            /// Stock visible
            /// </summary>
            vStock = 1,
            /// <summary>
            /// Cutting tool visible
            /// </summary>
            vTool = 2,
            /// <summary>
            /// Machine visible
            /// </summary>
            vMachine = 4,
            /// <summary>
            /// Tool tracetory visible
            /// </summary>
            vTrace = 8
        }

        /// <summary>
        /// Conversion of "project" visible props to openGL visible props
        /// </summary>
        public readonly Dictionary<VisibilityFlags, GLVisualizerNET.VisibilityTypeNET> VisibleConv = new Dictionary<VisibilityFlags, GLVisualizerNET.VisibilityTypeNET>(){
            {VisibilityFlags.vNone, GLVisualizerNET.VisibilityTypeNET.vNone},
            {VisibilityFlags.vMachine, GLVisualizerNET.VisibilityTypeNET.vMachine},
            {VisibilityFlags.vStock, GLVisualizerNET.VisibilityTypeNET.vStock},
            {VisibilityFlags.vTool, GLVisualizerNET.VisibilityTypeNET.vTool},
            {VisibilityFlags.vTrace, GLVisualizerNET.VisibilityTypeNET.vTrace}
        };


        /// <summary>
        /// Gets visible items
        /// </summary>
        static public VisibilityFlags VisibleItems { get; private set; } = VisibilityFlags.vStock | VisibilityFlags.vTool | VisibilityFlags.vMachine | VisibilityFlags.vTrace;
        /// <summary>
        /// Gets true if visible change request
        /// </summary>
        static public bool VisibleChangeReq { get; private set; } = false;
        /// <summary>
        /// Gets true if the tool is visible
        /// </summary>
        static public bool VisibleTool { get; private set; } = true;
        /// <summary>
        /// Gets true if the machine is visible
        /// </summary>
        static public bool VisibleMachine { get; private set; } = true;
        /// <summary>
        /// Gets true if the coordinate system is visible
        /// </summary>
        static public bool VisibleCoordSys { get; private set; } = false;

        /// <summary>
        /// Sets visible items
        /// </summary>
        /// <param name="visible">Bit mask of VisibilityFlags</param>
        public void SetVisibleItems(VisibilityFlags visible)
        {
            // Replaces the whole mask and, unlike the setters below, does not raise a change
            // request. All these properties are static, so every instance shares them.
            VisibleItems = visible;
        }

        /// <summary>
        /// Sets visiblility change request
        /// </summary>
        public void ChangeRequest()
        {
            // The flag stays set until ChangeCommitted, so several requests before a commit count
            // as one.
            VisibleChangeReq = true;
        }

        /// <summary>
        /// Request for visibility is committed
        /// </summary>
        public void ChangeCommitted()
        {
            // Clears the flag however many requests were made since it was set.
            VisibleChangeReq = false;
        }

        /// <summary>
        /// Set the tool visibility
        /// </summary>
        /// <param name="visible">Visible flag</param>
        public void SetToolVis(bool visible)
        {
            // Set separately from the vTool bit in VisibleItems; changing one leaves the other as
            // it is.
            VisibleTool = visible;
            // The value is stored before the request is raised, so whoever sees the request reads
            // the new value.
            ChangeRequest();
        }

        /// <summary>
        /// Set the machine visibility
        /// </summary>
        /// <param name="visible">Visible flag</param>
        public void SetMachVis(bool visible)
        {
            VisibleMachine = visible;
            ChangeRequest();

        }

        /// <summary>
        /// Set the coordinate system visibility
        /// </summary>
        /// <param name="visible">Visible flag</param>
        public void SetCoordSysVis(bool visible)
        {
            // The coordinate system has no VisibilityFlags bit; this flag is its only switch.
            VisibleCoordSys = visible;
            ChangeRequest();
        }
    }

}
