/*
 * Chooses a DataTemplate for a parameter item from the flags on its ParameterRef. The template is
 * looked up by resource key through the container's ContentPresenter.
 */
using ElvaTia.Extends.Iot01.Models;
using System.Windows;
using System.Windows.Controls;

namespace ElvaTia.Extends.Iot01.Views
{
    public class ParameterItemViewTempSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter presenter = container as ContentPresenter;
            ParameterRefModel m;
            if ((m=item as ParameterRefModel)!=null)
            {
                // Checks run in order, so a parameter flagged both as a drop-down and as an IP
                // address gets dt_cmb. Items with no flag set, or that are not a
                // ParameterRefModel, get dt_text.
                if (m.ParameterRef.IsDropDownList) return presenter.FindResource("dt_cmb") as DataTemplate;
                else if (m.ParameterRef.IsIPAddress) return presenter.FindResource("dt_ip") as DataTemplate;
                else if (m.ParameterRef.IsMACAddress) return presenter.FindResource("dt_mac") as DataTemplate;
                else return presenter.FindResource("dt_text") as DataTemplate;

            }
            else return presenter.FindResource("dt_text") as DataTemplate;
        }
    }
}
