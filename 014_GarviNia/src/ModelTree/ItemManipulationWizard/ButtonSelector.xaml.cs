/*
 * Shows a list of selectable buttons and reports what the user does with them as operation
 * requests. ButtonData holds one button's label, image path, enabled state, visibility and
 * selection flag, plus a child object and an attached data payload, and notifies bindings when
 * those properties change. ButtonSelector exposes the button collection and its sizing and
 * orientation as bindable properties. When a list item is selected, it records that item's
 * ButtonData and raises ItemSelected and then ChangeEnabled through OpRequestUI. A double-click
 * raises Next. CustomImageConverter turns a missing image path into an unset value.
 */
namespace GarviNia.ModelTree.ItemManipulationWizard {
  using System;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using GLUtility.COMB;
  using ModelTree.DataHandling;
  using MachiningConfiguration;
  using ModelTree.Command;
  using ModelTree.ItemManipulation;
  using mHandling;


  internal class ButtonData : ISelectable, INotifyPropertyChanged
  {

    public string Content {
      get { return fContent; }
      set { fContent = value; OnPropertyChanged(nameof(Content)); }
    }
    public string Image {
      get { return fImage; }
      set { fImage = value; OnPropertyChanged(nameof(Image)); }
    }
    public bool Enabled {
      get { return fEnabled; }
      set { fEnabled = value; OnPropertyChanged(nameof(Enabled)); }
    }
    public Visibility Visible {
      get { return fVisible; }
      set { fVisible = value; OnPropertyChanged(nameof(Visible)); }
    }
    public bool IsSelected {
      get { return fIsSelected; }
      set { fIsSelected = value; OnPropertyChanged(nameof(IsSelected)); }
    }
    /// <summary>
    /// Child can only be set by the constructor or ChangeChild, and neither raises PropertyChanged.
    /// </summary>
    public object Child {get; private set;}
    private string fContent = "";
    private string fImage = "";
    private bool fEnabled = true;
    private Visibility fVisible = Visibility.Visible;
    private bool fIsSelected = false;
    /// <summary>
    /// Data is created empty for every instance, and the constructor fills it only when a payload
    /// is given.
    /// </summary>
    public DataObject Data { get; private set; } = new DataObject();

    public ButtonData(object child, object iData, string text = "", string img = "")
    {
      Child = child;
      // The payload is stored under its own runtime type as the format, so a reader must ask for
      // that same type to get it back. A null payload leaves Data with no entries.
      if (iData != null) Data.SetData(iData.GetType(), iData);
      Content = text;
      Image = img;
    }

    /// <summary>
    /// Swapping the child does not notify bindings, so UI bound to Child keeps the old object until
    /// it is read again.
    /// </summary>
    public void ChangeChild(object iNewChild)
    {
      Child = iNewChild;
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Every setter calls this even when the new value equals the old one, so each assignment
    /// produces a notification.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null) {
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  public partial class ButtonSelector : UserControl, IMenuItemUI, IEditorControl, INotifyPropertyChanged {
    public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register(nameof(FontSizeM), typeof(double), typeof(ButtonSelector), new PropertyMetadata(12.0));
    public double FontSizeM {
      get { return (double)GetValue(FontSizeMProperty); }
      set { SetValue(FontSizeMProperty, value); }
    }

    /// <summary>
    /// Buttons default to 200 by 70 units with 40-unit images, laid out horizontally.
    /// </summary>
    public static readonly DependencyProperty BtnWidthProperty = DependencyProperty.Register(nameof(BtnWidth), typeof(double), typeof(ButtonSelector), new PropertyMetadata(200.0));
    public static readonly DependencyProperty BtnHeightProperty = DependencyProperty.Register(nameof(BtnHeight), typeof(double), typeof(ButtonSelector), new PropertyMetadata(70.0));
    public static readonly DependencyProperty ImgHeightProperty = DependencyProperty.Register(nameof(ImgHeight), typeof(double), typeof(ButtonSelector), new PropertyMetadata(40.0));
    public static readonly DependencyProperty BtnOriProperty = DependencyProperty.Register(nameof(BtnOri), typeof(System.Windows.Controls.Orientation), typeof(ButtonSelector), new PropertyMetadata(System.Windows.Controls.Orientation.Horizontal));

    public event EditorPath.tOpRequestUI OpRequestUI;
    public System.Collections.ObjectModel.ObservableCollection<ISelectable> BtnList {
      get { return fBtnList; }
      // Replacing the whole collection raises PropertyChanged so bindings switch to the new list.
      // Adds and removes are reported by the ObservableCollection itself.
      set { fBtnList = value; OnPropertyChanged(nameof(BtnList)); }
    }
    public double BtnWidth {
      get { return (double)GetValue(BtnWidthProperty); }
      set { SetValue(BtnWidthProperty, value); }
    }
    public double BtnHeight {
      get { return (double)GetValue(BtnHeightProperty); }
      set { SetValue(BtnHeightProperty, value); }
    }
    public double ImgHeight {
      get { return (double)GetValue(ImgHeightProperty); }
      set { SetValue(ImgHeightProperty, value); }
    }
    public System.Windows.Controls.Orientation BtnOri {
      get { return (System.Windows.Controls.Orientation)GetValue(BtnOriProperty); }
      set { SetValue(BtnOriProperty, value); }
    }

    public ButtonSelector() : base()
    {
      InitializeComponent();
    }
    private System.Collections.ObjectModel.ObservableCollection<ISelectable> fBtnList = new System.Collections.ObjectModel.ObservableCollection<ISelectable>();

    /// <summary>
    /// Holds the data of the last selected ButtonData item and keeps it between selections. It is
    /// null until the first one.
    /// </summary>
    private object SelectedBtn { get; set; }

    private void Item_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      OnOperationRequest(eOperation.Next);
    }
    private void Item_Selected(object sender, RoutedEventArgs e)
    {
      // When the sender is not a ListBoxItem carrying ButtonData, SelectedBtn keeps its earlier
      // value, and that older value is what gets reported below.
      if ((sender is ListBoxItem) && ((ListBoxItem)sender).DataContext is ButtonData)
        SelectedBtn = ((ListBoxItem)sender).DataContext;
      // ItemSelected carries the selection first, and ChangeEnabled follows without data.
      OnOperationRequest(eOperation.ItemSelected, SelectedBtn);
      OnOperationRequest(eOperation.ChangeEnabled);
    }
    private void OnOperationRequest(eOperation iReqOp, object iData = null)
    {
      OpRequestUI(iReqOp, iData);
    }
    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null) {
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }

  /// <summary>
  /// Converts a null or empty-string image path to DependencyProperty.UnsetValue, so the binding
  /// falls back instead of trying to use "". Every other value passes through unchanged.
  /// ConvertBack returns Binding.DoNothing, so edits on the target never reach the source.
  /// </summary>
  public class CustomImageConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || (value is string && string.IsNullOrEmpty((string)value)))
        return DependencyProperty.UnsetValue;
      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
