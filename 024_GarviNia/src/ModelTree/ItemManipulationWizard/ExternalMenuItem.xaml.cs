/*
 * Wraps an outside dialog as one wizard step. Init(int, string, EditorMethods) supplies the ID,
 * name and editor methods, and Init(object) supplies the dialog; both must run before Show, which
 * opens the dialog only when it is a Microsoft.Win32.FileDialog. Confirming raises OpRequest with
 * Next, and cancelling raises it with Back. Validate then carries out the step through FColl,
 * choosing the action from the editor's latest path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using static GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.ItemManipulation;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    public partial class ExternalMenuItem : UserControl, IExternalItem
    {
        #region Private variables
        private EditorMethods FColl;
        /// <summary>
        /// True only after the dialog was confirmed during the current Show; Validate does nothing
        /// until it is set.
        /// </summary>
        private bool ExtSuccessful = false;
        #endregion

        #region Interface implementation
        /// <summary>
        /// Interface property that prevents the window's
        /// refreshment when the progress status is changed.
        /// </summary>
        public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);
        #endregion

        #region Constructor
        public ExternalMenuItem()
        {
            InitializeComponent();
        }
        #endregion

        #region Interface implementation

        public int ID { get; private set; }
        public string ItemName { get; private set; }

        /// <summary>
        /// Property holding the external object.
        /// </summary>
        public object ExternalUI { get; private set; }
        public object ParentItem { get; set; }
        public object ChildItem { get; set; }

        /// <summary>
        /// Interface property. Currently not used.
        /// </summary>
        public double FontSizeM { get; set; }

        public bool Subscribed { get; set; }

        public event EventHandler OpRequest;

        public void Init(int iID, string iName, EditorMethods functions)
        {
            ID = iID;
            ItemName = iName;
            FColl = functions;
        }

        public void Init(object uiElement)
        {
            ExternalUI = uiElement;
        }

        public void Show()
        {
            // Cleared first so a success from an earlier showing cannot let Validate act now; for
            // any other kind of ExternalUI nothing opens and Validate returns false.
            ExtSuccessful = false;
            if (ExternalUI is Microsoft.Win32.FileDialog) ShowFD();
        }

        public bool Validate()
        {
            if (ExtSuccessful)
            {
                // Only the AddElement and SwapSTL paths are handled; any other path falls through
                // to false.
                switch (FColl.Ask.pGetLatestPath())
                {
                    case ePath.AddElement:
                        // A return of 0 or more counts as success, so only negative results fail.
                        return FColl.Do.pAddComplexElement(null) > -1;
                    case ePath.SwapSTL:
                        return FColl.Do.pReplaceSTL();
                }
            }
            return false;
        }

        public bool CheckValidity()
        {
            // Validity is delegated to the child when it is an IMenuItem; with no child, or a
            // child of another type, the step is invalid.
            if (ChildItem is IMenuItem) return ((IMenuItem)ChildItem).CheckValidity();
            return false;
        }
        #endregion

        #region UI

        private void ShowFD()
        {
            var fileDialog = ExternalUI as Microsoft.Win32.FileDialog;
            fileDialog.Filter = FColl.Ask.pGetFileFilter();
            fileDialog.Title = ItemName;
            fileDialog.FileName = FColl.Ask.pGetFileDefName();
            // ShowDialog returns a nullable bool, so both cancel (false) and no result (null) take
            // the Back branch.
            if (fileDialog.ShowDialog() == true)
                FileDialogSuccess(fileDialog.FileName);
            else
                OnOperationRequest(new OpEventArgs(ID, eOperation.Back));
        }
        #endregion

        #region Local methods
        private void FileDialogSuccess(string fName)
        {
            // Set before Next is raised, so any handler that calls Validate in response already
            // sees the confirmed state.
            ExtSuccessful = true;

            // Only these three IDs pass the chosen file name on as addition data; other IDs
            // advance without storing it.
            if (ID == 4 || ID == 9 || ID == 18)
                FColl.Ask.pSetAdditionData(new ElementAdditionData(fName));

            OnOperationRequest(new OpEventArgs(ID, eOperation.Next));
        }
        private void OnOperationRequest(OpEventArgs e)
        {
            OpRequest?.Invoke(this, e);
        }

        public override string ToString()
        {
            return ItemName;
        }
        #endregion
    }
}
