/*
 * A user control whose list offers two interface types: the localized Ethernet and SerialPort
 * strings. It exposes SelectInterfaceType, a string dependency property that is empty until set
 * and binds two-way by default.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VelveFen
{
    /// <summary>
    /// Interaction logic for PortSelect.xaml
    /// </summary>
    public partial class PortSelect : UserControl
    {
        List<string> PortName = new List<string>();
        public PortSelect()
        {
            InitializeComponent();
            UpdataPortName();
            // The list is filled before it is assigned; a plain List raises no change events, so
            // later edits to PortName would not show without resetting ItemsSource.
            this.SelectPort.ItemsSource = this.PortName;
        }

        private void UpdataPortName()
        {
            this.PortName.Clear();
            this.PortName.Add(DllResources.Strings.Ethernet);
            this.PortName.Add(DllResources.Strings.SerialPort);
        }

        public static readonly DependencyProperty SelectInterfaceTypeProperty =
           DependencyProperty.Register("SelectInterfaceType", typeof(string), typeof(PortSelect),
           new FrameworkPropertyMetadata(string.Empty) { BindsTwoWayByDefault=true});

        public string SelectInterfaceType
        {
            get { return (string)GetValue(SelectInterfaceTypeProperty); }
            set { SetValue(SelectInterfaceTypeProperty, value); }
        }
    }
}
