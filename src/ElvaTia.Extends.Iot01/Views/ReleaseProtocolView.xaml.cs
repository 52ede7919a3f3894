/*
 * A user control that implements IView; its code-behind only loads the XAML layout and sets no
 * captions.
 */
using System.Windows.Controls;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// ReleaseProtocolView.xaml 的交互逻辑
    /// </summary>
    public partial class ReleaseProtocolView : UserControl, Model.IView
    {
        public ReleaseProtocolView()
        {
            InitializeComponent();
        }
    }
}
