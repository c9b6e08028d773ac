/*
 * Editor panel for the reference of the tree node being edited. It shows the reference's name and
 * scene ID, lets the user open a list of candidate nodes and pick one with OK or a double click,
 * or remove the reference. It reports the choice through ReferenceChanged, where null means
 * removed. UpdateView receives each newly selected node; it keeps that node out of the candidate
 * list and puts the previous one back when it is a rigid body link or a tool. The info panel and
 * the selection list are always switched together.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für ReferenceNodeView.xaml
    /// </summary>
    public partial class ReferenceNodeView : UserControl, IEditorControl
    {
        #region MEMBERS
        /// <summary>
        /// Node whose reference is being edited. It is null until UpdateView receives a NodeView,
        /// and Select_Click does nothing while it is null.
        /// </summary>
        NodeView SelectedNode = null;
        #region PUBLIC

        /// <summary>
        /// Handler signature for ReferenceChanged. The argument is the chosen list item, or null
        /// when the reference was removed.
        /// </summary>
        public delegate void tReferenceChanged(object node);

        #endregion PUBLIC

        #region PRIVATE
        /// <summary>
        /// Button captions: SelectText while no reference is shown and ChangeText once one is.
        /// Empty is shown as name and ID when there is no reference and matches the "-" defaults of
        /// RefNodeName and RefNodeID.
        /// </summary>
        private readonly string SelectText = "Select";
        private readonly string ChangeText = "Change";
        private readonly string Empty = "-";

        #endregion PRIVATE

        #endregion MEMBERS

        #region PROPERTIES

        #region PUBLIC

        /// <summary>
        /// Referenz-Liste
        /// </summary>
        public ObservableCollection<object> ReferenceList
        {
            get { return (ObservableCollection<object>)this.GetValue(ReferenceListProperty); }
            set { this.SetValue(ReferenceListProperty, value); }
        }

        /// <summary>
        /// Candidate nodes for the selection list. The constructor gives each instance its own
        /// collection instead of this default, which is a single object shared by every instance.
        /// </summary>
        public static readonly DependencyProperty ReferenceListProperty =
            DependencyProperty.Register("ReferenceList", typeof(ObservableCollection<object>), typeof(ReferenceNodeView),
            new PropertyMetadata(new ObservableCollection<object>()));

        #endregion PUBLIC

        #endregion PROPERTIES

        #region PROPERTY-HELPER

        #region PROPERTY-DEPENDENCIES

        #region FontSizeM

        /// <summary>
        /// Komplette Schriftgröße
        /// </summary>
        public double FontSizeM
        {
            get { return (double)this.GetValue(FontSizeMProperty); }
            set { this.SetValue(FontSizeMProperty, value); }
        }

        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(double), typeof(ReferenceNodeView),
            new PropertyMetadata(12.0));

        #endregion FontSizeM

        #region RefNodeName

        /// <summary>
        /// Name Referenzknoten
        /// </summary>
        public string RefNodeName
        {
            get { return (string)this.GetValue(RefNodeNameProperty); }
            set { this.SetValue(RefNodeNameProperty, value); }
        }

        public static readonly DependencyProperty RefNodeNameProperty =
            DependencyProperty.Register("RefNodeName", typeof(string), typeof(ReferenceNodeView),
            new PropertyMetadata("-"));

        #endregion RefNodeName

        #region RefNodeID

        /// <summary>
        /// ID von Referenzknoten
        /// </summary>
        public string RefNodeID
        {
            get { return (string)this.GetValue(RefNodeIDProperty); }
            set { this.SetValue(RefNodeIDProperty, value); }
        }

        /// <summary>
        /// Scene ID of the referenced node as text, taken from SceneID.ToString().
        /// </summary>
        public static readonly DependencyProperty RefNodeIDProperty =
            DependencyProperty.Register("RefNodeID", typeof(string), typeof(ReferenceNodeView),
            new PropertyMetadata("-"));

        #endregion RefNodeID

        #region SelectBtnText

        /// <summary>
        /// Text auf Select-Button (Select/Change)
        /// </summary>
        public string SelectBtnText
        {
            get { return (string)this.GetValue(SelectBtnTextProperty); }
            set { this.SetValue(SelectBtnTextProperty, value); }
        }

        /// <summary>
        /// Empty until Init or DefaultView sets it to SelectText.
        /// </summary>
        public static readonly DependencyProperty SelectBtnTextProperty =
            DependencyProperty.Register("SelectBtnText", typeof(string), typeof(ReferenceNodeView),
            new PropertyMetadata(""));

        #endregion SelectBtnText

        #region DelBtnVisible

        /// <summary>
        /// Löschen-Button
        /// </summary>
        public Visibility DelBtnVisible
        {
            get { return (Visibility)this.GetValue(DelBtnVisibleProperty); }
            set { this.SetValue(DelBtnVisibleProperty, value); }
        }

        /// <summary>
        /// The delete button is shown only while a reference is set.
        /// </summary>
        public static readonly DependencyProperty DelBtnVisibleProperty =
            DependencyProperty.Register("DelBtnVisible", typeof(Visibility), typeof(ReferenceNodeView),
            new PropertyMetadata(Visibility.Collapsed));

        #endregion DelBtnVisible

        #region InfoVisible

        /// <summary>
        /// Informations-Panel
        /// </summary>
        public Visibility InfoVisible
        {
            get { return (Visibility)this.GetValue(InfoVisibleProperty); }
            set { this.SetValue(InfoVisibleProperty, value); }
        }

        public static readonly DependencyProperty InfoVisibleProperty =
            DependencyProperty.Register("InfoVisible", typeof(Visibility), typeof(ReferenceNodeView),
            new PropertyMetadata(Visibility.Visible));

        #endregion InfoVisible

        #region SelectionVisible

        /// <summary>
        /// Liste zum Auswählen
        /// </summary>
        public Visibility SelectionVisible
        {
            get { return (Visibility)this.GetValue(SelectionVisibleProperty); }
            set { this.SetValue(SelectionVisibleProperty, value); }
        }

        public static readonly DependencyProperty SelectionVisibleProperty =
            DependencyProperty.Register("SelectionVisible", typeof(Visibility), typeof(ReferenceNodeView),
            new PropertyMetadata(Visibility.Collapsed));

        #endregion SelectionVisible

        #endregion PROPERTY-DEPENDENCIES

        #endregion PROPERTY-HELPER

        #region OTHER-FUNCTIONS

        #region OWN-FUNCTIONS

        #region PUBLIC

        private void Select_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedNode != null)
            {
                // Preselects the current reference when one exists and the list contains it;
                // otherwise the list keeps its previous selection. The info panel is then swapped
                // for the selection list.
                if (SelectedNode.ED.RefData.Exists && ReferenceList.Contains(SelectedNode.ED.RefData.Node))
                {
                    refList.SelectedItem = SelectedNode.ED.RefData.Node;
                }
                InfoVisible = Visibility.Collapsed;
                SelectionVisible = Visibility.Visible;
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Resets the display to the no-reference state and reports null. SelectedNode and the
            // candidate list stay as they are.
            DefaultView();
            EventReferenceChangedFire(null);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the info panel without raising ReferenceChanged, so the displayed
            // reference is unchanged.
            SelectionVisible = Visibility.Collapsed;
            InfoVisible = Visibility.Visible;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            ItemSelected();
        }

        /// <summary>
        /// Double-clicking a list entry has the same effect as OK.
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ItemSelected();
        }

        #endregion PUBLIC

        #endregion OWN-FUNCTIONS

        #region DELEGATES-EVENT

        #region PUBLIC

        /// <summary>
        /// Referenzknotenänderung
        /// </summary>
        public event tReferenceChanged ReferenceChanged
        {
            add { eReferenceChanged += value; }
            remove { eReferenceChanged -= value; }
        }

        #endregion PUBLIC

        #region PRIVATE

        private tReferenceChanged eReferenceChanged;

        /// <summary>
        /// Raises ReferenceChanged only when a handler is attached; node defaults to null.
        /// </summary>
        private void EventReferenceChangedFire(object node = null)
        {
            if (eReferenceChanged != null)
                eReferenceChanged(node);
        }
        #endregion PRIVATE

        #endregion DELEGATES-EVENT

        #endregion OTHER-FUNCTIONS

        #region FUNCTIONS

        #region PUBLIC

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ReferenceNodeView()
        {
            // Set before InitializeComponent, so the collection already exists when the XAML is
            // loaded.
            ReferenceList = new ObservableCollection<object>();
            InitializeComponent();
        }

        /// <summary>
        /// List-Box initialisieren
        /// </summary>
        public void Init()
        {
            // Resets the button caption and empties the candidate list. The displayed name and ID
            // and SelectedNode are not touched.
            SelectBtnText = SelectText;
            Clear();
        }
        /// <summary>
        /// Referenz-Liste löschen
        /// </summary>
        public void Clear()
        {
            ReferenceList.Clear();
        }
        /// <summary>
        /// Referenz-Liste neu beladen
        /// </summary>
        /// <param name="refNodes">Neue Referenzknoten</param>
        public void Reload(List<NodeView> refNodes)
        {
            // Clears the list first and then adds through AddReference, so duplicates in refNodes
            // appear once. The node being edited is not filtered out here; only UpdateView removes
            // it.
            Clear();
            foreach (var item in refNodes)
                AddReference(item);
        }

        public void DefaultView()
        {
            // No-reference state: Select caption, no delete button, info panel shown and "-" for
            // name and ID.
            SelectBtnText = SelectText;
            DelBtnVisible = Visibility.Collapsed;
            InfoVisible = Visibility.Visible;
            SelectionVisible = Visibility.Collapsed;
            RefNodeName = Empty;
            RefNodeID = Empty;
        }

        public void UpdateView(object selectedNode)
        {
            // Only a NodeView argument is handled. Null or any other object leaves the view and
            // SelectedNode unchanged.
            if (selectedNode is NodeView)

            {
                //if changed => old selected to be added
                if (SelectedNode != null)
                    if (SelectedNode.NType == eNodeType.RigidBodyLink
                    || SelectedNode.NType == eNodeType.Tool)
                        AddReference(SelectedNode);

                if (selectedNode != null)
                {
                    // The previous node, if it was a rigid body link or a tool, has just gone back
                    // into the list. A new node of those types is taken out, so after this call
                    // the node being edited is not offered as its own reference. Selecting the
                    // same node again adds and then removes it, leaving the list as before.
                    SelectedNode = (NodeView)selectedNode;
                    if (SelectedNode.NType == eNodeType.RigidBodyLink || SelectedNode.NType == eNodeType.Tool)
                        DeleteReference(SelectedNode);
                    // With an existing reference, shows its CustomName and scene ID with the
                    // Change caption and the delete button; otherwise falls back to DefaultView.
                    if (SelectedNode.ED.RefData.Exists)
                    {
                        SelectBtnText = ChangeText;
                        DelBtnVisible = Visibility.Visible;
                        InfoVisible = Visibility.Visible;
                        SelectionVisible = Visibility.Collapsed;
                        RefNodeName = SelectedNode.ED.RefData.Node.CustomName;
                        RefNodeID = SelectedNode.ED.RefData.Node.SceneID.ToString();
                    }
                    else
                        DefaultView();
                }
                else
                {
                    SelectedNode = null;
                    DefaultView();
                }
            }
        }

        public void AddReference(object node)
        {
            // Contains uses the items' equality, so adding a node already in the list has no
            // effect.
            if (!ReferenceList.Contains(node))
            {
                ReferenceList.Add(node);
            }
        }

        public void DeleteReference(object node)
        {
            // Removing a node that is not in the list does nothing.
            if (ReferenceList.Contains(node))
                ReferenceList.Remove(node);
        }
        #endregion PUBLIC

        #region PRIVATE
        /// <summary>
        /// Wenn ein Node ausgewählt wird
        /// </summary>
        private void ItemSelected()
        {
            // The reference changes only when exactly one item is selected, and list items must be
            // NodeView objects for the casts. The view always returns to the info panel
            // afterwards, so OK with no selection acts like Cancel.
            if (refList.SelectedItem != null)
            {
                if (refList.SelectedItems.Count == 1)
                {
                    SelectBtnText = ChangeText;
                    DelBtnVisible = Visibility.Visible;
                    RefNodeName = ((NodeView)refList.SelectedItem).CustomName;
                    RefNodeID = ((NodeView)refList.SelectedItem).SceneID.ToString();
                    EventReferenceChangedFire(refList.SelectedItem);
                }
            }
            SelectionVisible = Visibility.Collapsed;
            InfoVisible = Visibility.Visible;
        }

        #endregion PRIVATE

        #endregion FUNCTIONS
    }
}
