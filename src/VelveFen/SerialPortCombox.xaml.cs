/*
 * A combo box listing COM1 to COM255, each entry marked as present or absent, held in a static
 * collection that every instance shares. The list refreshes when the control is built and on each
 * left mouse press, before the press reaches the box. A worker fills the collection once on the UI
 * thread. It then clears the flags of the ports seen last time, and marks the ports the system
 * reports now, labelling each with a device name from a hardware query. Any failure shows a shared
 * exception window.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelveFen
{
    /// <summary>
    /// Interaction logic for SerialPortCombox.xaml
    /// </summary>
    public partial class SerialPortCombox : UserControl
    {
        /// <summary>
        /// Because it is static, every instance shows the same entries, and the collection is
        /// filled only once; it also serves as the lock object in UpdatePortsState.
        /// </summary>
        public static ObservableCollection<SerialPortItem> SerialPorts { get; set; } = new ObservableCollection<SerialPortItem>();
        public SerialPortCombox()
        {
            InitializeComponent();
            CmbCom.ItemsSource = SerialPorts;
            // Selecting an entry makes SelectedValue that entry's PortName string, such as "COM3".
            CmbCom.SelectedValuePath = "PortName";
            CmbCom.PreviewMouseLeftButtonDown += CmbCom_PreviewMouseLeftButtonDown;
            // Starts empty, so the first refresh has no earlier ports whose flags need clearing.
            _lastPorts = new string[] { };
            try
            {
                UpdatePortsState();
            }
            catch
            {
                AsyncExceptionWindow.GetInstance().Show();

            }
        }

        private void CmbCom_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                UpdatePortsState();
            }
            catch
            {
                AsyncExceptionWindow.GetInstance().Show();

            }
        }

        private string[] _lastPorts;
        public static readonly DependencyProperty ComPortNameProperty =
           DependencyProperty.Register("ComPortName", typeof(string), typeof(SerialPortCombox),
           new FrameworkPropertyMetadata(string.Empty) { BindsTwoWayByDefault = true });
        public string ComPortName
        {
            get => (string)GetValue(ComPortNameProperty); set { SetValue(ComPortNameProperty, value); }
        }

        private async void UpdatePortsState()
        {
            // The work runs on a worker thread, so its failure is caught where it is awaited:
            // the callers' try/catch only sees what fails before the first await.
            Task task = Task.Factory.StartNew(() =>
            {
                // The lock lets one worker at a time, of any control, see the collection empty and
                // fill it; the others wait here until it is full, so none fills it twice or reads it
                // while entries are being added.
                lock (SerialPorts)
                {
                    if (SerialPorts.Count == 0)
                    {
                        // Entries are added on the dispatcher because the collection is bound to
                        // the combo box; Wait keeps the worker, still holding the lock, blocked
                        // until all 255 are added.
                        CmbCom.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // i runs from 1 to 255, giving COM1 to COM255, each labelled "Exist"
                            // with IsExist still false.
                            for (int i = 1; i < 256; i++)
                            {
                                SerialPorts.Add(new SerialPortItem() { PortFullName = "Exist", PortName = "COM" + i });
                            }
                        })).Wait();

                    }
                }
                if (_lastPorts != null)
                {
                    foreach (var s in _lastPorts)
                    {
                        // This matches with Contains, so clearing "COM1" also clears COM10 to
                        // COM19 and COM100 to COM199; the marking loop below sets the ports still
                        // present back to true.
                        foreach (var m in SerialPorts.Where(m => m.PortName.Contains(s)))
                        {
                            m.IsExist = false;
                        }
                    }
                }

                string[] ports = SerialPort.GetPortNames();
                var names = NorverioTools.SerialPortNameHelper.MulGetHardwareInfo(NorverioTools.HardwareEnum.Win32_PnPEntity, "Name");
                foreach (var s in ports)
                {
                    // Equals picks the exact entry, so a reported port outside COM1 to COM255
                    // matches nothing and is skipped.
                    foreach (var item in SerialPorts.Where(m => m.PortName.Equals(s)))
                    {
                        // A device name matches when it holds the port in parentheses, for example
                        // "Serial Device (COM3)" for COM3; the first match becomes the label, and
                        // with no match the label falls back to "Exist".
                        var portFullNames = names.Where(m => m.Contains("(" + item.PortName + ")"));
                        if (portFullNames.Any())
                        {
                            item.PortFullName = portFullNames.FirstOrDefault();
                        }
                        else
                        {
                            item.PortFullName = "Exist";
                        }
                        item.IsExist = true;
                    }
                }
                // Saved so the next refresh knows which flags to clear before marking.
                _lastPorts = ports;
            });
            try
            {
                await task;
            }
            catch
            {
                AsyncExceptionWindow.GetInstance().Show();
            }
        }
    }
}
