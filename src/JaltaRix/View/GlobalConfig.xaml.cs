/*
 * Code-behind for the settings window; its only logic marks a drag over the grid as a copy.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaRix.DllResouces;
using JaltaRix.ViewModel;

namespace JaltaRix.View
{
    /// <summary>
    /// GlobalConfig.xaml
    /// </summary>
    public partial class GlobalConfig : Window
    {
        public GlobalConfig()
        {
            InitializeComponent();
        }

        private void Grid_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Copy;
            // Marking it handled keeps the default drag handling from replacing the Copy effect.
            e.Handled = true;
        }
    }
}
