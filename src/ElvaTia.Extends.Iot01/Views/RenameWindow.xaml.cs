/*
 * Rename dialog window that localizes its labels and hands the object to rename to the
 * RenameViewModel held in its DataContext.
 */
using ElvaTia.Extends.Iot01.Models;
using ElvaTia.Extends.Iot01.Sources;
using ElvaTia.Extends.Iot01.ViewModel;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// RenameWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RenameWindow : System.Windows.Window
    {

        public RenameWindow(Models.IRenameable renameObject)
        {
            InitializeComponent();

            //Init Lang
            this.Title = Lang.Rename;
            this.TextBlock_NewName.Text = Lang.NewName;
            this.TextBlock_CurrentName.Text = Lang.CurrentName;
            this.Button_Cancel.Content = Lang.Cancel;
            this.Button_OK.Content = Lang.OK;

            // DataContext must be a RenameViewModel once InitializeComponent returns; otherwise
            // the as-cast yields null and this call throws.
            GetRenameViewModel().InitRenameObject(renameObject);

        }

        /// <summary>
        /// Closes the window without calling SetNewName, leaving the object's name unchanged.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();

        }


        public ViewModel.RenameViewModel GetRenameViewModel()
        {
            return this.DataContext as RenameViewModel;
        }

    }
}
