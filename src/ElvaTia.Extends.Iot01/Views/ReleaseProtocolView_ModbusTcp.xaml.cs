/*
 * Code-behind for the Modbus TCP publish view that only localizes its labels. After
 * InitializeComponent creates the named tabs, group boxes, grid columns, text blocks and button,
 * the constructor copies the matching Lang strings into their Header, Text or Content. These
 * assignments must follow InitializeComponent, because the named fields are only created by that
 * call and are null before it.
 */
using ElvaTia.Extends.Iot01.Models;
using ElvaTia.Extends.Iot01.Sources;
using ElvaTia.Extends.Iot01.ViewModel;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// Interaction logic for ReleaseProtocolView_ModbusTcp.xaml
    /// </summary>
    public partial class ReleaseProtocolView_ModbusTcp : System.Windows.Controls.UserControl, ElvaTia.Model.IView
    {
        public ReleaseProtocolView_ModbusTcp()
        {
            InitializeComponent();


            //Init Lang
            TabItem_PublishChannelConfig.Header = Lang.PublishChannelConfig;
            TabItem_PublishPointConfig.Header = Lang.PublishPointConfig;

            GroupBox_PublishPoint.Header = Lang.PublishPoint;
            GroupBox_AddPublishPoint.Header = Lang.AddPublishPoint;
            GroupBox_Parameter.Header = Lang.Parameter;
            GroupBox_Relation.Header = Lang.Relation;

            DataGridTextColumn_PublishPointName.Header = Lang.PublishPointName;
            DataGridTextColumn_CancelAssociation.Header = Lang.CancelAssociation;
            DataGridTextColumn_CollectionChannel.Header = Lang.CollectionChannel;
            DataGridTextColumn_CollectionPoint.Header = Lang.CollectionPoint;
            DataGridTextColumn_DataArea.Header = Lang.DataArea;
            // DataArea and StarAddress each head two columns, so both columns of each pair take
            // the same Lang string.
            DataGridTextColumn_DataArea1.Header = Lang.DataArea;
            DataGridTextColumn_DeletePublishPoint.Header = Lang.DeletePublishPoint;
            DataGridTextColumn_DoCopy.Header = Lang.DoCopy;
            DataGridTextColumn_Operation.Header = Lang.Operation;
            DataGridTextColumn_Property.Header = Lang.Property;
            DataGridTextColumn_StarAddress.Header = Lang.StarAddress;
            DataGridTextColumn_StarAddress1.Header = Lang.StarAddress;
            DataGridTextColumn_StoreType.Header = Lang.StoreType;

            DataGridTextColumn_CommandName.Header = Lang.CommandName;

            // Labels placed beside inputs get a colon appended to the Lang text, so Lang.Relation
            // becomes its text followed by ':'.
            TextBlock_CollectionChannel.Text = Lang.CollectionChannel + ":";
            TextBlock_CollectionPoint.Text = Lang.CollectionPoint + ":";
            TextBlock_Relation.Text = Lang.Relation + ":";

            Button_RelationThePoint.Content = Lang.RelationThePoint;
        }
    }
}
