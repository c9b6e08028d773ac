/*
 * Groups the editor's callbacks into two delegate bundles held by EditorMethods: Ask, a
 * NeutralMethods, and Do, an UndoDemandingMethods. Each bundle is a set of delegate-typed
 * properties filled by its class's explicit conversion operator, which copies the matching
 * delegates in one object initializer. NeutralMethods converts from a TreeEditorInterface and
 * UndoDemandingMethods from a CMDCollection. EditorMethods itself only stores the two references
 * it is given.
 */
using System.Collections.Generic;
using GLVisualizerNET;
using NCT;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Holds the two bundles side by side without copying or checking them, so a null argument
    /// leaves that field null and a call through it throws NullReferenceException.
    /// </summary>
    public class EditorMethods
    {
        /// <summary>
        /// Bound to iNoUndo, whose type converts from TreeEditorInterface.
        /// </summary>
        public readonly NeutralMethods Ask;
        /// <summary>
        /// Bound to iUndo, whose type converts from CMDCollection; both fields are set once in the
        /// constructor and never replaced.
        /// </summary>
        public readonly UndoDemandingMethods Do;

        public EditorMethods(NeutralMethods iNoUndo, UndoDemandingMethods iUndo)
        {
            this.Ask = iNoUndo;
            this.Do = iUndo;
        }
    }
    /// <summary>
    /// A snapshot of the delegate values a TreeEditorInterface holds at conversion time;
    /// reassigning a member on that interface afterwards is not seen here. With no declared
    /// constructor, new NeutralMethods() elsewhere yields an object whose every delegate is null.
    /// </summary>
    public class NeutralMethods
    {
        /// <summary>
        /// Every property starts null and, except pGetSelectedAxisSlider, has a private setter, so
        /// only code inside this class, the conversion operator, can fill it.
        /// </summary>
        public TreeEditorInterface.tPreviewSelectReference pPreviewSelectReference { get; private set; } = null;
        public TreeEditorInterface.tAffirmChanges pAffirmChanges { get; private set; } = null;
        public TreeEditorInterface.tCancelChanges pCancelChanges { get; private set; } = null;
        public TreeEditorInterface.tPreviewSelectSubtreeMeasPoint pPreviewSelectSubtreeMeasPoint { get; private set; } = null;
        /// <summary>
        /// The one property with a public setter: code holding a NeutralMethods can replace this
        /// delegate after conversion without touching the TreeEditorInterface it came from.
        /// </summary>
        public TreeEditorInterface.tGet<SliderData> pGetSelectedAxisSlider { get; set; } = null;
        public TreeEditorInterface.tGetJointData pGetJointData { get; private set; } = null;
        public TreeEditorInterface.tGet<string> pGetFileFilter { get; private set; } = null;
        public TreeEditorInterface.tGet<bool> pGetReferenceIsTool { get; private set; } = null;
        public TreeEditorInterface.tGet<matH4> pGetRefMatrix { get; private set; } = null;
        public TreeEditorInterface.tGet<matH4> pGetMeasFrame { get; private set; } = null;
        public TreeEditorInterface.tGet<matH4> pGetMeasMatrix { get; private set; } = null;
        public TreeEditorInterface.tGet<Dictionary<ePath, eSeqState>> pGetPathStates { get; private set; } = null;
        public TreeEditorInterface.tGetAllMenuStates pGetAllMenuStates { get; private set; } = null;
        public TreeEditorInterface.tGetVisualTree pGetVisualTree { get; private set; } = null;
        public TreeEditorInterface.tGetToolFrameID pGetToolFrameID { get; private set; } = null;
        public TreeEditorInterface.tGet<eCorner[]> pGetRefCorner { get; private set; } = null;
        public TreeEditorInterface.tGet<eCorner[]> pGetMeasCorner { get; private set; } = null;
        public TreeEditorInterface.tGetNode pGetRefNode { get; private set; } = null;
        public TreeEditorInterface.tGet<NodeBase> pGetSelectedNode { get; private set; } = null;
        public TreeEditorInterface.tGet<TreeEditorInterface.ePermission> pGetPermissionLevel { get; private set; } = null;
        public TreeEditorInterface.tGetNodeByID pGetNodeByID { get; private set; } = null;
        public TreeEditorInterface.tGetNodeContByID pGetNodeContByID { get; private set; } = null;
        public TreeEditorInterface.tGetNode pGetVirtualSelected { get; private set; } = null;
        public TreeEditorInterface.tGet<TreeHandler.eTree> pGetTreeType { get; private set; } = null;
        public TreeEditorInterface.tGetAllNodeData pGetAllNodeData { get; private set; } = null;
        public TreeEditorInterface.tGet<ModelCMDHandler.EnabledCMDs> pGetEnabledCMDs { get; private set; } = null;
        public TreeEditorInterface.tUpdateTransformation pUpdateTransformation { get; private set; } = null;
        public TreeEditorInterface.tGet<double> pGetGlobalCollOffset { get; private set; } = null;
        public TreeEditorInterface.tGetCurrentID pGetCurrentID { get; private set; } = null;
        /// <summary>
        /// Shares the tGetNodeByID delegate type with pGetNodeByID, so the two are interchangeable
        /// by signature even though they are copied from different interface members.
        /// </summary>
        public TreeEditorInterface.tGetNodeByID pGetNodeByAnyID { get; private set; } = null;
        public TreeEditorInterface.tGet<int> pGetNumOfTools { get; private set; } = null;
        public TreeEditorInterface.tGet<string> pGetFileDefName { get; private set; } = null;
        public TreeEditorInterface.tGet<string> pGetDefaultSubtreeName { get; private set; } = null;
        public TreeEditorInterface.tGet<string> pGetUserDirectory { get; private set; } = null;
        public TreeEditorInterface.tSetVirtualSelected pSetVirtualSelected { get; private set; } = null;
        public TreeEditorInterface.tVoid pStartMenuPath { get; private set; } = null;
        public TreeEditorInterface.tAddJointTempNode pAddJointTempNode { get; private set; } = null;
        public TreeEditorInterface.tSetAdditionData pSetAdditionData { get; private set; } = null;
        public TreeEditorInterface.tSetToolRefVisible pSetToolRefVisible { get; private set; } = null;
        public TreeEditorInterface.tActivateTLengthCorr pActivateTLengthCorr { get; private set; } = null;
        public TreeEditorInterface.tMoveMachine pMoveMachine { get; private set; } = null;
        public TreeEditorInterface.tGet<int> pGetVisible { get; private set; } = null;
        public TreeEditorInterface.tSetVisible pSetVisible { get; private set; } = null;


        /// <summary>
        /// Explicit, so a TreeEditorInterface becomes a NeutralMethods only through a cast. A null
        /// tei throws NullReferenceException on the first member read. Each property is copied from
        /// the interface member of the same name; a property added to this class but not listed
        /// here stays null.
        /// </summary>
        public static explicit operator NeutralMethods(TreeEditorInterface tei)
        {
            // The initializer can write the private setters only because it runs inside the class.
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
                pGetNodeContByID = tei.pGetNodeContByID,
                pGetVirtualSelected = tei.pGetVirtualSelected,
                pGetTreeType = tei.pGetTreeType,
                pGetAllNodeData = tei.pGetAllNodeData,
                pGetEnabledCMDs = tei.pGetEnabledCMDs,
                pUpdateTransformation = tei.pUpdateTransformation,
                pGetGlobalCollOffset = tei.pGetGlobalCollOffset,
                pGetCurrentID = tei.pGetCurrentID,
                pGetNodeByAnyID = tei.pGetNodeByAnyID,
                pGetNumOfTools = tei.pGetNumOfTools,
                pGetFileDefName = tei.pGetFileDefName,
                pGetDefaultSubtreeName = tei.pGetDefaultSubtreeName,
                pGetUserDirectory = tei.pGetUserDirectory,
                pGetAllMenuStates = tei.pGetAllMenuStates,
                pSetVirtualSelected = tei.pSetVirtualSelected,
                pStartMenuPath = tei.pStartMenuPath,
                pAddJointTempNode = tei.pAddJointTempNode,
                pSetAdditionData = tei.pSetAdditionData,
                pSetToolRefVisible = tei.pSetToolRefVisible,
                pActivateTLengthCorr = tei.pActivateTLengthCorr,
                pMoveMachine = tei.pMoveMachine,
                pGetVisible = tei.pGetVisible,
                pSetVisible = tei.pSetVisible
            };
        }
    }

    /// <summary>
    /// Counterpart of NeutralMethods for the CMDCollection delegates: filled the same way, by
    /// copying delegate references once in an explicit conversion, with no setter reachable from
    /// outside the class.
    /// </summary>
    public class UndoDemandingMethods
    {
        /// <summary>
        /// Copies all 23 delegates by name from cmdc; a null cmdc throws NullReferenceException,
        /// and a null member of cmdc stays null here.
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
                pSetMeasMethod = cmdc.pSetMeasMethod,
                pSetNodeName = cmdc.pSetNodeName
            };
        }
        /// <summary>
        /// Declared after the operator, which C# allows; each property still starts null until the
        /// conversion runs.
        /// </summary>
        public CMDCollection.tAddElement pAddElement { get; private set; } = null;
        public CMDCollection.tAddSTLFile pAddSTLFile { get; private set; } = null;
        public CMDCollection.tAddMeasurePoint pAddMeasurePoint { get; private set; } = null;
        public CMDCollection.tAddComplexElement pAddComplexElement { get; private set; } = null;
        /// <summary>
        /// Insert reuses the add delegate type, so pInsertElement takes the same arguments as
        /// pAddElement and only the CMDCollection member bound to it differs.
        /// </summary>
        public CMDCollection.tAddElement pInsertElement { get; private set; } = null;
        /// <summary>
        /// Likewise pInsertComplexElement reuses tAddComplexElement.
        /// </summary>
        public CMDCollection.tAddComplexElement pInsertComplexElement { get; private set; } = null;
        public CMDCollection.tDeleteElement pDeleteElement { get; private set; } = null;
        public CMDCollection.tDeleteFrame pDeleteFrame { get; private set; } = null;
        public CMDCollection.tReplaceSTL pReplaceSTL { get; private set; } = null;
        public CMDCollection.tMoveElement pMoveElement { get; private set; } = null;
        public CMDCollection.tMoveBody pMoveBody { get; private set; } = null;
        public CMDCollection.tMoveBodyMeasured pMoveBodyMeasured { get; private set; } = null;
        public CMDCollection.tMoveFrame pMoveFrame { get; private set; } = null;
        public CMDCollection.tSelectReference pSelectReference { get; private set; } = null;
        public CMDCollection.tSelectToolRef pSelectToolRef { get; private set; } = null;
        public CMDCollection.tDeleteReference pDeleteReference { get; private set; } = null;
        public CMDCollection.tSelectSubtreeMeasPoint pSelectSubtreeMeasPoint { get; private set; } = null;
        public CMDCollection.tDeleteSubtreeMeasPoint pDeleteSubtreeMeasPoint { get; private set; } = null;
        public CMDCollection.tSetAxisJoint pSetAxisJoint { get; private set; } = null;
        public CMDCollection.tUpdateCollOffset pUpdateCollOffset { get; private set; } = null;
        public CMDCollection.tColorSTL pColorSTL { get; private set; } = null;
        public CMDCollection.tSetMeasMethod pSetMeasMethod { get; private set; } = null;
        public CMDCollection.tSetNodeName pSetNodeName { get; private set; } = null;
    }
}
