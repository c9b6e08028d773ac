/*
 * An immutable record of one imported operation: the type to instantiate, its numeric id, custom
 * name, text lines, the ClickReally and enabled flags, and an id string, all fixed by the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace SELRADOR.MainCtrls
{
    public class OperationImport
    {
        public OperationImport(System.Type iInewType, int iImportedId, string iImportedCustomName, List<string> iImportedOperationText, bool iClickReally, bool iOpEnabled, string iOpId)
        {
            NewType = iInewType;
            ImportedId = iImportedId;
            ImportedCustomName = iImportedCustomName;
            // The list is stored by reference, so later changes by the caller show through
            // ImportedOperationText.
            ImportedOperationText = iImportedOperationText;
            ClickReally = iClickReally;
            OpEnabled = iOpEnabled;
            OpId = iOpId;
        }

        public Type NewType { get; private set; }
        public int ImportedId { get; private set; }
        public string ImportedCustomName { get; private set; }
        public List<string> ImportedOperationText { get; private set; }
        public bool ClickReally { get; private set; }
        public bool OpEnabled { get; private set; }
        public string OpId { get; private set; }
    }
}
