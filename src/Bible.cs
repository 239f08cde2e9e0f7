/*
 * Holds per-instance entries and a shared book list, exposing one static instance loaded by
 * BibleReader.LoadBible.
 */
using System.Collections.Generic;

namespace Viewer
{
    public class Bible
    {
        public List<Entry> Entries
        {
            get { return _entries; }
        }

        public static BookInfoList Books
        {
            get { return s_bookInfos; }
        }

        private static readonly BookInfoList s_bookInfos = new BookInfoList();
        private readonly List<Entry> _entries = new List<Entry>();
        /// <summary>
        /// Declared after s_bookInfos, so Books is already set while LoadBible runs.
        /// </summary>
        public static readonly Bible Instance = BibleReader.LoadBible();
    }
}
