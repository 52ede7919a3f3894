using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// PrameterView.xaml 的交互逻辑
    /// </summary>
    public partial class PrameterView : UserControl, Model.IView
    {
      
        public PrameterView()
        {
            InitializeComponent();
            // The list box passes wheel input to the outer scroll area instead of scrolling
            // itself.
            UseTheScrollViewerScrolling(this.listbox);
        }

        /// <summary>
        /// Searches depth-first and returns the first descendant of type T. The start object is not
        /// tested, and a null start or no match gives null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            if (obj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                    if (child != null && child is T)
                    {
                        return (T)child;
                    }

                    T childOfChild = FindVisualChild<T>(child);
                    if (childOfChild != null) return childOfChild;
                }
            }

            return null;
        }

        /// <summary>
        /// The wheel is marked handled and re-raised as a bubbling MouseWheel on the grid, so the
        /// page scrolls instead of the grid's inner scroll viewer.
        /// </summary>
        void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            DataGrid dg = sender as DataGrid;
            if (dg!=null)
            {
                dg.RaiseEvent(eventArg);
            }
        }

      /// <summary>
      /// The original event is marked handled and a new one is raised on the element itself, so
      /// it bubbles outward and never reaches that element's inner scroll viewer.
      /// </summary>
      public void UseTheScrollViewerScrolling(FrameworkElement fElement)
      {
        fElement.PreviewMouseWheel += (sender, e) =>
        {
          e.Handled = true;
          MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
          eventArg.RoutedEvent = UIElement.MouseWheelEvent;
          eventArg.Source = sender;
          fElement.RaiseEvent(eventArg);
        };
      }

        
    }
}
