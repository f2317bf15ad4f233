/*
 * Turns a RichTextBox into a tag editor. Its document holds each tag as an inline
 * ContentPresenter, and its Tokens dependency property holds the same tags as one comma-joined
 * string. Each text change rebuilds that string from the document. While the box has focus it also
 * offers tags from TokensSource that start with the text of the run around the caret: one match is
 * inserted at once, and several are listed in a shared ContextMenu built afterwards on the UI
 * thread. Setting Tokens from outside clears the document and rebuilds it token by token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using MIVENOR.Utils;

namespace MIVENOR.WPF.Controls
{
    public class TokenizingTextBox : RichTextBox, INotifyPropertyChanged
    {
        #region Public Properties
        public static readonly DependencyProperty TokenTemplateProperty = DependencyProperty.Register("TokenTemplate", typeof(DataTemplate), typeof(TokenizingTextBox));
        public static readonly DependencyProperty MaxTokensProperty = DependencyProperty.Register("MaxTokens", typeof(int), typeof(TokenizingTextBox));
        public static readonly DependencyProperty AllowDuplicatesProperty = DependencyProperty.Register("AllowDuplicates", typeof(bool), typeof(TokenizingTextBox));


        /// <summary>
        /// Tags offered as suggestions; while it is null OpenPrompter offers nothing.
        /// </summary>
        public HashSet<string> TokensSource { get; set; }
        private HashSet<string> _selectedValues;

        #endregion
        #region Events 

        public event EventHandler BeginEdit;

        public event EventHandler EndEdit;
        public event EventHandler TokensChanged;



        #endregion

        #region Constructor

        bool _editInProgress = true;

        public TokenizingTextBox()
        {
            // The default matcher returns the text itself when TokensSource contains it and null
            // otherwise; it throws while TokensSource is null.
            this.TokenMatcher = (text) => { if (TokensSource.Contains(text)) return text; return null; };
            _selectedValues = new HashSet<string>();
            this.ContextMenu = null;
            this.CaretBrush = new SolidColorBrush(Colors.White);

            this.TextChanged += OnTokenTextChanged;
            this.KeyUp += TokenizingTextBox_KeyUp;
            this.PreviewKeyDown += TokenizingTextBox_PreviewKeyDown;
            this.GotKeyboardFocus += TokenizingTextBox_GotKeyboardFocus;
            this.LostKeyboardFocus += TokenizingTextBox_LostKeyboardFocus;
        }
        #endregion
        /// <summary>
        /// True from the first focus until focus leaves for something other than the suggestion
        /// menu, so BeginEdit and EndEdit each fire once per editing session.
        /// </summary>
        bool _editing = false;
        private void TokenizingTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving into the suggestion menu or one of its items still belongs to the same
            // edit, and a null NewFocus is ignored as well.
            if (e.NewFocus != null && e.NewFocus.GetType() != typeof(ContextMenu) && e.NewFocus.GetType() != typeof(MenuItem))
            {
                // The suggestion menu stays open by itself, so it closes with the edit.
                if (_tagPrompter != null)
                    _tagPrompter.IsOpen = false;
                EndEdit?.Invoke(this, e);
                _editing = false;
            }
        }

        private void TokenizingTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!_editing)
            {
                BeginEdit?.Invoke(this, e);
                _editing = true;
            }
        }
        private void TokenizingTextBox_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

            e.Handled = true;
        }
        /// <summary>
        /// Static, so every TokenizingTextBox shares one suggestion menu, and building a menu for
        /// one box closes any other box's menu.
        /// </summary>
        static ContextMenu _tagPrompter;
        private void TokenizingTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down moves keyboard focus into the menu, which is otherwise kept unfocusable so that
            // typing stays in the box.
            if (e.Key == Key.Down && _tagPrompter != null)
            {
                _tagPrompter.Focusable = true;
                _tagPrompter.Focus();
            }
            _editInProgress = true;
        }


        /// <summary>
        /// n tokens joined by commas contain n-1 commas, so suggestions stop at MaxTokens tokens;
        /// MaxTokens 3 stops at 3 tokens (2 commas). MaxTokens 0 or less means no limit.
        /// </summary>
        private void OpenPrompter(TokenizingTextBox sender)
        {
            if (TokensSource == null) return;
            if (Tokens != null && MaxTokens > 0)
            {
                if (Tokens.Length > 0 && Tokens.Count(c => c == ',') + 1 >= MaxTokens) return;
            }
            // The query is lazy and reads Partial each time it is enumerated, including when the
            // deferred menu is built. An empty Partial matches every tag. With tags apple, apricot
            // and banana, "ap" gives two entries and a menu, while "ban" gives banana alone, which
            // is inserted at once.
            var promptedTags =
              TokensSource
              .Where(k => k.StartsWith(this.Partial, StringComparison.CurrentCultureIgnoreCase))
              .OrderBy(s => s);

            if (promptedTags.Count() == 0)
                return;
            if (promptedTags.Count() == 1)
            {
                this.InsertToken(promptedTags.ElementAt(0));
                if (_tagPrompter != null)
                    _tagPrompter.IsOpen = false;
                return;
            }
            // The caret's character rectangle supplies the menu offsets.
            var pointer = sender.Selection.End;
            var positionRect = pointer.GetCharacterRect(LogicalDirection.Forward);

            // Scheduling on the current synchronization context builds the menu on the UI thread
            // after this TextChanged handler returns; FromCurrentSynchronizationContext throws
            // when there is no synchronization context.
            Task.Factory.StartNew(
                () => CreatePrompterMenu(sender, promptedTags, positionRect),
                CancellationToken.None,
                TaskCreationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext());


        }

        private void TokenizingTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape first closes an open suggestion menu. Up and Down leave focus in the menu for
            // navigation, and any other key pulls focus back to the box so typing continues there.
            if (e.Key == Key.Escape)
            {

                if (_tagPrompter != null)
                {

                    if (_tagPrompter.IsOpen)
                    {
                        _tagPrompter.IsOpen = false;
                        return;
                    }
                }

            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            { return; }
            else
                this.Focus();
        }

        private void CreatePrompterMenu(TokenizingTextBox sender, IEnumerable<string> promptedTags, Rect positionRect)
        {
            // The old menu is closed, and detaching Click from its items keeps it from inserting tags.
            if (_tagPrompter != null)
            {
                _tagPrompter.IsOpen = false;
                foreach (MenuItem item in _tagPrompter.Items)
                {
                    item.Click -= MenuItem_Click;
                }
                _tagPrompter.Items.Clear();
                _tagPrompter = null;
            }
            // Placement is switched to Bottom after the caret offsets are set, so the menu opens
            // in Bottom mode with those offsets.
            _tagPrompter = new ContextMenu();
            _tagPrompter.PlacementTarget = sender;
            _tagPrompter.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            _tagPrompter.HorizontalOffset = positionRect.X;
            _tagPrompter.VerticalOffset = positionRect.Y;
            foreach (var item in promptedTags)
            {
                var menuitem = new MenuItem()
                {
                    Header = item,
                };
                menuitem.Click += MenuItem_Click;
                _tagPrompter.Items.Add(menuitem);
            }
            _tagPrompter.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;

            // StaysOpen keeps the menu up while the user keeps typing, and with Focusable false
            // keystrokes stay in the box until Down moves focus.
            _tagPrompter.StaysOpen = true;
            _tagPrompter.Focusable = false;
            _tagPrompter.IsOpen = true;

        }

        /// <summary>
        /// With AllowDuplicates off, text already among the Tokens is not inserted.
        /// </summary>
        private void InsertToken(string text)
        {
            // The check compares whole comma-separated entries and is case-sensitive: with Tokens
            // "red,blue", "red" is skipped but "Red" is inserted.
            if (!AllowDuplicates && Tokens != null && Tokens.Split(',').Contains(text))
            {
                return;
            }
            // With no typed text at the caret the token is inserted fresh. Otherwise the untrimmed
            // run text is replaced, because ReplaceTextWithToken looks for a run ending with
            // exactly that text.
            if (string.IsNullOrEmpty(Partial))
            {
                InsertTokenInRun(text);
            }
            else
            {
                ReplaceTextWithToken(PartialNoTrim, text);
            }
            _editInProgress = false;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The clicked item's Header holds the tag string, and focus returns to the box
            // afterwards.
            var menuItem = e.Source as MenuItem;
            this.InsertToken(menuItem.Header.ToString());
            this.Focus();
        }
        #region
        public DataTemplate TokenTemplate
        {
            get => (DataTemplate)GetValue(TokenTemplateProperty);
            set => SetValue(TokenTemplateProperty, value);
        }
        public int MaxTokens
        {
            get => (int)GetValue(MaxTokensProperty);
            set => SetValue(MaxTokensProperty, value);
        }

        public bool AllowDuplicates
        {
            get => (bool)GetValue(AllowDuplicatesProperty);
            set => SetValue(AllowDuplicatesProperty, value);
        }

        public Func<string, object> TokenMatcher { get; set; }

        private void OnTokenTextChanged(object sender, TextChangedEventArgs e)
        {

            CheckTagsChanged();
            // Suggestions open only while the box itself has focus and is editable, so rebuilding
            // the document while unfocused opens no menu.
            if (IsFocused && !IsReadOnly)
                OpenPrompter(sender as TokenizingTextBox);
        }

        private void CheckTagsChanged()
        {
            // Tokens starts null, so the first text change sets it, to "" for a document without
            // tokens; the resulting callback finds "" equal to the document and does not rebuild.
            var tokens = GetTokens();
            if (!tokens.Equals(Tokens)) Tokens = tokens;
        }



        /// <summary>
        /// Uses the Run holding the caret when it ends with inputText, else the first Run in the
        /// caret's paragraph that does. Only text after inputText's first occurrence is kept; for run
        /// "x ba" and input "ba", cutIndex is 2+2=4, leaving an empty run.
        /// </summary>
        public void ReplaceTextWithToken(string inputText, object token)
        {
            var paragraph = this.CaretPosition.Paragraph;
            if (paragraph == null) return;
            var run = (this.CaretPosition.Parent is Run caretRun && caretRun.Text.EndsWith(inputText) ? caretRun : null)
                ?? paragraph.Inlines.FirstOrDefault(inline => { return inline is Run textRun && textRun.Text.EndsWith(inputText); }) as Run;
            if (run != null)
            {
                var container = CreateTokenContainer(token);
                // The token goes in before the run, so it takes the run's place once the run is
                // removed or replaced.
                paragraph.Inlines.InsertBefore(run, container);

                if (run.Text == inputText)
                    paragraph.Inlines.Remove(run);
                else
                {
                    int cutIndex = run.Text.IndexOf(inputText) + inputText.Length;
                    var newText = new Run(run.Text.Substring(cutIndex));
                    paragraph.Inlines.InsertAfter(run, newText);
                    paragraph.Inlines.Remove(run);
                }
            }
        }

        private InlineUIContainer CreateTokenContainer(object token)
        {
            // GetTokens joins Tag and Content, so the empty Tag makes a token's text just its
            // content, for example "apple".
            var presenter = new ContentPresenter()
            {
                Content = token,
                ContentTemplate = TokenTemplate,
                Tag = string.Empty
            };
            var container = new InlineUIContainer(presenter);
            // Lines the token's bottom up with the bottom of the surrounding text.
            container.BaselineAlignment = BaselineAlignment.TextBottom;

            return container;
        }

        public string Partial
        {
            get
            {
                // Together the backward and forward text form the whole run holding the caret, not
                // just the word at the caret; for run " ap" Partial is "ap" and PartialNoTrim is "
                // ap".
                var left = CaretPosition.GetTextInRun(LogicalDirection.Backward);
                var right = CaretPosition.GetTextInRun(LogicalDirection.Forward);
                return (left + right).Trim();
            }
        }
        public string PartialNoTrim
        {
            get
            {
                var left = CaretPosition.GetTextInRun(LogicalDirection.Backward);
                var right = CaretPosition.GetTextInRun(LogicalDirection.Forward);
                return (left + right);
            }
        }
        #endregion
        #region Dependency Properties


        /// <summary>
        /// Binds two-way by default, so a bound source receives each string that CheckTagsChanged
        /// produces without setting Mode.
        /// </summary>
        public static readonly DependencyProperty TokensProperty = DependencyProperty.Register("Tokens", typeof(string), typeof(TokenizingTextBox),
                   new FrameworkPropertyMetadata
                   {
                       PropertyChangedCallback = new PropertyChangedCallback(OnTokensPropertyChanged),
                       BindsTwoWayByDefault = true
                   });

        private static void OnTokensPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            (dependencyObject as TokenizingTextBox).OnTokensPropertyChanged(e);
        }
        private void OnTokensPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            lock (this)
                try
                {
                    if (e.NewValue != null)
                    {
                        // Only a value differing from the document rebuilds it, which stops
                        // CheckTagsChanged from looping and keeps the text being typed. A null value
                        // leaves the document unchanged.
                        if (!GetTokens().Equals(e.NewValue))
                        {
                            var list = e.NewValue as string;
                            this.Document.Blocks.Clear();
                            // Empty entries are skipped, so "a,,b" yields tokens a and b.
                            var split = list.Split(',');
                            foreach (var item in split)
                            {
                                if (!string.IsNullOrEmpty(item))
                                    InsertTokenInRun(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures while rebuilding are shown in an error message box instead of
                    // propagating.
                    MsgBox.Error(ex.Message);
                }
        }

        internal void InsertTokenInRun(string text)
        {
            // Inserts the text as plain text at the caret, then swaps that inserted text for a
            // token whose content is the same string.
            CaretPosition.InsertTextInRun(text);
            ReplaceTextWithToken(text, text);
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Only InlineUIContainers holding a ContentPresenter count, so typed text not yet turned
        /// into a token never reaches Tokens: tokens a and b followed by typed "c" give "a,b".
        /// </summary>
        private string GetTokens()
        {
            var list = new List<string>();
            foreach (var block in Document.Blocks)
            {
                if (block is Paragraph para)
                {
                    foreach (var inline in para.Inlines)
                    {
                        if (inline is InlineUIContainer container)
                        {
                            if (container.Child is ContentPresenter presenter)
                            {
                                list.Add(presenter.Tag?.ToString() + presenter.Content.ToString());
                            }
                        }
                    }
                }

            }
            return string.Join(",", list);
        }
        public string Tokens
        {
            get
            {
                return GetValue(TokensProperty) as string;
            }
            set
            {
                // Bindings and styles call SetValue directly, so TokensChanged fires only when
                // this CLR setter is used, as CheckTagsChanged does.
                SetValue(TokensProperty, value);
                TokensChanged?.Invoke(this, null);
            }
        }



    }
}
