using System.Windows;
using System.Windows.Controls;

namespace VelveFen
{
    /// <summary>
    /// The one window that tells the user a background job (reading the serial ports) failed.
    /// </summary>
    public class AsyncExceptionWindow : Window
    {
        private static AsyncExceptionWindow instance;

        private AsyncExceptionWindow()
        {
            this.Content = new TextBlock() { Text = DllResources.Strings.ExceptionExitTip, Margin = new Thickness(16) };
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Closed += (s, e) => instance = null;
        }

        public static AsyncExceptionWindow GetInstance()
        {
            if (instance == null)
            {
                instance = new AsyncExceptionWindow();
            }
            return instance;
        }
    }
}
