/*
 * Localizes the MQTT publish view the same way: the constructor runs InitializeComponent, then
 * assigns Lang strings to each named tab, group box, grid column, text block and button. Compared
 * with the Modbus TCP view, it adds a group box labelled Lang.RelationCollectionPoint and a second
 * button labelled Lang.RelationAllCollectionPoint.
 */
using ElvaTia.Extends.Iot01.Models;
using ElvaTia.Extends.Iot01.Sources;
using ElvaTia.Extends.Iot01.ViewModel;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// Interaction logic for ReleaseProtocolView_Mqtt.xaml
    /// </summary>
    public partial class ReleaseProtocolView_Mqtt : System.Windows.Controls.UserControl, ElvaTia.Model.IView
    {
        public ReleaseProtocolView_Mqtt()
        {
            InitializeComponent();

            //Init Lang
            TabItem_PublishChannelConfig.Header = Lang.PublishChannelConfig;
            TabItem_PublishPointConfig.Header = Lang.PublishPointConfig;

            GroupBox_PublishPoint.Header = Lang.PublishPoint;
            GroupBox_AddPublishPoint.Header = Lang.AddPublishPoint;
            GroupBox_Parameter.Header = Lang.Parameter;
            GroupBox_Relation.Header = Lang.Relation;
            GroupBox_RelationCollectionPoint.Header = Lang.RelationCollectionPoint;

            DataGridTextColumn_CommandName.Header = Lang.CommandName;
            DataGridTextColumn_CollectionChannel.Header = Lang.CollectionChannel;
            DataGridTextColumn_CollectionPointName.Header = Lang.CollectionPointName;
            // CommandName heads three columns and Operation another three, so each group reuses a
            // single Lang string.
            DataGridTextColumn_CommandName1.Header = Lang.CommandName;
            DataGridTextColumn_CommandName2.Header = Lang.CommandName;
            DataGridTextColumn_DoCopy.Header = Lang.DoCopy;
            DataGridTextColumn_Operation.Header = Lang.Operation;
            DataGridTextColumn_Operation1.Header = Lang.Operation;
            DataGridTextColumn_Operation2.Header = Lang.Operation;
            DataGridTextColumn_PublishPointName.Header = Lang.PublishPointName;
            DataGridTextColumn_StoreType.Header = Lang.StoreType;


            // Text blocks get the Lang text plus ':' so they read as field labels.
            TextBlock_CollectionChannel.Text = Lang.CollectionChannel + ":";
            TextBlock_CollectionPoint.Text = Lang.CollectionPoint + ":";
            TextBlock_Relation.Text = Lang.Relation + ":";

            // Each button takes its own Lang entry, unlike the reused column headers above.
            Button_RelationAllCollectionPoint.Content = Lang.RelationAllCollectionPoint;
            Button_RelationThePoint.Content = Lang.RelationThePoint;
        }
    }
}
