/*
 * STAND-IN for the DevExpress rich text editors and their document API: the WPF RichEditControl
 * (DevExpress.Xpf.RichEdit) is a WPF RichTextBox whose RtfText and Text are read and written by
 * WPF's own RTF converter; the Windows Forms RichEditControl (DevExpress.XtraRichEdit) is a Windows
 * Forms RichTextBox whose Document (DevExpress.XtraRichEdit.API.Native) is a thin view of it, where
 * positions and ranges count the characters of its Text. RichEditUICommand offers the WPF editing
 * commands under the names that the XAML binds; for font name, size and colours, which WPF has no
 * command for, it offers commands that apply the chosen value to the editor's selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.RichEdit
{
    /// <summary>A RichTextBox; the toolbars of its BarManager act on it.</summary>
    public class RichEditControl : RichTextBox
    {
        public static readonly DependencyProperty BarManagerProperty =
            DependencyProperty.Register("BarManager", typeof(Bars.BarManager), typeof(RichEditControl),
                new PropertyMetadata((d, e) => (e.NewValue as Bars.BarManager)?.ShowBars((RichEditControl)d)));

        static RichEditControl()
        {
            foreach (var command in new[] { FormatCommand.FontName, FormatCommand.FontSize, FormatCommand.BackColor, FormatCommand.ForeColor })
            {
                CommandManager.RegisterClassCommandBinding(typeof(RichEditControl), new CommandBinding(command,
                    (s, e) => ((RichTextBox)s).Selection.ApplyPropertyValue(command.Property, command.ToValue(e.Parameter)),
                    (s, e) => e.CanExecute = e.Parameter != null));
            }
        }

        public Bars.BarManager BarManager
        {
            get { return (Bars.BarManager)GetValue(BarManagerProperty); }
            set { SetValue(BarManagerProperty, value); }
        }

        public string RtfText
        {
            get { return RtfConverter.Save(new TextRange(base.Document.ContentStart, base.Document.ContentEnd)); }
            set
            {
                var range = new TextRange(base.Document.ContentStart, base.Document.ContentEnd);
                if (String.IsNullOrEmpty(value))
                {
                    range.Text = String.Empty;
                }
                else
                {
                    RtfConverter.Load(range, value);
                }
            }
        }

        public string Text
        {
            get { return new TextRange(base.Document.ContentStart, base.Document.ContentEnd).Text; }
            set { new TextRange(base.Document.ContentStart, base.Document.ContentEnd).Text = value ?? String.Empty; }
        }
    }

    /// <summary>The commands that the toolbar items bind, by name.</summary>
    public class RichEditUICommand
    {
        public ICommand FormatFontName
        {
            get { return FormatCommand.FontName; }
        }

        public ICommand FormatFontSize
        {
            get { return FormatCommand.FontSize; }
        }

        public ICommand FormatFontBackColor
        {
            get { return FormatCommand.BackColor; }
        }

        public ICommand FormatFontForeColor
        {
            get { return FormatCommand.ForeColor; }
        }

        public ICommand FormatFontBold
        {
            get { return EditingCommands.ToggleBold; }
        }

        public ICommand FormatFontItalic
        {
            get { return EditingCommands.ToggleItalic; }
        }

        public ICommand FormatFontUnderline
        {
            get { return EditingCommands.ToggleUnderline; }
        }

        public ICommand EditUndo
        {
            get { return ApplicationCommands.Undo; }
        }

        public ICommand EditRedo
        {
            get { return ApplicationCommands.Redo; }
        }

        public ICommand FormatParagraphAlignLeft
        {
            get { return EditingCommands.AlignLeft; }
        }

        public ICommand FormatParagraphAlignCenter
        {
            get { return EditingCommands.AlignCenter; }
        }

        public ICommand FormatParagraphAlignRight
        {
            get { return EditingCommands.AlignRight; }
        }

        public ICommand FormatParagraphAlignJustify
        {
            get { return EditingCommands.AlignJustify; }
        }
    }

    public class RichEditFontSizeEditSettings : BaseEditSettings
    {
    }

    /// <summary>
    /// Sets Property of the selection to the chosen one of Values (the command's parameter), which
    /// ToValue turns into the property's value: font families, sizes in points, colour names.
    /// </summary>
    internal class FormatCommand : RoutedUICommand
    {
        internal static readonly FormatCommand FontName = new FormatCommand("Font", TextElement.FontFamilyProperty,
            Fonts.SystemFontFamilies.OrderBy(x => x.Source).ToList(), x => x);

        internal static readonly FormatCommand FontSize = new FormatCommand("Size", TextElement.FontSizeProperty,
            new List<object> { 8d, 9d, 10d, 11d, 12d, 14d, 16d, 18d, 20d, 22d, 24d, 26d, 28d, 36d, 48d, 72d }, x => Convert.ToDouble(x) * 96 / 72);

        internal static readonly FormatCommand BackColor = new FormatCommand("Background", TextElement.BackgroundProperty, ColorNames(), ToBrush);

        internal static readonly FormatCommand ForeColor = new FormatCommand("Foreground", TextElement.ForegroundProperty, ColorNames(), ToBrush);

        private readonly Func<object, object> _toValue;

        private FormatCommand(string text, DependencyProperty property, System.Collections.IList values, Func<object, object> toValue)
            : base(text, text, typeof(FormatCommand))
        {
            Property = property;
            Values = values;
            _toValue = toValue;
        }

        internal DependencyProperty Property { get; }

        internal System.Collections.IList Values { get; }

        internal object ToValue(object choice)
        {
            return _toValue(choice);
        }

        private static List<string> ColorNames()
        {
            return typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static).Select(x => x.Name).ToList();
        }

        private static object ToBrush(object name)
        {
            return new BrushConverter().ConvertFromString((string)name);
        }
    }

    internal static class RtfConverter
    {
        internal static string Save(TextRange range)
        {
            using (var stream = new MemoryStream())
            {
                range.Save(stream, DataFormats.Rtf);
                return Encoding.Default.GetString(stream.ToArray());
            }
        }

        internal static void Load(TextRange range, string rtf)
        {
            using (var stream = new MemoryStream(Encoding.Default.GetBytes(rtf)))
            {
                range.Load(stream, DataFormats.Rtf);
            }
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    /// <summary>A Windows Forms RichTextBox with the document API; RtfText is its RTF.</summary>
    public class RichEditControl : System.Windows.Forms.RichTextBox
    {
        public API.Native.Document Document
        {
            get { return new API.Native.Document(this); }
        }

        public string RtfText
        {
            get { return Rtf; }
            set { Rtf = value; }
        }

        /// <summary>
        /// In this stub BeginUpdate only suspends Windows Forms layout, which does not stop the box
        /// from repainting. DevExpress's BeginUpdate holds back the control's visual updates until
        /// EndUpdate is called.
        /// </summary>
        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    using RichTextBox = System.Windows.Forms.RichTextBox;

    /// <summary>
    /// This stub defines only Left and Center. DevExpress's ParagraphAlignment also has Right and
    /// Justify.
    /// </summary>
    public enum ParagraphAlignment
    {
        Left,
        Center
    }

    /// <summary>A place in the document, counted in characters from its start.</summary>
    public class DocumentPosition
    {
        internal DocumentPosition(int offset)
        {
            Offset = offset;
        }

        internal int Offset { get; }
    }

    public class DocumentRange
    {
        internal DocumentRange(int start, int length)
        {
            Start = start;
            Length = length;
        }

        internal int Start { get; }

        internal int Length { get; }
    }

    /// <summary>The document of a RichEditControl; each change goes through its selection.</summary>
    public class Document
    {
        private readonly RichTextBox _box;

        internal Document(RichTextBox box)
        {
            _box = box;
        }

        public DocumentRange Range
        {
            get { return new DocumentRange(0, _box.TextLength); }
        }

        /// <summary>
        /// This stub always returns one section that covers the whole text, built anew on each
        /// read. A DevExpress document can hold several sections.
        /// </summary>
        public IList<Section> Sections
        {
            get { return new[] { new Section(_box) }; }
        }

        public DocumentPosition CreatePosition(int start)
        {
            return new DocumentPosition(start);
        }

        public void InsertText(DocumentPosition position, string text)
        {
            Select(position.Offset, 0);
            _box.SelectedText = text;
        }

        public void InsertRtfText(DocumentPosition position, string rtfText)
        {
            Select(position.Offset, 0);
            _box.SelectedRtf = rtfText;
        }

        public void Delete(DocumentRange range)
        {
            Select(range.Start, range.Length);
            _box.SelectedText = String.Empty;
        }

        public ISearchResult StartSearch(Regex regex, DocumentRange range)
        {
            return new SearchResult(_box, regex, range);
        }

        /// <summary>Selects unless already selected, so formatting set on an empty selection stays.</summary>
        internal static void Select(RichTextBox box, int start, int length)
        {
            if (box.SelectionStart != start || box.SelectionLength != length)
            {
                box.Select(start, length);
            }
        }

        private void Select(int start, int length)
        {
            Select(_box, start, length);
        }
    }

    public class Section
    {
        private readonly RichTextBox _box;

        internal Section(RichTextBox box)
        {
            _box = box;
        }

        public IList<Paragraph> Paragraphs
        {
            get
            {
                var paragraphs = new List<Paragraph>();
                int start = 0;
                string text = _box.Text;
                foreach (string line in text.Split('\n'))
                {
                    paragraphs.Add(new Paragraph(_box, start, line.Length));
                    start += line.Length + 1;
                }
                return paragraphs;
            }
        }
    }

    public class Paragraph
    {
        private readonly RichTextBox _box;
        private readonly int _start;
        private readonly int _length;

        internal Paragraph(RichTextBox box, int start, int length)
        {
            _box = box;
            _start = start;
            _length = length;
        }

        public ParagraphAlignment Alignment
        {
            // In this stub the property can only be set, whereas DevExpress's Alignment can also
            // be read. Any value other than Center gives left alignment here, and setting it
            // selects the paragraph's characters, so the box's selection moves.
            set
            {
                Document.Select(_box, _start, _length);
                _box.SelectionAlignment = value == ParagraphAlignment.Center
                    ? System.Windows.Forms.HorizontalAlignment.Center
                    : System.Windows.Forms.HorizontalAlignment.Left;
            }
        }

        public ParagraphStyle Style
        {
            get { return new ParagraphStyle(_box, _start, _length); }
        }
    }

    /// <summary>Font of a paragraph (the stand-in sets it on the paragraph's text itself).</summary>
    public class ParagraphStyle
    {
        private readonly RichTextBox _box;
        private readonly int _start;
        private readonly int _length;

        internal ParagraphStyle(RichTextBox box, int start, int length)
        {
            _box = box;
            _start = start;
            _length = length;
        }

        public string FontName
        {
            set { SetFont(x => new System.Drawing.Font(value, x.Size, x.Style)); }
        }

        /// <summary>In points.</summary>
        public float FontSize
        {
            set { SetFont(x => new System.Drawing.Font(x.FontFamily, value, x.Style)); }
        }

        private void SetFont(Func<System.Drawing.Font, System.Drawing.Font> change)
        {
            Document.Select(_box, _start, _length);
            _box.SelectionFont = change(_box.SelectionFont ?? _box.Font);
        }
    }

    public interface ISearchResult
    {
        Match Match { get; }

        bool FindNext();

        void Replace(string replaceWith);
    }

    /// <summary>Runs the regex over the range's text; Replace changes the current match.</summary>
    internal class SearchResult : ISearchResult
    {
        private readonly RichTextBox _box;
        private readonly Regex _regex;
        private int _end;
        private int _next;

        internal SearchResult(RichTextBox box, Regex regex, DocumentRange range)
        {
            _box = box;
            _regex = regex;
            _end = range.Start + range.Length;
            _next = range.Start;
        }

        public Match Match { get; private set; }

        public bool FindNext()
        {
            Match = _next <= _end ? _regex.Match(_box.Text.Substring(0, _end), _next) : System.Text.RegularExpressions.Match.Empty;
            if (!Match.Success)
            {
                return false;
            }
            _next = Match.Index + Math.Max(Match.Length, 1);
            return true;
        }

        public void Replace(string replaceWith)
        {
            string text = replaceWith ?? String.Empty;
            Document.Select(_box, Match.Index, Match.Length);
            _box.SelectedText = text;
            _next += text.Length - Match.Length;
            _end += text.Length - Match.Length;
        }
    }
}
