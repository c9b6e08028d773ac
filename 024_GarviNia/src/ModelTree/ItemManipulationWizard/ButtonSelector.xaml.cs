/*
 * A wizard step that lets the user pick one ButtonData from a list. Init(id, name, functions) must
 * run before Show or Validate, since both call through FColl. Buttons enter SourceList through
 * Init(list)/ChangeSource, which replace the list, or through AddItem/RemoveItem, and AllChildren
 * mirrors each button's Child. Show copies SourceList into the bound BtnList, sets each button's
 * visibility from its permission, and reselects the remembered button. Selection changes and
 * double clicks go out as OpRequest events, and ChildItem exposes the selected button's Child.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
  /// <summary>
  /// Interaction logic for ButtonSelector.xaml
  /// </summary>
  public partial class ButtonSelector : UserControl, IBranchingItem, IMenuItem, ItemManipulation.IEditorControl
  {
      /// <summary>
      /// Null until the three-argument Init runs.
      /// </summary>
      private Command.EditorMethods FColl;
      /// <summary>
      /// Children of the buttons
      /// </summary>
      public List<object> AllChildren { get; private set; } = new List<object>();
      /// <summary>
      /// The last ButtonData the user chose. It is kept across Show calls as long as it is still in
      /// SourceList, and is compared by reference.
      /// </summary>
      private object SelectedBtn { get; set; }

      public int ID { get; private set; }
      public string ItemName { get; private set; }
      public object ParentItem { get; set; }
      public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);

      /// <summary>
      /// The setter discards its value; the child always comes from the selected button, and is
      /// null when nothing is selected.
      /// </summary>
      public object ChildItem
      {
        get
        {
          return (SelectedBtn is ButtonData)?((ButtonData)SelectedBtn).Child:null;
        }
        set { }
      }
      public bool HasSelected { get { return SelectedBtn != null; } }

      public double FontSizeM
      {
        get { return (double)GetValue(FontSizeMProperty); }
        set { SetValue(FontSizeMProperty, value); }
      }
      public static readonly DependencyProperty FontSizeMProperty =
        DependencyProperty.Register("FontSizeM", typeof(double), typeof(ButtonSelector),
          new PropertyMetadata(12.0));

      public bool Subscribed { get; set; }

      /// <summary>
      /// The master list. BtnList is only the displayed copy, so AddItem, RemoveItem and LoadSource
      /// become visible only after the next Show.
      /// </summary>
      private ObservableCollection<object> SourceList = new ObservableCollection<object>();

      public ButtonSelector()
      {
        // Set before InitializeComponent, so bindings made while the XAML loads already see this
        // instance's own list.
        SetValue(BtnListProperty, new ObservableCollection<object>());
        InitializeComponent();
      }
      public event EventHandler OpRequest;
      /// <summary>
      /// Buttons are compared by enum value. If the current level is 2 and a button's Permission is
      /// 3, the button is collapsed but still added to BtnList, so it stays in the list without
      /// being shown.
      /// </summary>
      public void Show()
      {
        BtnList.Clear();
        foreach (ButtonData b in SourceList)
        {
          if (b.Permission <= FColl.Ask.pGetPermissionLevel())
            b.Visible = Visibility.Visible;
          else
            b.Visible = Visibility.Collapsed;
          BtnList.Add(b);
        }
        // Drops a remembered selection whose button was removed since the last load.
        if (!SourceList.Contains(SelectedBtn))
          SelectedBtn = null;
        SelectBtn();
        // Tells listeners whether a selection exists, so they can update, for example, the
        // next-step state.
        OnOperationRequest(new OpEventArgs(ID, HasSelected, true));
      }
      public void Init(int iID, string iName, Command.EditorMethods functions)
      {
        ID = iID;
        ItemName = iName;
        FColl = functions;
      }
      public void Init(List<object> iBtnList)
      {
        // A null list keeps the current buttons. Every entry must be a ButtonData, or the cast in
        // LoadSource throws InvalidCastException.
        if (iBtnList != null) 
          LoadSource(iBtnList);
      }
      /// <summary>
      /// This should be checked by Window edits.accroding to the current state.
      /// If something is not satisfied, select proper item and change the window
      /// </summary>
      public bool Validate()
      {
        if (SelectedBtn is ButtonData)
        {
          if (ID == 5)
          {
            return FColl.Ask.pGetRefMatrix() != null;
          }
          else if (ID == 19)
          {
            FColl.Do.pSetMeasMethod((DataHandling.EditorData.eMeasMethod)((ButtonData)SelectedBtn).ResembledData);
            if ((DataHandling.EditorData.eMeasMethod)((ButtonData)SelectedBtn).ResembledData != DataHandling.EditorData.eMeasMethod.MeasTape
            && ((ButtonData)SelectedBtn).Child == null)
              return FColl.Do.pSelectToolRef() > -1;
            else return true;
          }
          else if (ID == 2 && ChildItem == null)
            return FColl.Do.pAddComplexElement(null) > -1;
          else return true;
        }
        else return false;
      }
      /// <summary>
      /// Only checks that a button is selected, without the side effects of Validate.
      /// </summary>
      public bool CheckValidity()
      {
        return SelectedBtn is ButtonData;
      }
      public bool AddItem(object newItem)
      {
        if (newItem is ButtonData)
        {
          SourceList.Add(newItem);
          AllChildren.Add(((ButtonData)newItem).Child);
          return true;
        }
        else return false;
      }
      public bool RemoveItem(object newItem)
      {
        // List.Remove drops only the first matching child. If two buttons share one Child, one
        // copy stays in AllChildren.
        if (newItem is ButtonData && SourceList.Contains(newItem))
        {
          AllChildren.Remove(((ButtonData)newItem).Child);
          SourceList.Remove(newItem);
          return true;
        }
        else return false;
      }
      public void ChangeSource(List<object> newSource)
      {
        LoadSource(newSource);
      }
      public void ForgetSelected()
      {
        // Clears both the list's selection and the remembered button, so the next Show selects
        // nothing.
        myList.SelectedIndex = -1;
        SelectedBtn = null;
      }
      public ObservableCollection<object> BtnList
      {
        get { return (ObservableCollection<object>)GetValue(BtnListProperty); }
        set { SetValue(BtnListProperty, value); }
      }
      /// <summary>
      /// The default collection in the metadata is one shared instance; each ButtonSelector gets its
      /// own collection in the constructor.
      /// </summary>
      public static readonly DependencyProperty BtnListProperty =
        DependencyProperty.Register("BtnList", typeof(ObservableCollection<object>), typeof(ButtonSelector),
          new PropertyMetadata(new ObservableCollection<object>()));
      public double BtnWidth
      {
        get { return (double)GetValue(BtnWidthProperty); }
        set { SetValue(BtnWidthProperty, value); }
      }
      public static readonly DependencyProperty BtnWidthProperty =
        DependencyProperty.Register("BtnWidth", typeof(double), typeof(ButtonSelector),
          new PropertyMetadata(200.0));

      public double BtnHeight
      {
        get { return (double)GetValue(BtnHeightProperty); }
        set { SetValue(BtnHeightProperty, value); }
      }
      public static readonly DependencyProperty BtnHeightProperty =
        DependencyProperty.Register("BtnHeight", typeof(double), typeof(ButtonSelector),
          new PropertyMetadata(70.0));

      public double ImgHeight
      {
        get { return (double)GetValue(ImgHeightProperty); }
        set { SetValue(ImgHeightProperty, value); }
      }
      public static readonly DependencyProperty ImgHeightProperty =
        DependencyProperty.Register("ImgHeight", typeof(double), typeof(ButtonSelector),
          new PropertyMetadata(40.0));

      public Orientation BtnOri
      {
        get { return (Orientation)GetValue(BtnOriProperty); }
        set { SetValue(BtnOriProperty, value); }
      }
      public static readonly DependencyProperty BtnOriProperty =
        DependencyProperty.Register("BtnOri", typeof(Orientation), typeof(ButtonSelector),
          new PropertyMetadata(Orientation.Horizontal));
      private void Item_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
        // A double click asks for the Next step directly; the single-click selection has already
        // fired Item_Selected.
        OnOperationRequest(new OpEventArgs(ID, eOperation.Next, null));
      }
      private void Item_Selected(object sender, RoutedEventArgs e)
      {
        // A container whose DataContext is not a ButtonData leaves the previous selection in
        // place.
        if (sender is ListBoxItem && ((ListBoxItem)sender).DataContext is ButtonData)
          SelectedBtn = ((ListBoxItem)sender).DataContext;
        OnOperationRequest(new OpEventArgs(ID, HasSelected, true));
        // The availability update is sent first, then the ItemSelected request carrying the
        // button.
        OnOperationRequest(new OpEventArgs(ID, eOperation.ItemSelected, SelectedBtn));
      }
      private void LoadSource(List<object> iBtnList)
      {
        AllChildren.Clear();
        SourceList.Clear();
        foreach (ButtonData b in iBtnList)
        {
          SourceList.Add(b);
          AllChildren.Add(b.Child);
        }

        // Keeps the selection across a reload when the same button instance is still present.
        if (SelectedBtn != null && !SourceList.Contains(SelectedBtn))
          SelectedBtn = null;
      }
      private void SelectBtn()
      {
        if (SelectedBtn != null)
        {
          for (int i = 0; i < myList.Items.Count; i++)
          {
            if (myList.Items[i] == SelectedBtn)
            {
              myList.SelectedIndex = i;
              // UpdateLayout forces the containers to be generated, so ContainerFromIndex returns
              // the item for focusing instead of null.
              myList.UpdateLayout();
              ((ListBoxItem)myList.ItemContainerGenerator.ContainerFromIndex(i)).Focus();
              break;
            }
          }
        }
      }
      private void OnOperationRequest(OpEventArgs e)
      {
        OpRequest(this, e);
      }
      public override string ToString()
      {
        return ItemName;
      }
    }
}
