/*
 * Tree selection step for choosing the measuring point of a subtree among rigid body link nodes,
 * judged by their measure view. Each ShowNext rebuilds the tree, attaches the child item from
 * InitChildren to rigid body link nodes and preselects the measuring node stored on the selected
 * node. Picks are previewed, and Validate commits the choice.
 */
using System.Collections.Generic;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Structures.Tools;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    class SubtreeMeasTreeItemSelect : TreeItemSelectBase
    {
        /// <summary>
        /// Holds null for rigid body links until InitChildren supplies the child item.
        /// </summary>
        private Dictionary<eNodeType, object> ChildByType { get; set; } = new Dictionary<eNodeType, object>()
                                                                           { { eNodeType.RigidBodyLink, null} };

        public SubtreeMeasTreeItemSelect()
            : base(eLightTreeMode.SubtreeMeasureSelect) {
            UI = new TreeViewLight();
            ((TreeViewLight)UI).TreeSource = Source;
            Subscribe();
            this.EnabledTypes.AddRange(new List<eNodeType>() { eNodeType.RigidBodyLink });
        }


        public override void ShowNext() {
            base.ShowNext();
            SetChildForTreeType();

            var sel = FColl.Ask.pGetVirtualSelected();
            // With no selected node, or no stored measuring node, nothing is preselected.
            var sel2 = sel?.SD.MeasNode;

            if (sel2 != null)
                SelectItemOfID(sel2.CustomID);

            OnOperationRequest(this, new OpEventArgs(ID, SelectedNode != null, true));
        }

        public override bool Validate() {
            if (SelectedNodeItem != null) {
                // Succeeds only when setting the measuring point returns a non-negative result.
                return FColl.Do.pSelectSubtreeMeasPoint(SelectedNode.GetNode(eNodeOp.Measure)) > -1;
            }
            else {
                Msg = "No item is selected!";
                return false;
            }
        }

        public void InitChildren(object iChLink) {
            ChildByType[eNodeType.RigidBodyLink] = iChLink;
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null) {
            // Base handling runs first, so a pick on a non-selectable node has already been
            // cleared and the preview is reset with null.
            base.OnOpRequestUI(iRequestedOp, iData);

            if (iRequestedOp == eOperation.ItemSelected) {
                if (SelectedNode != null)
                    FColl.Ask.pPreviewSelectSubtreeMeasPoint(SelectedNode.GetNode(eNodeOp.Measure));
                else
                    FColl.Ask.pPreviewSelectSubtreeMeasPoint(null);
            }
        }

        private void SetChildForTreeType(){
            SetChildByType(ChildByType);
        }
        
    }
}
