/*
 * Bridges a XAML trigger to an ICommand: when the trigger fires, Invoke runs the bound Command
 * with CommandParamter if one is set, and otherwise with the trigger's own argument, such as the
 * event args.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaltaRix
{
    public class NorverioEventCommand : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(NorverioEventCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParamterProperty =
            DependencyProperty.Register("CommandParamter", typeof(object), typeof(NorverioEventCommand), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParamter
        {
            get { return GetValue(CommandParamterProperty); }
            set { SetValue(CommandParamterProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            // A null CommandParamter lets the trigger's argument pass through unchanged.
            if (CommandParamter != null)
            {
                parameter = CommandParamter;
            }

            // With no Command bound, nothing happens; CanExecute is not checked before Execute.
            Command?.Execute(parameter);

        }
    }
}
