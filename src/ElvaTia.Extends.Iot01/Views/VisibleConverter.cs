/*
 * Two value converters between bool and the strings "Visible" and "Hidden". VisibleConverter maps
 * true to "Visible"; VisibleConverterR inverts this, so true gives "Hidden".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ElvaTia.Extends.Iot01.Views
{
    [ValueConversion(typeof(bool), typeof(String))]
    public class VisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The hard cast throws for null or any non-bool value; false maps to "Hidden".
            if ((bool)value == true)
                return "Visible";
            else
                return "Hidden";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = value as string;
            // Any other input, including null or a non-string, returns
            // DependencyProperty.UnsetValue, so the binding leaves the source unchanged.
            if (str == "Visible")
                return true;
            else if (str == "Hidden")
                return false;
            else
                return DependencyProperty.UnsetValue;
        }
    }

    [ValueConversion(typeof(bool), typeof(String))]
    public class VisibleConverterR : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inverted mapping: true hides the element and false shows it; the same cast rule
            // applies.
            if ((bool)value == true)
                return "Hidden";
            else
                return "Visible";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = value as string;
            if (str == "Hidden")
                return true;
            else if (str == "Visible")
                return false;
            else
                return DependencyProperty.UnsetValue;
        }
    }
}
