/*
 * Menu item base that presents a list of selectable buttons and lets the user pick one. Selection
 * and AllChildren are kept in step: every button added or loaded also adds its Child to
 * AllChildren, and removing a button removes its Child. The UI reports picks through
 * OnOpRequestUI, which stores SelectedBtn. ChildItem then exposes that button's Child, and
 * Validate refuses to proceed while nothing is picked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GarviNia.ModelTree.Structures.Tools;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    class BranchingItemBase : MenuItemBase, IBranchingItem
    {
        #region Interface

        private ObservableCollection<ISelectable> _selection = new ObservableCollection<ISelectable>();
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged so bound views switch to the new
        /// instance.
        /// </summary>
        public ObservableCollection<ISelectable> Selection {
            get { return _selection; }
            protected set {
                _selection = value;
                OnPropertyChanged("Selection");
            }
        }

        protected virtual ISelectable SelectedBtn { get; set; }
        public List<Object> AllChildren { get; protected set; } = new List<Object>();

        #region IBranchingItem --------------------------------------------

        public virtual bool HasSelected {
            get { return SelectedBtn != null; }
        }


        public virtual void Init(List<ISelectable> iSelection) {
            if (iSelection != null)
                LoadSource(iSelection);
        }

        /// <summary>
        /// Null items are rejected. The same item can be added more than once, and its Child is
        /// added again each time.
        /// </summary>
        public virtual bool AddItem(ISelectable newItem) {
            if (newItem != null) {
                Selection.Add(newItem);
                AllChildren.Add(newItem.Child);
                return true;
            }

            return false;
        }

        public virtual bool RemoveItem(ISelectable newItem) {
            // Only items currently in Selection are removed. List.Remove drops the first equal
            // Child, which matters when several buttons share one Child.
            if (newItem != null && Selection.Contains(newItem)) {
                AllChildren.Remove(newItem.Child);
                Selection.Remove(newItem);
                return true;
            }

            return false;
        }

        public virtual void ChangeSource(List<ISelectable> newSource) {
            LoadSource(newSource);
        }


        /// <summary>
        /// Clears IsSelected on every button before dropping the stored pick, so the UI and
        /// SelectedBtn agree afterwards.
        /// </summary>
        public virtual void ForgetSelected() {
            for (int i = 0; i < _selection.Count; i++) {
                if (Selection[i] != null && Selection[i].IsSelected)
                    Selection[i].IsSelected = false;
            }

            SelectedBtn = null;
        }

        #endregion

        #region IMenuItem -------------------------------------------------

        /// <summary>
        /// Setting is ignored; the child always follows the selected button.
        /// </summary>
        public override object ChildItem {
            get { return SelectedBtn != null ? SelectedBtn.Child : null; }
            set { /*Sets no child*/ }
        }


        protected override void Show() {
            // Reports to listeners, as soon as the item is shown, whether a pick already exists.
            OnOperationRequest(this, new OpEventArgs(ID, HasSelected, true));
        }


        public override bool CheckValidity() {
            return HasSelected;
        }

        public override bool Validate() {
            bool val = CheckValidity();
            // Msg is set only on failure; a successful check leaves it as it was.
            if (!val)
                Msg = "No item is selected. Select an item to proceed.";

            return val;
        }

        #endregion

        #endregion

        /// <summary>
        /// Rebuilds both lists from scratch in the given order. A stored pick survives only if the
        /// same button is in the new list; otherwise it is cleared.
        /// </summary>
        private void LoadSource(List<ISelectable> iBtnList) {
            AllChildren.Clear();
            Selection.Clear();

            foreach (ISelectable btn in iBtnList) {
                Selection.Add(btn);
                AllChildren.Add(btn.Child);
            }

            if (SelectedBtn != null && !Selection.Contains(SelectedBtn))
                SelectedBtn = null;
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null) {
            switch (iRequestedOp) {
                case eOperation.ChangeEnabled:
                    OnOperationRequest(UI, new OpEventArgs(ID, SelectedBtn != null, true));
                    break;

                case eOperation.ItemSelected:
                    // Data that is not an ISelectable keeps the previous pick, which is then
                    // reported back to the UI.
                    if (iData is ISelectable)
                        SelectedBtn = (ISelectable)iData;
                    OnOperationRequest(UI, new OpEventArgs(ID, iRequestedOp, (object)SelectedBtn));
                    break;

                // Navigation ops are forwarded without data; operations not listed here are
                // ignored.
                case eOperation.None:
                case eOperation.Next:
                case eOperation.Back:
                    OnOperationRequest(UI, new OpEventArgs(ID, iRequestedOp, (object)null));
                    break;
            }
        }
    }
}
