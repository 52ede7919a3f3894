using ElvaTia.Extends.Iot01.Sources;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// ProjectManagerView.xaml 的交互逻辑
    /// </summary>
    [Export("ElvaTia.Extends.Iot01.ProjectManager",typeof(Model.IView))]
    public partial class ProjectManagerView : UserControl, Model.IView
    {
        /// <summary>
        /// MEF exports this view as IView under the contract name
        /// "ElvaTia.Extends.Iot01.ProjectManager", so imports must use that exact name, and MEF
        /// creates it through this parameterless constructor.
        /// </summary>
        public ProjectManagerView()
        {
            InitializeComponent();
            this.GroupBox_Name.Header = Lang.Name;
            this.GroupBox_DeviceList.Header = Lang.DeviceList;
            this.GroupBox_OtherInformation.Header = Lang.OtherInformation;
            this.DataGridTextColumn_DeviceName.Header = Lang.DeviceName;
            this.DataGridTextColumn_DeviceID.Header = Lang.DeviceID;
            this.DataGridTextColumn_DeviceInformation.Header = Lang.DeviceInformation;
            // The colon is added here, so the Lang entries hold bare labels.
            this.TextBlock_Supplier.Text = Lang.Supplier + ":";
            this.TextBlock_OrderNumber.Text = Lang.OrderNumber + ":";
            this.TextBlock_SoftwareVersion.Text=Lang.SoftwareVersion+":";
            this.TextBlock_HardwareVersion.Text = Lang.HardwareVersion + ":";

        }
    }
}
