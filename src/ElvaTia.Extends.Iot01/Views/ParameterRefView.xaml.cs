using System.Windows.Controls;
using System.Windows.Input;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// ParameterRefView.xaml 的交互逻辑
    /// </summary>
    public partial class ParameterRefView : UserControl
    {
       
        public ParameterRefView()
        {
            InitializeComponent();
            this.DataGridTextColumn_ParameterName.Header = Sources.Lang.ParameterName;
            this.DataGridTemplateColumn_ParameterValue.Header = Sources.Lang.ParameterValue;
        }

        /// <summary>
        /// The grid's own scroll viewer would swallow the wheel, so the original is marked handled.
        /// A fresh MouseWheel raised on the grid bubbles up to the enclosing scrolling parent.
        /// </summary>
        void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            DataGrid dg = sender as DataGrid;
            if (dg != null)
            {
                dg.RaiseEvent(eventArg);
            }
        }
    }
}
