/*
 * STAND-IN for DevExpress.Xpf.Core and DevExpress.Utils: DXTabControl is a WPF TabControl that
 * raises its own SelectionChanging (cancellable) and SelectionChanged events with the new tab
 * index; LayoutHelper finds a named element below another one; the rest are plain types.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);

    public delegate void TabControlSelectionChangingEventHandler(object sender, TabControlSelectionChangingEventArgs e);

    public class TabControlSelectionChangedEventArgs : RoutedEventArgs
    {
        public TabControlSelectionChangedEventArgs(int newSelectedIndex)
        {
            NewSelectedIndex = newSelectedIndex;
        }

        public int NewSelectedIndex { get; }
    }

    public class TabControlSelectionChangingEventArgs : TabControlSelectionChangedEventArgs
    {
        public TabControlSelectionChangingEventArgs(int newSelectedIndex)
            : base(newSelectedIndex)
        {
        }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// A TabControl; a change of the selected tab is first offered to SelectionChanging, which may
    /// cancel it (the old tab is then selected again), and then reported by SelectionChanged.
    /// </summary>
    public class DXTabControl : TabControl
    {
        private int _selectedIndex = -1;
        private bool _reverting;

        public new event TabControlSelectionChangedEventHandler SelectionChanged;

        public event TabControlSelectionChangingEventHandler SelectionChanging;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (_reverting || e.Source != this || SelectedIndex == _selectedIndex)
            {
                return;
            }
            var changing = new TabControlSelectionChangingEventArgs(SelectedIndex);
            SelectionChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                _reverting = true;
                try
                {
                    SelectedIndex = _selectedIndex;
                }
                finally
                {
                    _reverting = false;
                }
                return;
            }
            _selectedIndex = SelectedIndex;
            SelectionChanged?.Invoke(this, new TabControlSelectionChangedEventArgs(_selectedIndex));
        }
    }

    public class DXTabItem : TabItem
    {
    }

    /// <summary>A window shown while the program starts.</summary>
    public interface ISplashScreen
    {
        void Progress(double value);

        void WriteInfo(string text);

        void CloseSplashScreen();

        void SetProgressState(bool isIndeterminate);
    }

    /// <summary>The content of a rich tooltip; the stand-in shows it as plain content.</summary>
    public class SuperTipControl : ContentControl
    {
    }

    /// <summary>Named only through a using alias of the program; it shows nothing itself.</summary>
    public static class DXMessageBox
    {
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>The first element named name in the visual tree below root, or null.</summary>
        public static FrameworkElement FindElementByName(FrameworkElement root, string name)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                var child = VisualTreeHelper.GetChild(root, i) as FrameworkElement;
                if (child == null)
                {
                    continue;
                }
                if (child.Name == name)
                {
                    return child;
                }
                var found = FindElementByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    /// <summary>A point of a report control's location.</summary>
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }

        public float Y { get; }
    }
}
