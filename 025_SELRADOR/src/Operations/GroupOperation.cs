using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Operation that only holds a list of other operations. All members below depend on SetPanels
    /// having placed a GroupPanelInput at index 0.
    /// </summary>
    public class GroupOperation : OperationBase
    {
        public override string InternalID
        {
            get
            {
                return "GROUP";
            }
        }

        public override string DefaultUserName
        {
            // This name is a fixed literal and, unlike the other operations, does not come from
            // lorleToLang.
            get { return "Group"; }
        }
        public GroupOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "groupOp_inverz";
        }

        public override void SetPanels(OperationsCtor iOpData)
        {
            // Empty help and name strings are passed, so this panel has no help text and no title.
            SubOpData.GroupPanelInput Panel0 = new SubOpData.GroupPanelInput(new SubOpData.SubPanelCtor("groupOp", "", "", false, false, iOpData)) { MyIcon = "groupOp_inverz" };
            AddInputPanel(Panel0);

        }
        /// <summary>
        /// Calling this before SetPanels throws, because index 0 does not exist yet.
        /// </summary>
        public void AddOperationIds(List<CNCWord> OpIDs, int newBtnId)
        {
            (InputPanelList[0] as SubOpData.GroupPanelInput).AddOperations(OpIDs, newBtnId);
        }
        public void UpdateOperationIds(List<CNCWord> OpIDs, int newBtnId)
        {
            (InputPanelList[0] as SubOpData.GroupPanelInput).UpdateOperations(OpIDs, newBtnId);
        }

        public void DeleteThisOpFromList(List<CNCWord> OPIds, int OpName)
        {
            (InputPanelList[0] as SubOpData.GroupPanelInput).DeleteThisOP(OPIds, OpName);
        }

        /// <summary>
        /// A group emits no NC code of its own.
        /// </summary>
        public override string GenerateNCCode(GenerateNCData GenData)
        {
            return "";
        }

        public void RenameThisOpInList(int id, string newName)
        {
            (InputPanelList[0] as SubOpData.GroupPanelInput).RenameThisOP(id, newName);
        }

        public void ReAddressThisOpInList(List<CNCWord> OPIds, int oldIndex, int newIndex)
        {
            (InputPanelList[0] as SubOpData.GroupPanelInput).ReAddressThisOP(OPIds, oldIndex, newIndex);
        }

        /// <summary>
        /// Returns the list produced by the group panel.
        /// </summary>
        public List<string> GetSelectedOpsList()
        {
            return (InputPanelList[0] as SubOpData.GroupPanelInput).GetSelectedOps();
        }

        /// <summary>
        /// The result comes straight from the group panel's import.
        /// </summary>
        public bool ImportWindowinputs(string iFileName)
        {
            return (InputPanelList[0] as SubOpData.GroupPanelInput).ImportWindowinputs(iFileName);
        }
    }
}
