/*
 * Represents one verse reference, optionally with its text, mapped to XML attributes and text for
 * serialization. Ordering follows the book's Index in Bible.Books, then chapter, then verse, while
 * equality and hashing use the book name string and the two numbers. TryParse turns free-form
 * input into a reference.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Viewer
{
    public class Entry : IComparable<Entry>
    {
        public Entry()
        {
        }

        public Entry(string book, int chapter, int verse)
        {
            Book = book;
            Chapter = chapter;
            Verse = verse;
        }

        [XmlAttribute]
        public string Book { get; set; }

        [XmlAttribute]
        public int Chapter { get; set; }
        
        [XmlAttribute]
        public int Verse { get; set; }

        [XmlText]
        public string Text { get; set; }

        [XmlIgnore]
        public string Reference
        {
            get
            {
                // Uses the book's ShortName rather than Book, so the label depends on the
                // Bible.Books lookup succeeding for this name.
                return string.Format("{0} {1}:{2}", Bible.Books[Book].ShortName, Chapter, Verse);
            }
        }

        public int CompareTo(Entry other)
        {
            if (Book != other.Book)
            {
                // Books are ranked by their Index, not alphabetically, so a later book sorts after
                // an earlier one whatever their names.
                return Bible.Books[Book].Index.CompareTo(Bible.Books[other.Book].Index);
            }
            if (Chapter != other.Chapter)
            {
                return Chapter.CompareTo(other.Chapter);
            }
            if (Verse != other.Verse)
            {
                return Verse.CompareTo(other.Verse);
            }
            return 0;
        }

        public bool Equals(Entry other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other.Book, Book) && other.Chapter == Chapter && other.Verse == Verse;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(Entry))
            {
                return false;
            }
            return Equals((Entry)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var result = Book.GetHashCode();
                result = (result * 397) ^ Chapter;
                result = (result * 397) ^ Verse;
                return result;
            }
        }

        public static bool TryParse(string s, bool roundToEnd, out Entry result)
        {
            result = new Entry();
            if (string.IsNullOrEmpty(s))
                return false;
            // Strips verse markers: "verse" after a digit or space, any "vs", and "v" before a
            // digit or space become spaces, so "John 3 v 16" reads as "John 3   16".
            s = Regex.Replace(s, @"(?<=[\d\s])verse|vs|v(?=[\d\s])", " ", RegexOptions.IgnoreCase);
            // Punctuation becomes spaces too: "John 3:16" becomes "John 3 16".
            s = Regex.Replace(s, @"\W", " ");
            // The book clue ends at the last letter, so a leading number stays with it: in "1 John
            // 3 16" the clue is "1 John" and "3 16" remains.
            int lastLetter = s.LastIndexOfAny("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToArray());
            if (lastLetter == -1)
                return false;
            var bookClue = s.Substring(0, lastLetter + 1);
            var book = BookInfoList.FindBook(bookClue);
            if (book == null)
                return false;
            result.Book = book;
            var numbers = s.Substring(lastLetter + 1).Trim();
            // Repeated spaces leave empty tokens, which int.TryParse rejects and the loop skips.
            // The first number is the chapter, the second the verse, and a third fails the parse;
            // zero or negative values are raised to 1.
            var tokens = numbers.Split(' ');
            foreach (var token in tokens) {
                int val;
                if (int.TryParse(token, out val)) {
                    if (result.Chapter == 0) {
                        result.Chapter = Math.Max(1, val);
                    } else if (result.Verse == 0) {
                        result.Verse = Math.Max(1, val);
                    } else {
                        return false;
                    }
                }
            }
            // Missing parts default to 1, or with roundToEnd to the book's last chapter and that
            // chapter's last verse.
            if (result.Chapter == 0) {
                result.Chapter = roundToEnd ? Bible.Books[book].ChapterCount : 1;
            }
            if (result.Verse == 0) {
                result.Verse = roundToEnd ? Bible.Books[book].GetVerseCount(result.Chapter) : 1;
            }
            return true;
        }
    }


}
