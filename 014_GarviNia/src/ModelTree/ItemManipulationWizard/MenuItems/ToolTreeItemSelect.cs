/*
 * Tree selection step for choosing a tool node, checked through each node's reference view. It
 * rebuilds the tree on ShowNext, attaches the child item from InitChildren to tool nodes and
 * preselects the current reference node. Picks are previewed and committed as the reference
 * selection.
 */
using System.Collections.Generic;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Structures.Tools;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    class ToolTreeItemSelect : TreeItemSelectBase
    {
        /// <summary>
        /// Empty until InitChildren is called, so before that every item gets a null child.
        /// </summary>
        private Dictionary<eNodeType, object> ChildByType = new Dictionary<eNodeType, object>();

        public ToolTreeItemSelect()
            : base(eLightTreeMode.ToolNodeSelect) {
            UI = new TreeViewLight();
            ((TreeViewLight)UI).TreeSource = Source;
            Subscribe();
            this.EnabledTypes.Add(eNodeType.Tool);
        }


        public override void ShowNext() {
            base.ShowNext();
            SetChildByType(ChildByType);

            var sel = FColl.Ask.pGetRefNode();
            if (sel != null)
                SelectItemOfID(sel.CustomID);

            OnOperationRequest(this, new OpEventArgs(ID, SelectedNode != null, true));
        }

        public override bool Validate() {
            if (SelectedNodeItem != null) {
                // Succeeds only when setting the reference returns a non-negative result.
                return FColl.Do.pSelectReference(SelectedNode.GetNode(eNodeOp.Reference)) > -1;
            }
            else {
                Msg = "No item is selected!";
                return false;
            }
        }

        public void InitChildren(object iChTool) {
            // Replaces any earlier mapping, so only tool nodes carry the given child.
            ChildByType.Clear();
            ChildByType.Add(eNodeType.Tool, iChTool);
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null) {
            // The base runs first, so the preview uses the already checked pick, or null if that
            // pick was rejected.
            base.OnOpRequestUI(iRequestedOp, iData);

            if (iRequestedOp == eOperation.ItemSelected) {
                if (SelectedNode != null)
                    FColl.Ask.pPreviewSelectReference(SelectedNode.GetNode(eNodeOp.Reference));
                else
                    FColl.Ask.pPreviewSelectReference(null);
            }
        }
    }
}
