/*
 * Main window of a scripture viewer. It fills a tree of books and chapters, loads one book at a
 * time into the FlowDocumentReader named reader, and maps each verse Entry to the Span that shows
 * it, so verses can be scrolled to and search hits highlighted. DisplayEntry is the hub: searches,
 * tree clicks, status-bar readings and startup all go through it, and it reloads the document only
 * when the entry's book differs from _currentBook. Each book has its own annotation XML file, so
 * the store is flushed and closed before a new book replaces the document and is reopened
 * afterwards. The window also handles text search, reading-plan display on the status bar,
 * annotation export and import, full-screen toggling and an online version check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Annotations;
using System.IO;
using System.Windows.Annotations.Storage;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using Syncfusion.Windows.Tools.Controls;
using System.Xml;
using System.Windows.Resources;
using System.Net;
using System.Net.NetworkInformation;

namespace Viewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created once in OnInitialized against the reader control; only the store it is enabled
        /// with changes as books are loaded.
        /// </summary>
        AnnotationService       _annotService;
        /// <summary>
        /// Stream on the current book's annotation file, held open until CloseAnnotationStore runs.
        /// </summary>
        FileStream              _annotStream;
        /// <summary>
        /// Store wrapping _annotStream; null means no book's annotations are open, which
        /// CloseAnnotationStore uses as its guard.
        /// </summary>
        XmlStreamStore          _annotStore;

        /// <summary>
        /// Name of the book in the reader. DisplayEntry sets it before LoadBook because the verse
        /// mapping and the annotation file name are both derived from it.
        /// </summary>
        string                  _currentBook;
        /// <summary>
        /// Verse-to-Span lookup for the loaded book only, rebuilt on every LoadBook; entries from
        /// other books are absent, so lookups are guarded with ContainsKey where an entry may not
        /// be loaded.
        /// </summary>
        readonly Dictionary<Entry, Span> _verseLocation = new Dictionary<Entry,Span>();
        /// <summary>
        /// Last query after trimming and quote removal, reused by HighlightUserText when a result
        /// is opened.
        /// </summary>
        string                  _userText;
        /// <summary>
        /// Reading-plan entries, reloaded after a plan import and filtered by day and month for the
        /// status bar.
        /// </summary>
        List<DailyReading>      _readings = new List<DailyReading>();
        /// <summary>
        /// Verse whose text currently carries highlight spans, or null when nothing is highlighted.
        /// </summary>
        Entry                   _highlightedVerse;

        public MainWindow()
        {
            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            try
            {
                // The finally block clears the local cursor value rather than setting a cursor, so
                // the window falls back to its normal cursor even if setup throws.
                this.Cursor = Cursors.AppStarting;

                base.OnInitialized(e);

                // The service is bound to the reader here but not enabled; OpenAnnotationStore
                // enables it per book.
                _annotService = new AnnotationService(reader);

                InitializeBookTree();

                // Add Control-H as a gesture for the Highlight command.
                {
                    var gesture = new KeyGesture(Key.H, ModifierKeys.Control);
                    // The command objects are static, so the extra gesture applies wherever these
                    // annotation commands are used.
                    AnnotationService.CreateHighlightCommand.InputGestures.Add(gesture);
                }

                // Add Control-N for TextStickyNote, keeping the default Control-Shift-N as well.
                {
                    var gesture = new KeyGesture(Key.N, ModifierKeys.Control);
                    AnnotationService.CreateTextStickyNoteCommand.InputGestures.Add(gesture);
                }

                // Make sure the annotation store directory exists before any annotation command is attempted.
                if (!Directory.Exists(AnnotationManager.AnnotationStoreDirectory))
                {
                    Directory.CreateDirectory(AnnotationManager.AnnotationStoreDirectory);
                }

                // Restores the visibility choices saved in OnClosing.
                mnuBookTree.IsChecked = Properties.Settings.Default.BookTreeIsVisible;
                mnuStatusBar.IsChecked = Properties.Settings.Default.StatusBarIsVisible;
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }

        /// <summary>
        /// Builds one tree item per book with one child per chapter. Only chapter items get a
        /// ChapterInfo Tag, which is how DisplaySelectedTreeChapter tells a chapter from a book.
        /// For example, a book with 3 chapters gets children numbered 1 to 3 after the title from
        /// ChapterInfo.GetTitle.
        /// </summary>
        void InitializeBookTree()
        {
            foreach (BookInfo book in Bible.Books)
            {
                var item = new TreeViewItem { Header = book.LongName };
                item.Expanded += BookItem_Expanded;

                for (int i = 1; i <= book.ChapterCount; i++)
                {
                    string chapterTitle = String.Format("{0} {1}", ChapterInfo.GetTitle(book.LongName), i);
                    var chapterItem = new TreeViewItem
                    {
                        Header = chapterTitle,
                        Tag = new ChapterInfo(book.LongName, i)
                    };

                    item.Items.Add(chapterItem);
                }

                bookTree.Items.Add(item);
            }
        }

        /// <summary>
        /// Keeps at most one book expanded: opening one collapses any other open book item.
        /// </summary>
        void BookItem_Expanded(object sender, RoutedEventArgs e)
        {
            var bookItem = (TreeViewItem)e.Source;
            bool hasChildren = bookItem.Items.Count > 0;
            if (hasChildren)
            {
                // find any other book item with it expanded and collapse it
                foreach (TreeViewItem item in bookTree.Items)
                {
                    if (item != bookItem && item.IsExpanded)
                    {
                        item.IsExpanded = false;
                    }
                }
            }

            // Marking it handled stops the Expanded event from bubbling further up the tree.
            e.Handled = true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The settings below are written after base.OnClosing, so they are saved even if the
            // close is later cancelled.
            base.OnClosing(e);

            Properties.Settings.Default.BookTreeIsVisible = mnuBookTree.IsChecked;
            Properties.Settings.Default.StatusBarIsVisible = mnuStatusBar.IsChecked;
            Properties.Settings.Default.Save();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // The current book's annotations are flushed to disk only after the window has closed.
            CloseAnnotationStore();
        }

        /// <summary>
        /// Points the annotation service at the file for _currentBook; for example, a book named
        /// Genesis uses Genesis.xml in the store directory. The service is disabled first because
        /// it can be enabled against only one store at a time.
        /// </summary>
        void OpenAnnotationStore()
        {
            if (_annotService.IsEnabled)
            {
                _annotService.Disable();
            }

            // Create an annotation store.
            string filename = Path.ChangeExtension(_currentBook, ".xml");
            string filepath = Path.Combine(AnnotationManager.AnnotationStoreDirectory, filename);

            // OpenOrCreate gives a book an empty file on its first visit; FileShare.Read lets
            // other processes read the file while it is held open here.
            _annotStream = File.Open(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            _annotStore = new XmlStreamStore(_annotStream);

            // Enable the book's annotations.
            _annotService.Enable(_annotStore);
        }

        /// <summary>
        /// Saves and releases the current book's annotations. A second call does nothing because
        /// _annotStore is set to null. The service is left enabled here; OpenAnnotationStore
        /// disables it before enabling it again.
        /// </summary>
        void CloseAnnotationStore()
        {
            if (_annotStore == null)
            {
                return;
            }

            // The store is flushed first so its XML reaches the stream, then the stream writes to
            // the file before it is closed.
            _annotStore.Flush();
            _annotStream.Flush();

            _annotStream.Close();
            _annotStore = null;
        }

        void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Closing is always available.
            e.CanExecute = true;
            e.Handled = true;
        }

        void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The service is disabled before the window closes; the store itself is flushed later
            // in OnClosed.
            if (_annotService.IsEnabled)
            {
                _annotService.Disable();
                _annotService = null;
            }

            this.Close();
        }

        /// <summary>
        /// Replaces the reader's document with one book. _currentBook must already name bookName,
        /// because the verse mapping and the annotation file both read it. The old store is closed
        /// first so its annotations are saved while the document they belong to is still loaded.
        /// </summary>
        void LoadBook(string bookName)
        {
            CloseAnnotationStore();
            // The old highlight belongs to the outgoing document, so the reference is dropped
            // instead of being cleared.
            _highlightedVerse = null;

            if (reader.Document != null)
            {
                reader.Document.Blocks.Clear();
            }

            reader.Document = BibleReader.LoadBook(bookName);
            // The heading block goes ahead of the book's first block, so it is the first thing
            // shown.
            reader.Document.Blocks.InsertBefore(reader.Document.Blocks.FirstBlock, BookHeading.Select(bookName));

            LoadVerseLocationMapping();
            OpenAnnotationStore();
            
            // Try to clean up now.
            GC.Collect();
            // WaitForPendingFinalizers lets finalizers of the discarded document run, and
            // GetTotalMemory(true) forces a further full collection to reclaim what they released.
            GC.WaitForPendingFinalizers();
            GC.GetTotalMemory(forceFullCollection: true);

            // For example, loading Genesis gives a title of "Genesis - " followed by the process
            // name.
            Title = String.Format("{0} - {1}", bookName, Process.GetCurrentProcess().ProcessName);
        }

        /// <summary>
        /// Pairs the current book's entries with the document's spans by position: entry 0 gets
        /// span 0, entry 1 gets span 1, and so on. For example, Genesis 1:1 maps to the first Span
        /// found and Genesis 1:2 to the second. The loop is bounded by the number of spans.
        /// </summary>
        void LoadVerseLocationMapping()
        {
            _verseLocation.Clear();

            // this should be identical to the order of the span content in the FlowDocument
            var entries = Bible.Instance.Entries.Where(e => e.Book == _currentBook).ToList();
            var spans = FindAllSpans();

            for (int i = 0; i < spans.Count; i++)
            {
                var entry = entries[i];
                var span = spans[i];

                _verseLocation[entry] = span;
            }
        }

        /// <summary>
        /// Steps through each context position from ContentStart to ContentEnd and keeps each
        /// element start that is a Span, in document order. In WPF, Bold, Italic, Underline and
        /// Hyperlink derive from Span, so they are collected too; the positional pairing relies on
        /// one Span per verse.
        /// </summary>
        List<Span> FindAllSpans()
        {
            // Walk the document, finding all the spans so that we don't have to do it in future - it's too slow.
            // A span cannot carry an ID through serialization, so we need to know where each verse's content is in order to highlight it.
            var spans = new List<Span>();

            for (TextPointer pointer = reader.Document.ContentStart; pointer != null && pointer.CompareTo(reader.Document.ContentEnd) < 0; pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (pointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementStart)
                {
                    DependencyObject dependencyObject = pointer.GetAdjacentElement(LogicalDirection.Forward);
                    var span = dependencyObject as Span;
                    if (span != null)
                    {
                        spans.Add(span);
                    }
                }
            }

            return spans;
        }

        void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                SearchOnUserEnteredText();
            }
            catch (Exception ex)
            {
                // Search errors are reported in a message box instead of escaping the click
                // handler.
                MessageBox.Show("Failed to search.\n" + ex.Message, "Chronicle", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }

        /// <summary>
        /// Chooses between a text search and jumping to a reference. Typing John 3:16 parses as a
        /// reference and displays that verse, while "John 3:16" in matching quotes searches verse
        /// text instead. Empty or blank input does nothing.
        /// </summary>
        void SearchOnUserEnteredText()
        {
            string value = txtSearch.Text.Trim();
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            Entry e;
            // The reference is parsed from the untrimmed box text, while the quote check below
            // uses the trimmed value.
            bool isVerseReference = Entry.TryParse(txtSearch.Text, roundToEnd: false, result: out e);

            // see if "double-quoted" or 'single-quoted' => therefore text search only!!!
            bool userWantsTextSearch = value.Length > 1 && (((value.First() == '\"' && value.Last() == '\"') || (value.First() == '\'' && value.Last() == '\'')));
            if ( userWantsTextSearch )
            {
                // Strips the outer quotes, so "in the beginning" in quotes becomes in the
                // beginning; a pair with nothing inside leaves an empty string and the method
                // returns.
                value = value.Substring ( 1, value.Length - 2).Trim();
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }
            }

            if (userWantsTextSearch || !isVerseReference)
            {
                // search
                SearchText(value);

                // The docked results pane is shown again if the user had hidden it, so the new
                // results are visible.
                var resultsState = DockingManager.GetState(resultsGrid);
                if (resultsState == DockState.Hidden)
                {
                    DockingManager.SetState(resultsGrid, DockState.Dock);
                }
            }
            else
            {
                // book, chapter, verse range
                DisplayEntry(e);
            }

            // Saved even when a reference was displayed, so HighlightUserText always uses the
            // latest query.
            _userText = value;
        }

        /// <summary>
        /// Whole-word, case-insensitive search over every entry. Escaping makes characters such as
        /// '.' or '(' match literally, and the \b anchors mean love matches "Love," but not
        /// "lovely". Matches replace the contents of the searchResults resource collection.
        /// </summary>
        void SearchText(string value)
        {
            string searchPattern = String.Format(@"\b{0}\b", Regex.Escape(value));
            var regex = new Regex(searchPattern, RegexOptions.IgnoreCase);

            var searchResults = from entry in Bible.Instance.Entries
                                where regex.IsMatch(entry.Text)
                                select entry;

            var results = (EntryCollection)FindResource("searchResults");
            results.Clear();
            foreach (Entry entry in searchResults)
            {
                results.Add(entry);
            }

            // The empty-result notice is shown only when nothing matched.
            txtEmptyResult.Visibility = results.Count == 0 ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Loads the entry's book only if it is not already current, then scrolls the verse's Span
        /// into view. An entry with no Span in the map leaves the reader where the book load left
        /// it.
        /// </summary>
        void DisplayEntry(Entry entry)
        {
            if (_currentBook != entry.Book)
            {
                _currentBook = entry.Book;
                LoadBook(entry.Book);
            }

            if (_verseLocation.ContainsKey(entry))
            {
                _verseLocation[entry].BringIntoView();
            }
        }

        void lstResults_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter, Select or Space opens the selected result; every key is marked handled,
            // including those that do nothing here.
            if (e.Key == Key.Enter || e.Key == Key.Return || e.Key == Key.Select || e.Key == Key.Space)
            {
                try
                {
                    this.Cursor = Cursors.Wait;
                    MoveToScriptureOfSelectedSearchResult();
                }
                finally
                {
                    this.ClearValue(Window.CursorProperty);
                }
                
            }

            e.Handled = true;
        }

        void lstResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                MoveToScriptureOfSelectedSearchResult();
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing when no result is selected. Otherwise it displays the verse first, so its
        /// Span is mapped, then highlights the last query inside it.
        /// </summary>
        void MoveToScriptureOfSelectedSearchResult()
        {
            var entry = (Entry)lstResults.SelectedItem;
            if (entry != null)
            {
                DisplayEntry(entry);
                HighlightUserText(entry);
            }
        }

        void bookTree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on a book item shows nothing, because book items carry no ChapterInfo
            // Tag.
            DisplaySelectedTreeChapter();

            e.Handled = true;
        }

        void bookTree_KeyDown(object sender, KeyEventArgs e)
        {
            // On a book item, the activation key expands it and jumps to the start of its first
            // chapter; on a chapter item it acts like a double-click.
            if (e.Key == Key.Enter || e.Key == Key.Return || e.Key == Key.Select || e.Key == Key.Space)
            {
                var item = (TreeViewItem)bookTree.SelectedItem;
                if (item == null)
                {
                    e.Handled = true;
                    return;
                }

                bool hasChildren = item.Items.Count > 0;
                
                if (hasChildren)
                {
                    if (!item.IsExpanded)
                    {
                        item.IsExpanded = true;
                    }

                    var chapter = (ChapterInfo)((TreeViewItem)item.Items[0]).Tag;
                    // First takes the earliest entry listed for that book and chapter.
                    var entry = Bible.Instance.Entries.First(entry1 => entry1.Book == chapter.BookName && entry1.Chapter == chapter.Chapter);
                    DisplayEntry(entry);
                }
                else
                {
                    DisplaySelectedTreeChapter();
                }
            }

            e.Handled = true;
        }

        void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            var aboutBox = new Splash();
            aboutBox.ShowDialog();
        }

        void DisplaySelectedTreeChapter()
        {
            var item = (TreeViewItem)bookTree.SelectedItem;
            if (item == null)
            {
                return;
            }

            // Book items have a null Tag, so only chapter items lead to a display.
            var chapter = (ChapterInfo)item.Tag;
            if (chapter != null)
            {
                var entry = Bible.Instance.Entries.First(entry1 => entry1.Book == chapter.BookName && entry1.Chapter == chapter.Chapter);
                DisplayEntry(entry);
            }
        }

        void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Space is left out here, unlike the list and tree handlers, so it can still be typed
            // into the query.
            if (e.Key == Key.Enter || e.Key == Key.Return || e.Key == Key.Select)
            {
                try
                {
                    this.Cursor = Cursors.Wait;
                    SearchOnUserEnteredText();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to search.\n" + ex.Message, "Chronicle", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    this.ClearValue(Window.CursorProperty);
                }
            }
        }

        /// <summary>
        /// Highlights every case-insensitive occurrence of _userText inside the verse's Span. It
        /// uses plain IndexOf without word boundaries, so love also highlights the first four
        /// letters of "lovely". Match positions are collected as TextPointers first and wrapped
        /// afterwards, so new spans are not inserted into runs the loop is still walking.
        /// </summary>
        void HighlightUserText(Entry entry)
        {
            // Just clear highlight from previously viewed verse.
            ClearHighlighting();

            var pointers = new List<TextPointer>();

            for (TextPointer pointer = _verseLocation[entry].ContentStart; pointer != null && pointer.CompareTo(_verseLocation[entry].ContentEnd) < 0; pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                TextPointerContext tokenType = pointer.GetPointerContext(LogicalDirection.Forward);
                if (tokenType == TextPointerContext.Text)
                {
                    string textRun = pointer.GetTextInRun(LogicalDirection.Forward);

                    // Find search text occurences in that textrun
                    int indexInRun = 0;
                    // Advancing by the query length keeps matches from overlapping: searching for
                    // "aa" in "aaaa" yields offsets 0 and 2.
                    while ((indexInRun = textRun.IndexOf(_userText, indexInRun, StringComparison.CurrentCultureIgnoreCase)) != -1)
                    {
                        // Match occured in "this" run. Extract rest of pointers.
                        var selectionStart = pointer.GetPositionAtOffset(indexInRun);

                        pointers.Add(selectionStart);
                        indexInRun += _userText.Length;
                    }
                }
            }

            foreach(TextPointer matchStart in pointers)
            {
                // GetPositionAtOffset returns null when the offset runs past the content, and such
                // a match is skipped.
                var matchEnd = matchStart.GetPositionAtOffset(_userText.Length); 
                if( matchEnd != null)
                {
                    // Constructing a Span from two pointers inserts it into the document around
                    // that range, which is what applies the background.
                    new Span(matchStart, matchEnd).Background = Brushes.LightBlue;
                }
            }

            // Remembered so the next highlight can undo this one.
            _highlightedVerse = entry;
        }

        /// <summary>
        /// Undoes highlighting by replacing all inlines of the verse's Span with one Run of the
        /// entry's plain text. This removes the highlight spans along with any other inline
        /// formatting in that verse.
        /// </summary>
        void ClearHighlighting()
        {
            if (_highlightedVerse == null)
            {
                return;
            }

            _verseLocation[_highlightedVerse].Inlines.Clear();
            _verseLocation[_highlightedVerse].Inlines.Add(new Run(_highlightedVerse.Text));

            _highlightedVerse = null;
        }

        /// <summary>
        /// Fixed text for a fatal error, telling the user to reinstall and check the license.
        /// </summary>
        static string LicenseErrorMessage
        {
            get
            {
                return "Chronicle has encountered an error and must exit. " +
                       "Please try reinstalling the application and ensure a valid license has been entered.";
            }
        }

        /// <summary>
        /// On startup, this syncs the view-mode checks with the reader, loads the reading plan and
        /// shows readings for the selected date. It then displays Genesis 1:1, which loads that
        /// book because no book is current yet.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;

                UpdateViewModeMenuState();
                _readings = ReadingPlan.Load();

                ShowReadingsOnStatusBar();
                DisplayEntry(new Entry("Genesis", 1, 1));
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }

        void ViewModeMenu_Click(object sender, RoutedEventArgs e)
        {
            // The clicked item selects the viewing mode; an item that matches none of the three
            // falls back to Page.
            var item = (MenuItem)e.Source;

            var viewingMode = FlowDocumentReaderViewingMode.Page;
            if (item == mnuPage)
            {
                viewingMode = FlowDocumentReaderViewingMode.Page;
            }
            else if (item == mnuTwoPage)
            {
                viewingMode = FlowDocumentReaderViewingMode.TwoPage;
            }
            else if (item == mnuScroll)
            {
                viewingMode = FlowDocumentReaderViewingMode.Scroll;
            }

            if (reader.ViewingMode != viewingMode)
            {
                reader.ViewingMode = viewingMode;
            }

            UpdateViewModeMenuState();
        }

        void UpdateViewModeMenuState()
        {
            // Exactly one item is checked, the one matching the reader's current mode.
            mnuPage.IsChecked = reader.ViewingMode == FlowDocumentReaderViewingMode.Page;
            mnuTwoPage.IsChecked = reader.ViewingMode == FlowDocumentReaderViewingMode.TwoPage;
            mnuScroll.IsChecked = reader.ViewingMode == FlowDocumentReaderViewingMode.Scroll;
        }

        /// <summary>
        /// Exports all notes and annotations to a zip file chosen by the user. Cancelling the
        /// dialog does nothing, and failures are reported in a message box.
        /// </summary>
        void mnuExportAnnotations_Click(object sender, RoutedEventArgs e)
        {
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                Filter = "Zip File|*.zip",
                Title = "Export Notes and Annotations"
            };

            var result = saveFileDialog.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;
                AnnotationManager.ExportNotesAndAnnotations(saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to export annotations.\n" + ex.Message, "Chronicle", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }

        /// <summary>
        /// Replaces all annotations with the contents of a chosen zip file after a warning. The
        /// open store is closed first so its file is flushed and released. A timestamped backup zip
        /// is exported into the store directory before the import runs.
        /// </summary>
        void mnuImportAnnotations_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = "Zip File|*.zip",
                Title = "Import Notes and Annotations"
            };

            var result = openFileDialog.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (MessageBoxResult.Yes != MessageBox.Show("All existing annotations will be lost!!! " + 
                                                        "Only the imported annotations will be shown in Chronicle and any existing annotations will no longer be displayed and they can not be retrieved.\n\n" +
                                                        "If you want to be able to load existing annotations in future you should export them first before proceeding with the import process.\n" +
                                                        "\nDo you want to continue with the import?", "Import Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning))
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;
                CloseAnnotationStore();
                try
                {
                    // The sortable "s" date format contains colons, which are invalid in file
                    // names, so each invalid file-name character is replaced with '-'.
                    var strippedNow = Regex.Replace(DateTime.Now.ToString("s"), String.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars()))), "-");
                    string backupFile = Path.Combine(AnnotationManager.AnnotationStoreDirectory, String.Format("Annotations.{0}.zip", strippedNow));
                    AnnotationManager.ExportNotesAndAnnotations(backupFile);

                    AnnotationManager.ImportNotesAndAnnotations(openFileDialog.FileName);
                }
                finally
                {
                    // Reopens the current book's store, also after a failed export or import, so the
                    // imported annotations appear straight away and later ones are still saved.
                    OpenAnnotationStore();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to import annotations.\n" + ex.Message, "Chronicle", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }

        void mnuFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Toggling goes through the property setter so the window style and the menu check
            // change together.
            IsFullScreen = !IsFullScreen;
        }

        /// <summary>
        /// The menu item's check state is the only record of whether full-screen mode is on.
        /// </summary>
        bool IsFullScreen
        {
            get
            {
                return mnuFullScreen.IsChecked;
            }

            set
            {
                if (value)
                {
                    // hack to enable full screen
                    // put in Normal window state -> set border off -> set maximized
                    WindowState = WindowState.Normal;
                    WindowStyle = WindowStyle.None;
                    WindowState = WindowState.Maximized;

                    // Make sure the check box is consistent.
                    mnuFullScreen.IsChecked = true;
                }
                else
                {
                    WindowState = WindowState.Normal;
                    WindowStyle = WindowStyle.SingleBorderWindow;

                    // Make sure the check box is consistent.
                    mnuFullScreen.IsChecked = false;
                }
            }
        }

        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // In full screen, Escape or F11 leaves it; otherwise F11 enters it. All other keys are
            // left unhandled.
            if (IsFullScreen)
            {
                // Escape + F11 == go back to normal from full screen.
                if (e.Key == Key.Escape || e.Key == Key.F11)
                {
                    IsFullScreen = false;
                    e.Handled = true;
                }
            }
            else
            {
                // F11 is the standard shortcut to go to full screen.
                if (e.Key == Key.F11)
                {
                    IsFullScreen = true;
                    e.Handled = true;
                }
            }
        }

        void txtSearch_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // If the TextBox does not have focus, then set it and select all the text...
            // This effectively gives it a useful auto-select behaviour.
            if (!txtSearch.IsKeyboardFocusWithin)
            {
                txtSearch.Focus();
                // Handling the click keeps the first click from placing the caret, so the
                // selection made when the box gains focus stays in place.
                e.Handled = true;
            }
        }

        void SelectAllText(object sender, RoutedEventArgs e)
        {
            // This general event handler selects the text in any TextBox that gets
            // keyboard focus or is double-clicked.
            var textBox = e.OriginalSource as TextBox;
            // Only TextBox sources are selected; other originators of the routed event are
            // ignored.
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        void readingDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The status bar readings follow the date picker.
            ShowReadingsOnStatusBar();
        }

        /// <summary>
        /// Requires a network connection, then downloads a small XML document holding a version and
        /// a download address. It compares that version with this assembly's version and, if the
        /// download is newer, offers to open the address. Any failure is shown as an error message.
        /// </summary>
        void CheckForUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show(this, "You can't check for a more up to date version of Chronicle as you're not currrently connected to the network.", "Chronicle", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var request = (HttpWebRequest)WebRequest.Create("https://www.versioncheck.example/app_version.xml");
            // The timeout is in milliseconds.
            request.Timeout = 5000; // 5 seconds

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var xml = new XmlDocument();
                    // A null resolver stops the downloaded XML from pulling in external DTDs or
                    // entities.
                    xml.XmlResolver = null;
                    xml.Load(response.GetResponseStream());

                    // A missing node or a malformed version string throws here and is reported by
                    // the catch below.
                    var latestVersion = new Version(xml.SelectSingleNode("/versioninfo/version").InnerText);
                    var downloadUrl = xml.SelectSingleNode("/versioninfo/url").InnerText;
                    var currentVersion = Assembly.GetExecutingAssembly().GetName().Version;

                    // Versions compare component by component, so 1.2.10 is newer than 1.2.9;
                    // ToString(3) shows major.minor.build.
                    if (currentVersion.CompareTo(latestVersion) < 0)
                    {
                        string text = String.Format("You're running version {0} of Chronicle, version {1} is available for download.\n\nWould you like to go the Chronicle web site to download it?",
                                                     currentVersion.ToString(3), latestVersion.ToString(3));

                        if (MessageBoxResult.Yes == MessageBox.Show(this, text, "Chronicle", MessageBoxButton.YesNo, MessageBoxImage.Information))
                        {
                            Uri downloadUri;
                            // Only absolute http or https addresses reach Process.Start, so the
                            // shell is never asked to open any other kind of target.
                            if (Uri.TryCreate(downloadUrl, UriKind.Absolute, out downloadUri) &&
                                (downloadUri.Scheme == Uri.UriSchemeHttp || downloadUri.Scheme == Uri.UriSchemeHttps))
                            {
                                Process.Start(downloadUri.AbsoluteUri);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, String.Format("You are running Chronicle version {0} which is the latest version.", currentVersion.ToString(3)), "Chronicle", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The check for a more up to date version of Chronicle failed. A later version may be available, please try again later.\n" +
                                      "Error: " + ex.Message, "Chronicle", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        void mnuMain_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var mainMenu = sender as Menu;
            // Only a double-click on the main menu bar leaves full screen; other menus are
            // ignored.
            if (IsFullScreen && mainMenu != null && mainMenu.IsMainMenu)
            {
                // return back to window mode from full screen
                IsFullScreen = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fills the five status-bar slots with readings whose day and month match the selected
        /// date, ignoring the year, ordered by Start. For example, three matches fill the first
        /// three slots and clear the last two; matches beyond five are not shown. With no date
        /// selected, nothing matches and every slot is cleared.
        /// </summary>
        void ShowReadingsOnStatusBar()
        {
            // Does nothing before the window is initialized, so a date-change event raised during
            // InitializeComponent is ignored.
            if (!this.IsInitialized)
            {
                return;
            }

            var results = _readings.Where(r => readingDate.SelectedDate.HasValue &&
                                               r.Day == readingDate.SelectedDate.Value.Day &&
                                               r.Month == readingDate.SelectedDate.Value.Month)
                               .OrderBy(r => r.Start);

            var statusItems = new[] { readingOne, readingTwo, readingThree, readingFour, readingFive };
            for (int i = 0; i < statusItems.Count(); i++)
            {
                // Each slot holds the DailyReading itself, which reading_MouseDoubleClick reads
                // back on a double-click.
                statusItems[i].Content = i < results.Count() ? results.Skip(i).First() : null;
            }
        }

        /// <summary>
        /// Imports a CSV reading plan, then reloads the stored plan through ReadingPlan.Load so
        /// _readings matches what Load returns, and refreshes the status bar.
        /// </summary>
        void mnuImportReadingPlan_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog()
            {
                Filter = "CSV File|*.csv",
                Title = "CSV (Comma delimeted) (*.csv)"
            };

            var result = openFileDialog.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;
                ReadingPlan.Import(openFileDialog.FileName);
                _readings = ReadingPlan.Load();

                ShowReadingsOnStatusBar();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to import reading plan.\n" + ex.Message, "Chronicle", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }

        /// <summary>
        /// Jumps to the Start entry of a double-clicked status-bar reading; empty slots and
        /// readings without a Start are ignored.
        /// </summary>
        void reading_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = e.Source as StatusBarItem;
            if (item == null)
            {
                return;
            }

            var reading = item.Content as DailyReading;
            if (reading == null)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                if (reading.Start != null)
                {
                    DisplayEntry(reading.Start);
                }
            }
            finally
            {
                this.ClearValue(Window.CursorProperty);
            }
        }
    }
}
