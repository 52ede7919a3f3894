/*
 * Lets a view model close a dialog by binding: a change to the attached DialogResult on a Window
 * is copied to Window.DialogResult, which closes a window shown with ShowDialog.
 */
using System.Windows;

namespace JaltaRix.View
{
    public static class DialogCloseHelper
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogCloseHelper), 
            new PropertyMetadata(DialogResultChanged));

        private static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            // Targets that are not Windows are ignored.
            if (window != null)
                window.DialogResult = e.NewValue as bool?;
        }

        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
