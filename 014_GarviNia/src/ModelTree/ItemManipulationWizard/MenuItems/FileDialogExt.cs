/*
 * Shows a standard Windows file dialog through an ExternalMenuItem wrapper and keeps the chosen
 * path when the dialog succeeds. FileDialogExt fills the dialog's filter, title and default name
 * from FColl.Ask. Each subclass sets ExternalUI to a save or open dialog in its constructor. After
 * showing the dialog, each subclass asks to go Next on success or Back on cancel. Validate then
 * passes the chosen path to the data layer as ElementAdditionData and either adds a complex
 * element or replaces an STL.
 */
using Microsoft.Win32;
using GarviNia.ModelTree.DataHandling.EditorData;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    class FileDialogExt : MenuItemBase, IExternalItem
    {
        public object ExternalUI { get; protected set; }

        public string SelectedFileName { get; protected set; } = "";

        protected bool ExtSuccess { get; set; }

        protected override void Show()
        {
            // Show does nothing unless ExternalUI holds a FileDialog, so a subclass must assign
            // one before Show runs.
            if (ExternalUI is FileDialog)
            {
                FileDialog iDialog = ExternalUI as FileDialog;
                // FColl must already be set here, because the filter and default file name are
                // read from it on every Show.
                iDialog.Filter = FColl.Ask.pGetFileFilter();
                iDialog.Title = ItemName;
                iDialog.FileName = FColl.Ask.pGetFileDefName();

                // UI is cast to ExternalMenuItem without a check. ExtSuccess keeps the dialog
                // outcome for Validate and for the subclasses' Show.
                ExtSuccess = ((ExternalMenuItem)UI).Show(iDialog);
                if (ExtSuccess)
                {
                    // On cancel, SelectedFileName keeps its earlier value, but ExtSuccess is false
                    // then, so no Validate uses it.
                    SelectedFileName = iDialog.FileName;
                }
            }
        }
        public override bool CheckValidity()
        {
            // Validity comes entirely from the child item; without a child that implements
            // IMenuItem the item is never valid.
            if (ChildItem is IMenuItem)
                return ((IMenuItem)ChildItem).CheckValidity();
            else
                return false;
        }
    }

    class SaveSTLExt : FileDialogExt
    {
        public SaveSTLExt() : base()
        {
            ExternalUI = new SaveFileDialog();
            UI = new ExternalMenuItem();
            
        }

        public override bool Validate()
        {
            if (ExtSuccess)
            {
                FColl.Ask.pSetAdditionData(new ElementAdditionData(SelectedFileName));
                // The addition data set on the line above goes with this call, and any result
                // below zero counts as failure.
                return FColl.Do.pAddComplexElement((object)null) > -1;
            }
            else
            {
                Msg = "Provide name to save file!";
                return false;
            }
        }

        protected override void Show()
        {
            base.Show();
            // Closing the dialog moves the wizard on its own: Next after a chosen file, Back after
            // a cancel.
            if (ExtSuccess)
                OnOperationRequest(this, new OpEventArgs(ID, MenuItems.eOperation.Next));
            else
                OnOperationRequest(this, new OpEventArgs(ID, MenuItems.eOperation.Back));
        }
    }

    class OpenFileExt : FileDialogExt
    {
        public OpenFileExt() : base()
        {
            ExternalUI = new OpenFileDialog();
            UI = new ExternalMenuItem();
        }

        public override bool Validate()
        {
            if (ExtSuccess)
            {
                FColl.Ask.pSetAdditionData(new ElementAdditionData(SelectedFileName));
                return FColl.Do.pAddComplexElement((object)null) > -1;
            }
            else
            {
                Msg = "No item is selected to open!";
                return false;
            }
        }

        protected override void Show()
        {
            base.Show();
            if (ExtSuccess)
                OnOperationRequest(this, new OpEventArgs(ID, MenuItems.eOperation.Next));
            else
                OnOperationRequest(this, new OpEventArgs(ID, MenuItems.eOperation.Back));
        }
    }

    class ReplaceSTLExt : FileDialogExt
    {
        public ReplaceSTLExt() : base()
        {
            ExternalUI = new OpenFileDialog();
            UI = new ExternalMenuItem();
        }

        public override bool Validate()
        {
            if (ExtSuccess)
            {
                FColl.Ask.pSetAdditionData(new ElementAdditionData(SelectedFileName));
                // Unlike the other two subclasses, success here is the boolean returned by
                // pReplaceSTL, not an index check.
                return FColl.Do.pReplaceSTL();
            }
            else
            {
                Msg = "No item is selected to replace current element!";
                return false;
            }
        }

        protected override void Show()
        {
            base.Show();
            if (ExtSuccess)
                OnOperationRequest(this, new OpEventArgs(ID, MenuItems.eOperation.Next));
            else
                OnOperationRequest(this, new OpEventArgs(ID, MenuItems.eOperation.Back));
        }
    }
}
