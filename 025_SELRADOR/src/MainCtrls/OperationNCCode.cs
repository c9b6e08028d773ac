/*
 * Holds generated NC code grouped by sub panel. An OperationNCCode carries an operation type, a
 * name and a list of SubPanelNCCode pieces, each tagged with the technology stage it belongs to.
 * All values are set once in the constructors and only read afterwards.
 */
using System.Collections.Generic;

namespace SELRADOR.MainCtrls
{
    class OperationNCCode
    {
        public string OperationType { get; private set; } = "";
        public string SubPanelType { get; private set; } = "";
        public List<SubPanelNCCode> PanelNCCodeList { get; private set; }
        /// <summary>
        /// iOpName is stored as SubPanelType, and the list is kept by reference rather than copied.
        /// </summary>
        public OperationNCCode(List<SubPanelNCCode> iPanelNCCodeList, string iOperationType, string iOpName)
        {
            PanelNCCodeList = iPanelNCCodeList;
            OperationType = iOperationType;
            SubPanelType = iOpName;
        }
    }

    public class SubPanelNCCode
    {
        public string OperationType { get; private set; } = "";
        public string NCCode { get; private set; }
        public TechnologyType SubPanelType { get; private set; }
        public SubPanelNCCode(string iNCCode, string iOperationType, TechnologyType eTechnologyType)
        {
            NCCode = iNCCode;
            OperationType = iOperationType;
            SubPanelType = eTechnologyType;
        }


        /// <summary>
        /// Stage that a piece of NC code belongs to.
        /// </summary>
        public enum TechnologyType
        {
            Rough,
            Finish,
            Always,
            Start,
            End
        }




    }

}
