/*
 * Code-behind for the device scan window: after the XAML builds the grid, it replaces twelve
 * column headers with localized strings.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaRix.DllResouces;

namespace JaltaRix.View
{
    /// <summary>
    /// ScanDeviceView.xaml
    /// </summary>
    public partial class ScanDeviceView : Window
    {
        public ScanDeviceView()
        {
            InitializeComponent();

            // The indexes require the XAML grid to declare at least twelve columns in this order;
            // fewer columns throw ArgumentOutOfRangeException.
            dataGrid.Columns[0].Header = Strings.DeviceType;
            dataGrid.Columns[1].Header = Strings.HardwareVersion;
            dataGrid.Columns[2].Header = Strings.SoftwareVersion;
            dataGrid.Columns[3].Header = Strings.MAC;
            dataGrid.Columns[4].Header = Strings.IP;
            dataGrid.Columns[5].Header = Strings.SubnetMask;
            dataGrid.Columns[6].Header = Strings.GatwaytIP;
            dataGrid.Columns[7].Header = Strings.DNSServerIP;
            dataGrid.Columns[8].Header = Strings.DNSServerIP_Spare;
            dataGrid.Columns[9].Header = Strings.EnableDHCP;
            dataGrid.Columns[10].Header = Strings.LightControl;
            dataGrid.Columns[11].Header = Strings.ParameterSetting;



        }
    }
}
