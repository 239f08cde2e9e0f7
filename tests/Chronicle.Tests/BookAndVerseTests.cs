/*
 * Covers the chapter title shown in the tree, verse identity for Entry, and case-insensitive book
 * lookup in BookInfoList.
 */
using System;
using Viewer;
using Xunit;

namespace Chronicle.Tests
{
    public class BookAndVerseTests
    {
        [Fact]
        public void OnlyTheExactNamePsalmsGetsPsalmInTheTree()
        {
            // The match on "Psalms" is case-sensitive: "psalms" falls back to "Chapter", like any
            // other book.
            Assert.Equal("Psalm", ChapterInfo.GetTitle("Psalms"));
            Assert.Equal("Chapter", ChapterInfo.GetTitle("psalms"));
            Assert.Equal("Chapter", ChapterInfo.GetTitle("Genesis"));
        }

        [Fact]
        public void EntriesNamingTheSameVerseAreOneKeyWhateverTheText()
        {
            var verse = new Entry("John", 3, 16) { Text = "For God so loved the world" };
            var sameVerse = new Entry("John", 3, 16);

            // Equality and hash come from book, chapter and verse only, so an Entry with Text and
            // one without are the same key.
            Assert.Equal(verse, sameVerse);
            Assert.Equal(verse.GetHashCode(), sameVerse.GetHashCode());
            Assert.NotEqual(verse, new Entry("John", 3, 17));
            Assert.NotEqual(verse, new Entry("John", 4, 16));
            Assert.NotEqual(verse, new Entry("1 John", 3, 16));
        }

        [Fact]
        public void BookIndexerFindsAnyCaseAndThrowsOnAnUnknownName()
        {
            var books = new BookInfoList();

            Assert.Equal(19, books["pSALMS"].Index);
            Assert.Equal("Song", books["song of solomon"].ShortName);
            // The singular "Psalm" is only a tree title, not a book name, so the lookup throws
            // instead of returning anything.
            Assert.Throws<InvalidOperationException>(() => books["Psalm"]);
        }
    }
}
