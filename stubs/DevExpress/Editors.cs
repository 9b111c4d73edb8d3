/*
 * STAND-IN for the DevExpress WPF editors (DevExpress.Xpf.Editors): each editor is the plain WPF
 * control it resembles and keeps its EditValue in step with that control's own value (TextEdit
 * with Text, ComboBoxEdit with SelectedItem or the typed text, DateEdit with SelectedDate,
 * CheckEdit with IsChecked). EditValueChanged is raised whenever EditValue changes. As WPF's own
 * controls do, an editor writes the user's input with SetCurrentValue, so a OneWay binding of its
 * value stays. A numeric mask makes EditValue a decimal and formats it with the mask when the box
 * is left; while the user types, a text set to the value or number just typed leaves the typed text
 * as it is, and another text leaves the caret at its end. There is no further mask handling.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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

        /// <summary>
        /// There is no OldValue here, unlike the DevExpress event arguments, which carry both the
        /// old and the new value.
        /// </summary>
        public object NewValue { get; }
    }

    /// <summary>Raised before the user's input becomes the new EditValue.</summary>
    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        /// <summary>
        /// These arguments cannot cancel the change, unlike DevExpress, where setting IsCancel
        /// keeps the old value; handlers here can only look at the coming value.
        /// </summary>
        public object NewValue { get; }
    }

    /// <summary>
    /// DevExpress MaskType has further kinds, such as RegEx and DateTime; only None and Numeric
    /// exist here, and any other mask is not applied to input.
    /// </summary>
    public enum MaskType
    {
        None,
        Numeric
    }

    /// <summary>Owner of the EditValue property that every editor shares.</summary>
    public abstract class BaseEdit : Control
    {
        /// <summary>
        /// In DevExpress the editors derive from BaseEdit; here each editor derives from the WPF
        /// control it resembles and only adds itself as an owner of this property, so an editor
        /// here is not a BaseEdit.
        /// </summary>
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
        private bool _takingInput;

        static TextEdit()
        {
            TextProperty.OverrideMetadata(typeof(TextEdit), new FrameworkPropertyMetadata { CoerceValueCallback = CoerceText });
        }

        public event EditValueChangedEventHandler EditValueChanged;

        public event EditValueChangingEventHandler EditValueChanging;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        /// <summary>Set by the program as the user's input is: a OneWay binding of Text stays.</summary>
        public new string Text
        {
            get { return base.Text; }
            set { SetCurrentValue(TextProperty, value); }
        }

        public string Mask { get; set; }

        public MaskType MaskType { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        /// <summary>
        /// Only decimal has an effect here, making the box numeric as a Numeric mask does;
        /// DevExpress converts EditValue to whatever type is set.
        /// </summary>
        public Type EditValueType { get; set; }

        /// <summary>
        /// Stored but never shown in this stub, unlike DevExpress, which shows NullText while the
        /// value is empty.
        /// </summary>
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
            bool takingInput = _takingInput;
            _takingInput = true;
            try
            {
                EditValueChanging?.Invoke(this, new EditValueChangingEventArgs(value));
                _syncing = true;
                try
                {
                    SetCurrentValue(EditValueProperty, value);
                }
                finally
                {
                    _syncing = false;
                }
                EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(value));
            }
            finally
            {
                _takingInput = takingInput;
            }
        }

        /// <summary>A numeric box shows its value in the mask's format once it is left.</summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (IsNumeric && !IsKeyboardFocusWithin)
            {
                SetTextFromValue(EditValue);
            }
        }

        /// <summary>
        /// While the user's input is handed on, a text that means the value the box holds, as the
        /// typed text does, or the same number as the typed text ("5," for 5), leaves the typed
        /// text and caret alone. Null becomes "", as in TextBox.
        /// </summary>
        private static object CoerceText(DependencyObject d, object value)
        {
            var edit = (TextEdit)d;
            if (value == null)
            {
                return String.Empty;
            }
            if (edit._takingInput && value is string && (Equals(edit.ParseText((string)value), edit.EditValue)
                && Equals(edit.ParseText(edit.Text), edit.EditValue) || SameNumber((string)value, edit.Text)))
            {
                return edit.Text;
            }
            return value;
        }

        private static bool SameNumber(string text, string typed)
        {
            decimal number, typedNumber;
            return Decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number)
                && Decimal.TryParse(typed, NumberStyles.Number, CultureInfo.CurrentCulture, out typedNumber)
                && number == typedNumber;
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (TextEdit)d;
            if (edit._syncing)
            {
                return;
            }
            edit.SetTextFromValue(e.NewValue);
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }

        /// <summary>A text changed while the user types leaves the caret at its end.</summary>
        private void SetTextFromValue(object value)
        {
            _syncing = true;
            try
            {
                string typed = Text;
                SetCurrentValue(TextProperty, FormatValue(value));
                if (_takingInput && Text != typed)
                {
                    CaretIndex = Text.Length;
                }
            }
            finally
            {
                _syncing = false;
            }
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
                // DevExpress rejects keystrokes that break a numeric mask; here any text can be
                // typed, and text that does not parse leaves EditValue as it was.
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
    /// the typed text when no item matches. With CheckedComboBoxStyleSettings each item the user
    /// picks is toggled in SelectedItems, EditValue holds the checked values and the box shows them;
    /// the program setting SelectedIndex or SelectedItem checks that item alone, null none.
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

        /// <summary>Checked style shows the checked items as the box's read-only text.</summary>
        public BaseEditStyleSettings StyleSettings
        {
            get { return _styleSettings; }
            set
            {
                _styleSettings = value;
                if (IsChecked)
                {
                    IsEditable = true;
                    IsReadOnly = true;
                    IsTextSearchEnabled = false;
                }
            }
        }

        private BaseEditStyleSettings _styleSettings;

        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (IsChecked)
                {
                    CheckOnly(value >= 0 && value < Items.Count ? Items[value] : null);
                }
                else
                {
                    base.SelectedIndex = value;
                }
            }
        }

        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                if (IsChecked)
                {
                    CheckOnly(value);
                }
                else
                {
                    base.SelectedItem = value;
                }
            }
        }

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
                SetFromSelection(SelectedItems.ToList(), CheckedText);
            }
            else if (!IsChecked)
            {
                SetFromSelection(String.IsNullOrEmpty(ValueMember) ? SelectedItem : SelectedValue, null);
            }
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs(e.RoutedEvent, this));
        }

        private string CheckedText
        {
            get { return String.Join(SeparatorString ?? ", ", SelectedItems); }
        }

        private void CheckOnly(object item)
        {
            SelectedItems.Clear();
            if (item != null)
            {
                SelectedItems.Add(item);
            }
            SetFromSelection(SelectedItems.ToList(), CheckedText);
        }

        /// <summary>In checked style the selection is cleared again, so any item can be picked next.</summary>
        private void SetFromSelection(object value, string text)
        {
            EditValueChanging?.Invoke(this, new EditValueChangingEventArgs(value));
            _syncing = true;
            try
            {
                SetCurrentValue(EditValueProperty, value);
                if (text != null)
                {
                    SetCurrentValue(SelectedIndexProperty, -1);
                    SetCurrentValue(TextProperty, text);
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
                SetCurrentValue(EditValueProperty, value);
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
                SetCurrentValue(TextProperty, CheckedText);
                return;
            }
            if (!String.IsNullOrEmpty(ValueMember))
            {
                SetCurrentValue(SelectedValueProperty, value);
            }
            else
            {
                SetCurrentValue(SelectedItemProperty, Items.Contains(value) ? value : null);
            }
            if (SelectedItem == null)
            {
                SetCurrentValue(TextProperty, value == null ? String.Empty : Convert.ToString(value, CultureInfo.CurrentCulture));
            }
        }
    }

    /// <summary>A DatePicker whose EditValue and DateTime follow SelectedDate.</summary>
    public class DateEdit : DatePicker
    {
        public static readonly DependencyProperty EditValueProperty =
            BaseEdit.EditValueProperty.AddOwner(typeof(DateEdit), BaseEdit.Metadata(OnEditValueChanged));

        private bool _syncing;

        /// <summary>
        /// Unlike the DevExpress DateEdit, this class has no EditValueChanging event.
        /// </summary>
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
                SetCurrentValue(EditValueProperty, SelectedDate);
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
                    edit.SetCurrentValue(SelectedDateProperty, e.NewValue == null ? (DateTime?)null : Convert.ToDateTime(e.NewValue, CultureInfo.CurrentCulture));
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

        /// <summary>
        /// Unlike the DevExpress CheckEdit, this class has no EditValueChanging event.
        /// </summary>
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
                SetCurrentValue(EditValueProperty, IsChecked);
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
                    edit.SetCurrentValue(IsCheckedProperty, e.NewValue == null ? (bool?)null : Convert.ToBoolean(e.NewValue, CultureInfo.InvariantCulture));
                }
                finally
                {
                    edit._syncing = false;
                }
            }
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }
    }

    /// <summary>
    /// A plain ListBox with no EditValue, unlike the DevExpress ListBoxEdit, which is an editor
    /// with an EditValue.
    /// </summary>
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

    /// <summary>
    /// The settings classes here only hold values; in DevExpress each one also creates the in-place
    /// editor of the grid column or bar item that uses it.
    /// </summary>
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
