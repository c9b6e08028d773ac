/*
 * Passes bound values through unchanged, except that an empty string becomes an unset value. It
 * converts in one direction only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    public class CustomImageConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // UnsetValue makes the target fall back to its default instead of trying to use an empty
      // image path; null and other values pass as they are.
      if (value is string && (string)value == "")
        return DependencyProperty.UnsetValue;
      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
