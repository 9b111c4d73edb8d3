/*
 * Picks a tooltip DataTemplate from application resources by the item's type. ContentControl
 * wrappers are checked first, then TextBlock, then SuperTipControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;


namespace EasyFirma.Konfig
{
    public class ToolTipContentTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentControl cc = item as ContentControl;

            if (cc != null)
            {
                if (cc.Content is TrimmedTextToolTipContent)
                {
                    // FindResource throws when the key is absent, and the as cast yields null if
                    // the resource isn't a DataTemplate.
                    return Application.Current.FindResource("TrimmedToolTipContentTemplate") as DataTemplate;
                }
                // Any other wrapped content, including null Content, falls through to here.
                return Application.Current.FindResource("DXToolTipContentTemplate") as DataTemplate;
            }
            if (item is TextBlock) return Application.Current.FindResource("NormalToolTipContentTemplate") as DataTemplate;
            if (item is SuperTipControl) return null;
            // A null item also reaches this fallback, since every type test before it fails.
            return Application.Current.FindResource("RegularToolTipContentTemplate") as DataTemplate;
        }
    }
}
