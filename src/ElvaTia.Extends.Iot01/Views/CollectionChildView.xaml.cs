/*
 * A user control whose constructor loads its XAML layout and then fills the captions of its tabs,
 * group boxes, grid columns, text blocks and publish button from the localized strings in
 * Sources.Lang. The visible labels therefore come from those strings, not from fixed text in the
 * markup.
 */
using System.Windows.Controls;

/// <summary>
/// CollectionChildView.xaml 的交互逻辑
/// </summary>
namespace ElvaTia.Extends.Iot01.Views
{
    public partial class CollectionChildView : UserControl, Model.IView
    {
        public CollectionChildView()
        {
            // InitializeComponent must run first because it creates the named elements; setting
            // their headers before it would hit null fields.
            InitializeComponent();

            this.TabItem_CollectionChannelConfig.Header = Sources.Lang.CollectionChannelConfig;
            this.TabItem_CollectionPointConfig.Header = Sources.Lang.CollectionPointConfig;
            this.GroupBox_CollectionPoint.Header = Sources.Lang.CollectionPoint;
            this.GropBox_Parameter.Header = Sources.Lang.Parameter;
            this.GroupBox_AddCollectionPoint.Header = Sources.Lang.AddCollectionPoint;
            this.GroupBox_AutomaticPublish.Header = Sources.Lang.AutomaticPublish;
            this.DataGridTextColumn_CommandName.Header = Sources.Lang.CommandName;
            this.DataGridTextColumn_CollectionPointName.Header = Sources.Lang.CollectionPointName;
            // The same CommandName string is the header of two separate columns, CommandName and
            // CommandName1.
            this.DataGridTextColumn_CommandName1.Header = Sources.Lang.CommandName;
            this.DataGridTextColumn_Operation.Header = Sources.Lang.Operation;
            this.DataGridTemplateColumn_DoDelete.Header = Sources.Lang.DoDelete;
            this.DataGridTemplateColumn_DoCopy.Header = Sources.Lang.DoCopy;
            // Text blocks that label an input get a colon appended to the localized string, while
            // ToModbusTCPServer and AllToModbusTCPServer are used as they stand.
            this.TextBlock_AutomaticPublish.Text = Sources.Lang.AutomaticPublish + ":";
            this.TextBlock_AllToModbusTCPServer.Text = Sources.Lang.AllToModbusTCPServer;
            this.TextBlock_AddressInterval.Text = Sources.Lang.AddressInterval + ":";
            this.TextBlock_DataArea.Text = Sources.Lang.DataArea + ":";
            this.TextBlock_OneButtonPublish.Text = Sources.Lang.OneButtonPublish + ":";
            this.TextBlock_StarAddress.Text = Sources.Lang.StarAddress + ":";
            this.TextBlock_ToModbusTCPServer.Text = Sources.Lang.ToModbusTCPServer;
            this.Button_Publish.Content = Sources.Lang.Publish;
        }

    }
}
