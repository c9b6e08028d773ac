/*
 * Recolors the STL geometries of rigid bodies in the loaded scene so that the selected node's
 * reference body, its subtree-measure body and a single selected STL shape stand out, and later
 * puts the earlier colors back. Before painting, each path reads the current geometry colors from
 * the scene loader and keeps them in paired fields. For a body, that is a color array plus a body
 * ID, with -1 meaning nothing is saved. For one shape, it is a single Color, with Color.Empty
 * meaning nothing is saved. Every color change is sent as an AsyncCMDSTLColor through the
 * inherited CallAsyncCMD. Init must run before highlighting, since the save, paint and restore
 * steps all read the loader.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GarviNia.ModelTree.DataHandling
{
    internal class STLHighlightHandler : AsyncInvoke
    {
        // STL Color Logik //

        private enum eSTLColor { None, Reference, SubtreeMeasure, SelectedSTL }
        /// <summary>
        /// Maps each highlight role to the color painted for it; the constructor replaces this
        /// initial empty dictionary with the filled one.
        /// </summary>
        private readonly Dictionary<eSTLColor, System.Drawing.Color> PresetColors = new Dictionary<eSTLColor, System.Drawing.Color>();

        // Colors //
        private Color[] OrigiRefSTLColor;
        private Color[] OrigiSTMeasSTLColor;

        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;

        private TempNodeHandler vNode = null;
        private TreeViewModel.NodeView SelectedNode = null;

        /// <summary>
        /// Saved color of the single shape highlighted by RS_SelectedSTL; Color.Empty means nothing
        /// is saved.
        /// </summary>
        private Color OrigiSelSTLColor;

        /// <summary>
        /// Body ID whose colors sit in OrigiRefSTLColor, and OrigiSTMeasID likewise for the measure
        /// body; -1 means no saved state, which the two preview methods check before restoring.
        /// </summary>
        private int OrigiRefID = -1;
        private int OrigiSTMeasID = -1;

        private readonly Color ActiveRefColor = System.Drawing.Color.CornflowerBlue;
        private readonly Color ActiveSubtreeMeasColor = System.Drawing.Color.Goldenrod;

        private readonly Color SelectedSTLColor = System.Drawing.Color.LimeGreen;

        public STLHighlightHandler(AsyncCMD iCMD) : base(iCMD)
        {
            this.PresetColors = new Dictionary<eSTLColor, System.Drawing.Color>() {
                { eSTLColor.None, System.Drawing.Color.Black },
                { eSTLColor.Reference, this.ActiveRefColor },
                { eSTLColor.SubtreeMeasure, this.ActiveSubtreeMeasColor },
                { eSTLColor.SelectedSTL, this.SelectedSTLColor }
            };
        }

        /// <summary>
        /// Stores the scene handler, the loader and the temp-node handler; every color lookup goes
        /// through the loader.
        /// </summary>
        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iTempHandler)
        {
            this.vHandler = iHandler;
            this.vLoader = iLoader;
            this.vNode = iTempHandler;
        }

        // Set operation
        public void VirtualSelectedItemChanged(NodeView newSelected)
        {
            // Restoring the old node's bodies also clears the saved-state fields, which
            // SaveOriginalColors then refills for the new node only where it has a reference or
            // measure node. RestoreColors(null) does nothing, so on the first selection nothing is
            // restored.
            this.RestoreColors(this.SelectedNode);
            this.SelectedNode = newSelected;
            this.SaveOriginalColors(this.SelectedNode);
            this.SetActiveColors(this.SelectedNode);
        }

        // Reference Preview
        public void PreviewReference(NodeView newReference)
        {
            // The previous preview body is put back first, so at most one reference preview stays
            // painted; passing null therefore just ends the preview.
            if (this.OrigiRefID != -1) this.RestoreSTLColors(ref this.OrigiRefSTLColor, ref this.OrigiRefID);
            if (newReference != null)
            {
                this.SaveSTLColors(newReference.CustomID, ref this.OrigiRefSTLColor, ref this.OrigiRefID);
                this.SetActiveSTLColors(newReference.CustomID, eSTLColor.Reference);
            }
        }

        public void PreviewSubtreeMeasurePoint(NodeView newMeasPt)
        {
            if (this.OrigiSTMeasID != -1) this.RestoreSTLColors(ref this.OrigiSTMeasSTLColor, ref this.OrigiSTMeasID);
            if (newMeasPt != null)
            {
                this.SaveSTLColors(newMeasPt.CustomID, ref this.OrigiSTMeasSTLColor, ref this.OrigiSTMeasID);
                this.SetActiveSTLColors(newMeasPt.CustomID, eSTLColor.SubtreeMeasure);
            }
        }

        public void RestoreColors()
        {
            this.RestoreColors(this.SelectedNode);
        }

        // Colors
        public void RefreshColors()
        {
            // This is the same restore, save and paint cycle as a selection change, but for the
            // node already selected, so its highlights follow its current reference and measure
            // nodes.
            this.RestoreColors(this.SelectedNode);
            this.SaveOriginalColors(this.SelectedNode);
            this.SetActiveColors(this.SelectedNode);
        }

        /// <summary>
        /// With iReset false, this saves the selected shape's color and paints it LimeGreen; with
        /// true, it puts the saved color back. The scene ID picks the rigid body and the custom ID
        /// picks the STL shape within it. Call it with false before true, since the reset only acts
        /// when a color was saved.
        /// </summary>
        public void RS_SelectedSTL(bool iReset)
        {
            if (this.SelectedNode != null)
            {
                if (iReset) this.RestoreSTLColor(ref this.OrigiSelSTLColor, this.SelectedNode.SceneID, this.SelectedNode.CustomID);
                else
                {
                    this.SaveSTLColor(this.SelectedNode.SceneID, this.SelectedNode.CustomID, ref this.OrigiSelSTLColor);
                    this.SetActiveSTLColor(this.SelectedNode.SceneID, this.SelectedNode.CustomID, eSTLColor.SelectedSTL);
                }
            }
        }

        /// <summary>
        /// Restores both the reference and the measure bodies, but only when a node is given; with
        /// null, nothing is restored and the saved fields keep their values.
        /// </summary>
        private void RestoreColors(NodeView iNode)
        {
            if (iNode != null)
            {
                this.RestoreSTLColors(ref this.OrigiRefSTLColor, ref this.OrigiRefID);
                this.RestoreSTLColors(ref this.OrigiSTMeasSTLColor, ref this.OrigiSTMeasID);
            }
        }

        private void RestoreSTLColors(ref Color[] origiColors, ref int origiID)
        { // Restore color of the originally selected rigid body.
            // A null array means nothing was saved, so the call does nothing.
            if (origiColors != null)
            {
                RIGID_BODY_NET_2 oldRB = this.vLoader.GetRigidBody(origiID);
                if (oldRB != null)
                {
                    STL_GEOM_NET_2[] oldSTLs = oldRB.RB_STLGeoms;
                    // Colors are matched by index, so this relies on the body still having the
                    // geometries it had when they were saved, in the same order.
                    for (int i = 0; i < oldSTLs.Length; i++)
                        this.CallAsyncCMD<object>(new AsyncCMDSTLColor(oldSTLs[i], origiColors[i]));
                }
                // The saved state is cleared even when the body can no longer be found, so a later
                // restore does not try again.
                origiColors = null;
                origiID = -1;
            }
        }

        private void RestoreSTLColor(ref Color oOrigiColor, int iRBID, int iSTLID)
        { // Restore color of the originally selected rigid body.
            // Color.Empty marks that no color is saved.
            if (oOrigiColor != Color.Empty)
            {
                RIGID_BODY_NET_2 rb = this.vLoader.GetRigidBody(iRBID);
                if (rb != null)
                {
                    // Only the first geometry whose STL_Shape_ID matches the shape ID is
                    // recolored. If none matches, nothing is sent, but the saved color is still
                    // cleared.
                    STL_GEOM_NET_2[] geoms = rb.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iSTLID).ToArray();
                    if (geoms.Length > 0) this.CallAsyncCMD<object>(new AsyncCMDSTLColor(geoms[0], oOrigiColor));
                }
                oOrigiColor = Color.Empty;
            }
        }

        /// <summary>
        /// Saves colors only for the roles the node has: the reference when RefData.Exists, and the
        /// measure body when SD.MeasNode is set. A role the node lacks keeps whatever its fields
        /// held, which in the normal cycle the preceding restore has cleared.
        /// </summary>
        private void SaveOriginalColors(NodeView iNode)
        { // Determine colors of rigid bodies (weak) out of a command (strong).
            if (iNode != null)
            {
                // Reference
                if (iNode.ED.RefData.Exists) this.SaveSTLColors(iNode.ED.RefData.Node.CustomID, ref this.OrigiRefSTLColor, ref this.OrigiRefID);

                // Subtree Measure
                if (iNode.SD.MeasNode != null) this.SaveSTLColors(iNode.SD.MeasNode.CustomID, ref this.OrigiSTMeasSTLColor, ref this.OrigiSTMeasID);
            }
        }

        /// <summary>
        /// Snapshots the body's geometry colors into a new array in RB_STLGeoms order and records
        /// the body ID. An unknown ID clears both fields, so a later restore is skipped.
        /// </summary>
        private void SaveSTLColors(int linkID, ref Color[] origiColors, ref int origiID)
        {
            RIGID_BODY_NET_2 rb = this.vLoader.GetRigidBody(linkID);

            if (rb != null)
            {
                STL_GEOM_NET_2[] STLs = rb.RB_STLGeoms;
                List<Color> cols = new List<Color>();
                for (int i = 0; i < STLs.Length; i++)
                    cols.Add(STLs[i].STL_Color);

                origiColors = cols.ToArray();
                origiID = linkID;
            }
            else
            {
                origiColors = null;
                origiID = -1;
            }
        }

        private void SaveSTLColor(int iRBID, int iSTLID, ref Color oOrigiColor)
        { // Determine colors of rigid bodies (weak) out of a command (strong).
            RIGID_BODY_NET_2 rb = this.vLoader.GetRigidBody(iRBID);

            if (rb != null)
            {
                STL_GEOM_NET_2[] geoms = rb.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iSTLID).ToArray();
                // If the body or the shape is not found, the previously saved color is left
                // untouched.
                if (geoms.Length > 0) oOrigiColor = geoms[0].STL_Color;
            }
        }

        /// <summary>
        /// Paints the same roles that SaveOriginalColors saved, so each painted body has a saved
        /// original to return to.
        /// </summary>
        private void SetActiveColors(NodeView iNode)
        { // Determine colors of rigid bodies (weak) out of a command (strong).
            if (iNode != null)
            {
                // Reference
                if (iNode.ED.RefData.Exists) this.SetActiveSTLColors(iNode.ED.RefData.Node.CustomID, eSTLColor.Reference);

                // Subtree Measure
                if (iNode.SD.MeasNode != null) this.SetActiveSTLColors(iNode.SD.MeasNode.CustomID, eSTLColor.SubtreeMeasure);
            }
        }

        /// <summary>
        /// Paints every geometry of the body with the preset color of the given role; an unknown
        /// body ID does nothing.
        /// </summary>
        private void SetActiveSTLColors(int linkID, eSTLColor color)
        {
            RIGID_BODY_NET_2 rb = this.vLoader.GetRigidBody(linkID);

            if (rb != null)
            {
                STL_GEOM_NET_2[] STLs = rb.RB_STLGeoms;
                for (int i = 0; i < STLs.Length; i++)
                    this.CallAsyncCMD<object>(new AsyncCMDSTLColor(STLs[i], this.PresetColors[color]));
            }
        }

        /// <summary>
        /// Paints only the first geometry of the body whose shape ID matches, the same selection
        /// SaveSTLColor and RestoreSTLColor use.
        /// </summary>
        private void SetActiveSTLColor(int iRBID, int iSTLID, eSTLColor iColor)
        { // Determine colors of rigid bodies (weak) out of a command (strong).
            RIGID_BODY_NET_2 rb = this.vLoader.GetRigidBody(iRBID);

            if (rb != null)
            {
                STL_GEOM_NET_2[] geoms = rb.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iSTLID).ToArray();
                if (geoms.Length > 0) this.CallAsyncCMD<object>(new AsyncCMDSTLColor(geoms[0], this.PresetColors[iColor]));
            }
        }
    }
}
