/*
 * Holds one choice for ButtonSelector. Its caption, image path, enabled flag and visibility are
 * dependency properties, so bound buttons update when they change. Child, ResembledData and
 * Permission are fixed by the constructor; only Child can be swapped later. ButtonSelector hides
 * the button when Permission is above the current permission level, and reads ResembledData while
 * validating.
 */
using System.Windows;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    class ButtonData : DependencyObject
  {
      public string Content
      {
        get { return (string)GetValue(ContentProperty); }
        set { SetValue(ContentProperty, value); }
      }
      public static readonly DependencyProperty ContentProperty =
        DependencyProperty.Register("Content", typeof(string), typeof(ButtonData),
        new PropertyMetadata(""));

      public string Image
      {
        get { return (string)GetValue(ImageProperty); }
        set { SetValue(ImageProperty, value); }
      }
      public static readonly DependencyProperty ImageProperty =
        DependencyProperty.Register("Image", typeof(string), typeof(ButtonData),
        new PropertyMetadata(null));

      public bool Enabled
      {
        get { return (bool)GetValue(EnabledProperty); }
        set { SetValue(EnabledProperty, value); }
      }
      public static readonly DependencyProperty EnabledProperty =
        DependencyProperty.Register("Enabled", typeof(bool), typeof(ButtonData),
        new PropertyMetadata(true));

      /// <summary>
      /// ButtonSelector.Show rewrites this on every call, so a value set elsewhere lasts only until
      /// the next Show.
      /// </summary>
      public Visibility Visible
      {
        get { return (Visibility)GetValue(VisibleProperty); }
        set { SetValue(VisibleProperty, value); }
      }
      public static readonly DependencyProperty VisibleProperty =
        DependencyProperty.Register("Visible", typeof(Visibility), typeof(ButtonData),
        new PropertyMetadata(Visibility.Visible));

      public object Child { get; private set; } 
      public object ResembledData { get; private set; }
      /// <summary>
      /// The Unknown default never survives, because the constructor always overwrites it with
      /// iPermission.
      /// </summary>
      public TreeEditorInterface.ePermission Permission { get; private set; } = TreeEditorInterface.ePermission.Unknown;
      /// <summary>
      /// The text and img arguments are optional and default to empty strings, not null.
      /// </summary>
      public ButtonData(object child, object iData, TreeEditorInterface.ePermission iPermission, string text = "", string img = "")
      {
        Child = child;
        ResembledData = iData;
        Permission = iPermission;
        Content = text;
        Image = img;
      }
      /// <summary>
      /// Only Child is replaced here. A ButtonSelector that already holds this button keeps the old
      /// child in its AllChildren list, while its ChildItem returns the new one.
      /// </summary>
      public void ChangeChild(object iNewChild)
      {
        Child = iNewChild;
      }
    }
}
