/*
 * Holds the fixed facts about one book, set once in the constructor, and derives a chapter's verse
 * count on demand from the loaded entries.
 */
using System;
using System.Linq;

namespace Viewer
{
    public class BookInfo
    {
        public BookInfo(string longName, string shortName, int chapterCount, Testament testament, int index)
        {
            LongName = longName;
            ShortName = shortName;
            Testament = testament;
            ChapterCount = chapterCount;
            Index = index;
        }

        public string LongName { get; private set; }
        public string ShortName { get; private set; }
        public int ChapterCount { get; private set; }
        public Testament Testament { get; private set; }
        public int Index { get; private set; }

        public int GetVerseCount(int chapter)
        {
            // Scans every entry on each call, matching the book case-insensitively; a chapter with
            // no entries makes Max throw InvalidOperationException.
            return
                (from e in Bible.Instance.Entries
                 where string.Compare(e.Book, LongName, true) == 0 && e.Chapter == chapter
                 select e).Max(p => p.Verse);
        }
    }
}
