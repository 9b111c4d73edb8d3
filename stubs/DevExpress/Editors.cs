/*
 * STAND-IN for the DevExpress WPF editors (DevExpress.Xpf.Editors): each editor is the plain WPF
 * control it resembles and keeps its EditValue in step with that control's own value (TextEdit
 * with Text, ComboBoxEdit with SelectedItem or the typed text, DateEdit with SelectedDate,
 * CheckEdit with IsChecked). EditValueChanged is raised whenever EditValue changes. A numeric mask
 * makes EditValue a decimal and formats it with the mask; there is no further mask handling.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; }
    }

    /// <summary>Raised before the user's input becomes the new EditValue.</summary>
    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; }
    }

    public enum MaskType
    {
        None,
        Numeric
    }

    /// <summary>Owner of the EditValue property that every editor shares.</summary>
    public abstract class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        internal static FrameworkPropertyMetadata Metadata(PropertyChangedCallback changed)
        {
            return new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, changed);
        }
    }

    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty =
            BaseEdit.EditValueProperty.AddOwner(typeof(TextEdit), BaseEdit.Metadata(OnEditValueChanged));

        private bool _syncing;

        public event EditValueChangedEventHandler EditValueChanged;

        public event EditValueChangingEventHandler EditValueChanging;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        public Type EditValueType { get; set; }

        public string NullText { get; set; }

        public string DisplayText
        {
            get { return Text; }
        }

        private bool IsNumeric
        {
            get { return MaskType == MaskType.Numeric || EditValueType == typeof(decimal); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_syncing)
            {
                return;
            }
            object value = ParseText(Text);
            if (Equals(value, EditValue))
            {
                return;
            }
            EditValueChanging?.Invoke(this, new EditValueChangingEventArgs(value));
            _syncing = true;
            try
            {
                EditValue = value;
            }
            finally
            {
                _syncing = false;
            }
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (TextEdit)d;
            if (!edit._syncing)
            {
                edit._syncing = true;
                try
                {
                    edit.Text = edit.FormatValue(e.NewValue);
                }
                finally
                {
                    edit._syncing = false;
                }
            }
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }

        private bool IsPercentMask
        {
            get { return !String.IsNullOrEmpty(Mask) && Char.ToLowerInvariant(Mask[0]) == 'p'; }
        }

        private object ParseText(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            if (!IsNumeric)
            {
                return text;
            }
            var format = CultureInfo.CurrentCulture.NumberFormat;
            string plain = text.Replace(format.CurrencySymbol, "").Replace(format.PercentSymbol, "").Trim();
            decimal number;
            if (!Decimal.TryParse(plain, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
            {
                return EditValue;
            }
            return IsPercentMask ? number / 100m : number;
        }

        private string FormatValue(object value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            var formattable = value as IFormattable;
            if (formattable != null && !String.IsNullOrEmpty(Mask) && (IsNumeric || MaskUseAsDisplayFormat))
            {
                return formattable.ToString(Mask, CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    public class ComboBoxEditItem : ComboBoxItem
    {
    }

    /// <summary>
    /// A ComboBox whose EditValue is the selected item (its ValueMember value when one is set), or
    /// the typed text when no item matches. With CheckedComboBoxStyleSettings each chosen item is
    /// toggled in SelectedItems and EditValue holds the checked values.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty =
            BaseEdit.EditValueProperty.AddOwner(typeof(ComboBoxEdit), BaseEdit.Metadata(OnEditValueChanged));

        private bool _syncing;

        static ComboBoxEdit()
        {
            TextProperty.OverrideMetadata(typeof(ComboBoxEdit), new FrameworkPropertyMetadata(String.Empty, (d, e) => ((ComboBoxEdit)d).OnTextChanged()));
        }

        public ComboBoxEdit()
        {
            IsEditable = true;
            SelectedItems = new ObservableCollection<object>();
        }

        public event EditValueChangedEventHandler EditValueChanged;

        public event EditValueChangingEventHandler EditValueChanging;

        public event RoutedEventHandler SelectedIndexChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsTextEditable
        {
            get { return IsEditable; }
            set { IsEditable = value; }
        }

        public string ValueMember
        {
            get { return SelectedValuePath; }
            set { SelectedValuePath = value; }
        }

        public string DisplayMember
        {
            get { return DisplayMemberPath; }
            set { DisplayMemberPath = value; }
        }

        public string DisplayFormatString
        {
            get { return ItemStringFormat; }
            set { ItemStringFormat = value; }
        }

        public bool AutoComplete
        {
            get { return IsTextSearchEnabled; }
            set { IsTextSearchEnabled = value; }
        }

        public string SeparatorString { get; set; }

        public BaseEditStyleSettings StyleSettings { get; set; }

        public ObservableCollection<object> SelectedItems { get; }

        public string DisplayText
        {
            get { return Text; }
        }

        private bool IsChecked
        {
            get { return StyleSettings is CheckedComboBoxStyleSettings; }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (_syncing)
            {
                return;
            }
            if (IsChecked && SelectedItem != null)
            {
                object item = SelectedItem;
                if (!SelectedItems.Remove(item))
                {
                    SelectedItems.Add(item);
                }
                SetFromSelection(SelectedItems.ToList(), String.Join(SeparatorString ?? ", ", SelectedItems));
            }
            else if (!IsChecked)
            {
                SetFromSelection(String.IsNullOrEmpty(ValueMember) ? SelectedItem : SelectedValue, null);
            }
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs(e.RoutedEvent, this));
        }

        private void SetFromSelection(object value, string text)
        {
            EditValueChanging?.Invoke(this, new EditValueChangingEventArgs(value));
            _syncing = true;
            try
            {
                EditValue = value;
                if (text != null)
                {
                    SelectedIndex = -1;
                    Text = text;
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private void OnTextChanged()
        {
            if (_syncing || IsChecked || SelectedItem != null || !IsEditable)
            {
                return;
            }
            object value = String.IsNullOrEmpty(Text) ? null : Text;
            EditValueChanging?.Invoke(this, new EditValueChangingEventArgs(value));
            _syncing = true;
            try
            {
                EditValue = value;
            }
            finally
            {
                _syncing = false;
            }
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (ComboBoxEdit)d;
            if (!edit._syncing)
            {
                edit._syncing = true;
                try
                {
                    edit.SelectValue(e.NewValue);
                }
                finally
                {
                    edit._syncing = false;
                }
            }
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }

        private void SelectValue(object value)
        {
            if (IsChecked)
            {
                SelectedItems.Clear();
                foreach (object item in (value as IEnumerable) ?? new object[0])
                {
                    SelectedItems.Add(item);
                }
                Text = String.Join(SeparatorString ?? ", ", SelectedItems);
                return;
            }
            if (!String.IsNullOrEmpty(ValueMember))
            {
                SelectedValue = value;
            }
            else
            {
                SelectedItem = Items.Contains(value) ? value : null;
            }
            if (SelectedItem == null)
            {
                Text = value == null ? String.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>A DatePicker whose EditValue and DateTime follow SelectedDate.</summary>
    public class DateEdit : DatePicker
    {
        public static readonly DependencyProperty EditValueProperty =
            BaseEdit.EditValueProperty.AddOwner(typeof(DateEdit), BaseEdit.Metadata(OnEditValueChanged));

        private bool _syncing;

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public DateTime DateTime
        {
            get { return SelectedDate ?? DateTime.MinValue; }
            set { SelectedDate = value; }
        }

        public string DisplayText
        {
            get { return Text; }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            if (_syncing)
            {
                return;
            }
            _syncing = true;
            try
            {
                EditValue = SelectedDate;
            }
            finally
            {
                _syncing = false;
            }
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (DateEdit)d;
            if (!edit._syncing)
            {
                edit._syncing = true;
                try
                {
                    edit.SelectedDate = e.NewValue == null ? (DateTime?)null : Convert.ToDateTime(e.NewValue, CultureInfo.CurrentCulture);
                }
                finally
                {
                    edit._syncing = false;
                }
            }
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }
    }

    /// <summary>A CheckBox whose EditValue follows IsChecked.</summary>
    public class CheckEdit : CheckBox
    {
        public static readonly DependencyProperty EditValueProperty =
            BaseEdit.EditValueProperty.AddOwner(typeof(CheckEdit), BaseEdit.Metadata(OnEditValueChanged));

        private bool _syncing;

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            TakeIsChecked();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            TakeIsChecked();
        }

        private void TakeIsChecked()
        {
            if (_syncing)
            {
                return;
            }
            _syncing = true;
            try
            {
                EditValue = IsChecked;
            }
            finally
            {
                _syncing = false;
            }
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (CheckEdit)d;
            if (!edit._syncing)
            {
                edit._syncing = true;
                try
                {
                    edit.IsChecked = e.NewValue == null ? (bool?)null : Convert.ToBoolean(e.NewValue, CultureInfo.InvariantCulture);
                }
                finally
                {
                    edit._syncing = false;
                }
            }
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }
    }

    public class ListBoxEdit : ListBox
    {
    }

    /// <summary>Tooltip content of an editor whose text is cut off.</summary>
    public class TrimmedTextToolTipContent : ContentControl
    {
    }

    public abstract class BaseEditStyleSettings
    {
    }

    /// <summary>Turns a ComboBoxEdit into a list of check marks (see ComboBoxEdit).</summary>
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>Editor settings of a grid column or bar item; the grid applies DisplayFormat.</summary>
    public class BaseEditSettings
    {
        public string DisplayFormat { get; set; }

        public HorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    public class TextEditSettings : BaseEditSettings
    {
    }

    public class DateEditSettings : BaseEditSettings
    {
    }

    public class CheckEditSettings : BaseEditSettings
    {
    }

    public class FontEditSettings : BaseEditSettings
    {
    }
}
