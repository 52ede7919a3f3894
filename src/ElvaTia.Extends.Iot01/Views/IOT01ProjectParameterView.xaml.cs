/*
 * A user control that implements IView; its code-behind only loads the XAML layout and sets no
 * captions.
 */
using System.Windows.Controls;

/// <summary>
/// IOT01ProjectParameterView.xaml 的交互逻辑
/// </summary>
namespace ElvaTia.Extends.Iot01.Views
{
    public partial class IOT01ProjectParameterView : UserControl, Model.IView
    {
        public IOT01ProjectParameterView()
        {
            InitializeComponent();
        }
    }
}
