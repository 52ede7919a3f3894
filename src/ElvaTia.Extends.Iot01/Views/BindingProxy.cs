using System.Windows;
using System.Windows.Controls;

namespace ElvaTia.Extends.Iot01.Views
{
    /// <summary>
    /// A Freezable that carries a DataContext into places where elements are outside the visual
    /// tree, such as menus. Freezables inherit the DataContext, which makes Data bindable there.
    /// </summary>
    public class BindingProxy : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }


        // Using a DependencyProperty as the backing store for Data.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));
    }

}
