/*
 * Operation with a single subprogram panel: its NC code is that panel's output alone, and the
 * edited file name is handed to every panel.
 */
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
    class SubprogramOperation : OperationBase
    {
        public override string InternalID
        {
            get
            {
                return "SUBPROGRAMOPERATION";
            }
        }
        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.Subprogram;
            }
        }

        public SubprogramOperation(OperationsCtor iOpData) : base(iOpData)
        {
            MyIcon = "Subprogram_inverz";
            // This is the only panel, so index 0 in GenerateNCCode refers to it.
            SubprogramPanelInput sp = new SubprogramPanelInput(new SubPanelCtor("lorleTo_LOGO", "", lorleToLang.Subprogram, false, false, iOpData));
            sp.MyIcon = "Subprogram";
            AddInputPanel(sp);
        }

        public override string GenerateNCCode(GenerateNCData genData)         
        {
            string NCCode = "";
            NCCode += InputPanelList[0].GetPanelNCCode(0, genData);
            return NCCode;
        }

        public override bool SetEditedFileName(string ieditedFile)
        {
            // Every panel receives the same file name, and the method always reports success.
            foreach (SubOpDataBase item in InputPanelList)
            {
                item.editedFile = ieditedFile;
            }
            return true;
        }
    }
}
