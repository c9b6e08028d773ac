/*
 * Bundles the editor's callbacks into two delegate tables and pairs them in EditorMethods. Its Ask
 * field holds the table built from a TreeEditorInterface, and its Do field holds the table built
 * from a CMDCollection. Each table is filled through its explicit conversion operator, which
 * copies every property from the same-named member of the source; all setters but one are private.
 * The copy is a snapshot: delegates read at conversion time stay in place even if the source later
 * assigns new ones. Any member that was null in the source stays null here, and invoking it throws
 * NullReferenceException.
 */
using TelmeDor;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using System.Windows.Media.Media3D;
using GLVisualizerNET;
using Color = System.Drawing.Color;
using static GarviNia.ModelTree.DataHandling.JointData;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Holds both tables side by side and adds no behaviour of its own, so what a call through Ask
    /// or Do does is decided by the delegates the tables received at conversion.
    /// </summary>
    public class EditorMethods
    {
        /// <summary>
        /// Access element copies, which will not change the model tree.
        /// </summary>
        public readonly NeutralMethods Ask;

        /// <summary>
        /// Access element references, which will change the model tree.
        /// </summary>
        public readonly UndoDemandingMethods Do;

        #region Constructor
        /// <summary>
        /// Stores both arguments as given, without null checks; a null table surfaces later as a
        /// NullReferenceException on the first access through Ask or Do.
        /// </summary>
        public EditorMethods(NeutralMethods iNoUndo, UndoDemandingMethods iUndo)
        {
            Ask = iNoUndo;
            Do = iUndo;
        }
        #endregion Constructor
    }

    /// <summary>
    /// Each property defaults to null and, except pGetSelectedAxisSlider, can be set only inside
    /// this class, so an instance made with new stays empty; the conversion operator below is the
    /// way to fill it.
    /// </summary>
    public class NeutralMethods
    {
        #region Public properties
        public TreeEditorInterface.tPreviewSelectReference pPreviewSelectReference { get; private set; } = null;
        public TreeEditorInterface.tAffirmChanges pAffirmChanges { get; private set; } = null;
        public TreeEditorInterface.tCancelChanges pCancelChanges { get; private set; } = null;
        public TreeEditorInterface.tPreviewSelectSubtreeMeasPoint pPreviewSelectSubtreeMeasPoint { get; private set; } = null;

        /// <summary>
        /// Unlike its neighbours this setter is public, so code holding the table can swap this one
        /// callback after conversion; the swap changes only this table, not the TreeEditorInterface
        /// it came from.
        /// </summary>
        public TreeEditorInterface.tGetSelectedAxisSlider pGetSelectedAxisSlider { get; set; } = null;
        public TreeEditorInterface.tGetJointData pGetJointData { get; private set; } = null;
        public TreeEditorInterface.tGetFileFilter pGetFileFilter { get; private set; } = null;

        public TreeEditorInterface.tGetReferenceIsTool pGetReferenceIsTool { get; private set; } = null;
        public TreeEditorInterface.tGetRefMatrix pGetRefMatrix { get; private set; } = null;
        public TreeEditorInterface.tGetMeasFrame pGetMeasFrame { get; private set; } = null;
        public TreeEditorInterface.tGetMeasMatrix pGetMeasMatrix { get; private set; } = null;
        public TreeEditorInterface.tGetPathStates pGetPathStates { get; private set; } = null;
        public TreeEditorInterface.tGetVisualTree pGetVisualTree { get; private set; } = null;
        public TreeEditorInterface.tGetToolFrameID pGetToolFrameID { get; private set; } = null;
        public TreeEditorInterface.tGetRefCorner pGetRefCorner { get; private set; } = null;
        public TreeEditorInterface.tGetMeasCorner pGetMeasCorner { get; private set; } = null;

        /// <summary>
        /// pGetRefNode, pGetSelectedNode and pGetVirtualSelected share the tGetNode type, and
        /// pGetNodeByID and pGetNodeByAnyID share tGetNodeByID. Type checking therefore cannot
        /// catch a mix-up between them; only the property name tells them apart, and the operator
        /// must keep pairing each one with its same-named source member.
        /// </summary>
        public TreeEditorInterface.tGetNode pGetRefNode { get; private set; } = null;
        public TreeEditorInterface.tGetNode pGetSelectedNode { get; private set; } = null;
        public TreeEditorInterface.tGetPermissionLevel pGetPermissionLevel { get; private set; } = null;
        public TreeEditorInterface.tGetNodeByID pGetNodeByID { get; private set; } = null;
        public TreeEditorInterface.tGetNode pGetVirtualSelected { get; private set; } = null;
        public TreeEditorInterface.tGetTreeType pGetTreeType { get; private set; } = null;
        public TreeEditorInterface.tGetAllNodeData pGetAllNodeData { get; private set; } = null;
        public TreeEditorInterface.tGetEnabledCMDs pGetEnabledCMDs { get; private set; } = null;
        public TreeEditorInterface.tUpdateTransformation pUpdateTransformation { get; private set; } = null;
        /// <summary>
        /// The generic tGet type is reused with different type arguments here, such as double[],
        /// ePath, int and string, one per single-value callback.
        /// </summary>
        public TreeEditorInterface.tGet<double[]> pGetGlobalCollOffset { get; private set; } = null;
        public TreeEditorInterface.tGetCurrentID pGetCurrentID { get; private set; } = null;
        public TreeEditorInterface.tGetNodeByID pGetNodeByAnyID { get; private set; } = null;
        public TreeEditorInterface.tGet<ePath> pGetLatestPath { get; private set; } = null;
        public TreeEditorInterface.tGet<int> pGetNumOfTools { get; private set; } = null;
        public TreeEditorInterface.tGet<string> pGetFileDefName { get; private set; } = null;
        #endregion Public properties

        #region Public methods
        /// <summary>
        /// Despite the region name these are delegate-typed properties like the rest; invoking one
        /// runs whatever TreeEditorInterface supplied at conversion time.
        /// </summary>
        public TreeEditorInterface.tAddJointTempNode pAddJointTempNode { get; private set; } = null;
        public TreeEditorInterface.tSetAdditionData pSetAdditionData { get; private set; } = null;
        public TreeEditorInterface.tSetToolRefVisible pSetToolRefVisible { get; private set; } = null;
        #endregion Public methods

        public TreeEditorInterface.tActivateTLengthCorr pActivateTLengthCorr { get; private set; } = null;
        /// <summary>
        /// These three share tVoid, so, like the node getters, they are told apart only by name.
        /// </summary>
        public TreeEditorInterface.tVoid pSetVirtualJoint { get; private set; } = null;
        public TreeEditorInterface.tVoid pSetVirtualRB { get; private set; } = null;
        public TreeEditorInterface.tVoid pResetVirtual { get; private set; } = null;
        public TreeEditorInterface.tSetNodeForPath pSetNodeForPath { get; private set; } = null;
        public TreeEditorInterface.tMoveMachine pMoveMachine { get; private set; } = null;

        #region Constructor
        /// <summary>
        /// Builds a fresh table by reading each delegate property of tei once. A null tei throws
        /// NullReferenceException on the first read. Because the conversion is explicit, callers
        /// must write a cast such as (NeutralMethods)tei.
        /// </summary>
        public static explicit operator NeutralMethods(TreeEditorInterface tei)
        {
            return new NeutralMethods
            {
                pPreviewSelectReference = tei.pPreviewSelectReference,
                pAffirmChanges = tei.pAffirmChanges,
                pCancelChanges = tei.pCancelChanges,
                pPreviewSelectSubtreeMeasPoint = tei.pPreviewSelectSubtreeMeasPoint,
                pGetSelectedAxisSlider = tei.pGetSelectedAxisSlider,
                pGetJointData = tei.pGetJointData,
                pGetFileFilter = tei.pGetFileFilter,

                pGetReferenceIsTool = tei.pGetReferenceIsTool,
                pGetRefMatrix = tei.pGetRefMatrix,
                pGetMeasFrame = tei.pGetMeasFrame,
                pGetMeasMatrix = tei.pGetMeasMatrix,
                pGetPathStates = tei.pGetPathStates,
                pGetVisualTree = tei.pGetVisualTree,
                pGetToolFrameID = tei.pGetToolFrameID,
                pGetRefCorner = tei.pGetRefCorner,
                pGetMeasCorner = tei.pGetMeasCorner,

                pGetRefNode = tei.pGetRefNode,
                pGetSelectedNode = tei.pGetSelectedNode,
                pGetPermissionLevel = tei.pGetPermissionLevel,
                pGetNodeByID = tei.pGetNodeByID,
                pGetVirtualSelected = tei.pGetVirtualSelected,
                pGetTreeType = tei.pGetTreeType,
                pGetAllNodeData = tei.pGetAllNodeData,
                pGetEnabledCMDs = tei.pGetEnabledCMDs,
                pUpdateTransformation = tei.pUpdateTransformation,
                pGetGlobalCollOffset = tei.pGetGlobalCollOffset,
                pGetCurrentID = tei.pGetCurrentID,
                pGetNodeByAnyID = tei.pGetNodeByAnyID,
                pGetLatestPath = tei.pGetLatestPath,
                pGetNumOfTools = tei.pGetNumOfTools,
                pGetFileDefName = tei.pGetFileDefName,
                pAddJointTempNode = tei.pAddJointTempNode,
                pSetAdditionData = tei.pSetAdditionData,
                pSetToolRefVisible = tei.pSetToolRefVisible,
                pActivateTLengthCorr = tei.pActivateTLengthCorr,
                pSetVirtualJoint = tei.pSetVirtualJoint,
                pSetVirtualRB = tei.pSetVirtualRB,
                pResetVirtual = tei.pResetVirtual,
                pSetNodeForPath = tei.pSetNodeForPath,
                pMoveMachine = tei.pMoveMachine
            };
        }
        #endregion Constructor
    }

    /// <summary>
    /// Mirrors NeutralMethods for the CMDCollection delegates. Here every property starts null,
    /// every setter is private, and the conversion operator below is the only code that assigns
    /// them.
    /// </summary>
    public class UndoDemandingMethods
    {

        #region Public properties
        public CMDCollection.tAddElement pAddElement { get; private set; } = null;
        public CMDCollection.tAddSTLFile pAddSTLFile { get; private set; } = null;
        public CMDCollection.tAddMeasurePoint pAddMeasurePoint { get; private set; } = null;
        public CMDCollection.tAddComplexElement pAddComplexElement { get; private set; } = null;
        /// <summary>
        /// Insert and add share delegate types (tAddElement, tAddComplexElement), so each pair has
        /// the same call shape; only the property chosen decides which operation runs.
        /// </summary>
        public CMDCollection.tAddElement pInsertElement { get; private set; } = null;
        public CMDCollection.tAddComplexElement pInsertComplexElement { get; private set; } = null;
        public CMDCollection.tDeleteElement pDeleteElement { get; private set; } = null;
        public CMDCollection.tDeleteFrame pDeleteFrame { get; private set; } = null;
        public CMDCollection.tReplaceSTL pReplaceSTL { get; private set; } = null;
        public CMDCollection.tMoveElement pMoveElement { get; private set; } = null;
        public CMDCollection.tMoveBody pMoveBody { get; private set; } = null;
        public CMDCollection.tMoveBodyMeasured pMoveBodyMeasured { get; private set; } = null;
        public CMDCollection.tMoveFrame pMoveFrame { get; private set; } = null;
        #endregion Public properties

        #region Subtrees and References
        public CMDCollection.tSelectReference pSelectReference { get; private set; } = null;
        public CMDCollection.tSelectToolRef pSelectToolRef { get; private set; } = null;
        public CMDCollection.tDeleteReference pDeleteReference { get; private set; } = null;
        public CMDCollection.tSelectSubtreeMeasPoint pSelectSubtreeMeasPoint { get; private set; } = null;
        public CMDCollection.tDeleteSubtreeMeasPoint pDeleteSubtreeMeasPoint { get; private set; } = null;
        #endregion Subtrees and References

        #region Additional element modification
        public CMDCollection.tSetAxisJoint pSetAxisJoint { get; private set; } = null;
        public CMDCollection.tUpdateCollOffset pUpdateCollOffset { get; private set; } = null;
        #endregion Additional element modification

        public CMDCollection.tColorSTL pColorSTL { get; private set; } = null;

        public CMDCollection.tSetMeasMethod pSetMeasMethod { get; private set; } = null;

        #region Constructor
        /// <summary>
        /// Copies every delegate from cmdc into a new table in one object initializer. As with the
        /// neutral table, a null cmdc throws NullReferenceException, and later reassignments on
        /// cmdc are not seen by the result.
        /// </summary>
        public static explicit operator UndoDemandingMethods(CMDCollection cmdc)
        {
            return new UndoDemandingMethods
            {
                pAddElement = cmdc.pAddElement,
                pAddSTLFile = cmdc.pAddSTLFile,
                pAddMeasurePoint = cmdc.pAddMeasurePoint,
                pAddComplexElement = cmdc.pAddComplexElement,
                pInsertElement = cmdc.pInsertElement,
                pInsertComplexElement = cmdc.pInsertComplexElement,
                pDeleteElement = cmdc.pDeleteElement,
                pDeleteFrame = cmdc.pDeleteFrame,
                pReplaceSTL = cmdc.pReplaceSTL,
                pMoveElement = cmdc.pMoveElement,
                pMoveBody = cmdc.pMoveBody,
                pMoveBodyMeasured = cmdc.pMoveBodyMeasured,
                pMoveFrame = cmdc.pMoveFrame,

                pSelectReference = cmdc.pSelectReference,
                pSelectToolRef = cmdc.pSelectToolRef,
                pDeleteReference = cmdc.pDeleteReference,
                pSelectSubtreeMeasPoint = cmdc.pSelectSubtreeMeasPoint,
                pDeleteSubtreeMeasPoint = cmdc.pDeleteSubtreeMeasPoint,

                pSetAxisJoint = cmdc.pSetAxisJoint,

                pUpdateCollOffset = cmdc.pUpdateCollOffset,
                pColorSTL = cmdc.pColorSTL,
                pSetMeasMethod = cmdc.pSetMeasMethod
            };
        }
        #endregion
    }
}
