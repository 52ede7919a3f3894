/*
 * An attached bool? property that copies its new value to a Window's DialogResult whenever the
 * value changes. This lets a binding or SetDialogResult close a dialog window.
 */
using System.Windows;

namespace ElvaTia.Extends.Iot01.Views
{
    public static class DialogCloseHelper
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogCloseHelper), new PropertyMetadata(DialogResultChanged));

        private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            // Targets that are not a Window are ignored, so the property does nothing on other
            // elements.
            if (window != null)
                window.DialogResult = e.NewValue as bool?;
        }
        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
