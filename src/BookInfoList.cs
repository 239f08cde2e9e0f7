/*
 * Holds the fixed table of 66 books in canonical order and resolves free-text book names to a long
 * name. The constructor fills the list, and the string indexer looks a book up by its exact long
 * name. FindBook turns a clue into a long name, first by prefix against Bible.Books and then
 * through a fixed alias list checked by IsOneOf. FindBook returns null when nothing matches, while
 * the indexer throws, so callers such as DailyReading resolve with FindBook before indexing.
 */
namespace Viewer
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   /// <summary>
   /// Because it derives from List&lt;BookInfo&gt;, callers can still add, remove or reorder
   /// entries after construction; the lookups below need long names to stay unique.
   /// </summary>
   public class BookInfoList : List<BookInfo>
   {
      /// <summary>
      /// Adds Genesis through Malachi, then Matthew through Revelation; the last constructor
      /// argument counts up from 1 and is always one more than the entry's zero-based position in
      /// the list.
      /// </summary>
      public BookInfoList()
      {
         // Old Testament.
         this.Add(new BookInfo("Genesis", "Gen.", 50, Testament.Old, 1));
         this.Add(new BookInfo("Exodus", "Exod.", 40, Testament.Old, 2));
         this.Add(new BookInfo("Leviticus", "Lev.", 27, Testament.Old, 3));
         this.Add(new BookInfo("Numbers", "Num.", 36, Testament.Old, 4));
         this.Add(new BookInfo("Deuteronomy", "Deut.", 34, Testament.Old, 5));
         this.Add(new BookInfo("Joshua", "Josh.", 24, Testament.Old, 6));
         this.Add(new BookInfo("Judges", "Judg.", 21, Testament.Old, 7));
         this.Add(new BookInfo("Ruth", "Ruth", 4, Testament.Old, 8));
         this.Add(new BookInfo("1 Samuel", "1 Sa.", 31, Testament.Old, 9));
         this.Add(new BookInfo("2 Samuel", "2 Sa.", 24, Testament.Old, 10));
         this.Add(new BookInfo("1 Kings", "1 Ki.", 22, Testament.Old, 11));
         this.Add(new BookInfo("2 Kings", "2 Ki.", 25, Testament.Old, 12));
         this.Add(new BookInfo("1 Chronicles", "1 Ch.", 29, Testament.Old, 13));
         this.Add(new BookInfo("2 Chronicles", "2 Ch.", 36, Testament.Old, 14));
         this.Add(new BookInfo("Ezra", "Ezra", 10, Testament.Old, 15));
         this.Add(new BookInfo("Nehemiah", "Neh.", 13, Testament.Old, 16));
         this.Add(new BookInfo("Esther", "Esth.", 10, Testament.Old, 17));
         this.Add(new BookInfo("Job", "Job", 42, Testament.Old, 18));
         this.Add(new BookInfo("Psalms", "Psa.", 150, Testament.Old, 19));
         this.Add(new BookInfo("Proverbs", "Prov.", 31, Testament.Old, 20));
         this.Add(new BookInfo("Ecclesiastes", "Eccl.", 12, Testament.Old, 21));
         this.Add(new BookInfo("Song of Solomon", "Song", 8, Testament.Old, 22));
         this.Add(new BookInfo("Isaiah", "Isa.", 66, Testament.Old, 23));
         this.Add(new BookInfo("Jeremiah", "Jer.", 52, Testament.Old, 24));
         this.Add(new BookInfo("Lamentations", "Lam.", 5, Testament.Old, 25));
         this.Add(new BookInfo("Ezekiel", "Eze.", 48, Testament.Old, 26));
         this.Add(new BookInfo("Daniel", "Dan.", 12, Testament.Old, 27));
         this.Add(new BookInfo("Hosea", "Hos.", 14, Testament.Old, 28));
         this.Add(new BookInfo("Joel", "Joel", 3, Testament.Old, 29));
         this.Add(new BookInfo("Amos", "Amos", 9, Testament.Old, 30));
         this.Add(new BookInfo("Obadiah", "Obad.", 1, Testament.Old, 31));
         this.Add(new BookInfo("Jonah", "Jon", 4, Testament.Old, 32));
         this.Add(new BookInfo("Micah", "Mic", 7, Testament.Old, 33));
         this.Add(new BookInfo("Nahum", "Nah.", 3, Testament.Old, 34));
         this.Add(new BookInfo("Habakkuk", "Hab.", 3, Testament.Old, 35));
         this.Add(new BookInfo("Zephaniah", "Zeph.", 3, Testament.Old, 36));
         this.Add(new BookInfo("Haggai", "Hag.", 2, Testament.Old, 37));
         this.Add(new BookInfo("Zechariah", "Zech.", 14, Testament.Old, 38));
         // Malachi closes the Old Testament group at 39, and the New Testament numbering carries
         // on from 40 without restarting.
         this.Add(new BookInfo("Malachi", "Mal.", 4, Testament.Old, 39));

         // New Testament.
         this.Add(new BookInfo("Matthew", "Matt.", 28, Testament.New, 40));
         this.Add(new BookInfo("Mark", "Mark", 16, Testament.New, 41));
         this.Add(new BookInfo("Luke", "Luke", 24, Testament.New, 42));
         this.Add(new BookInfo("John", "John", 21, Testament.New, 43));
         this.Add(new BookInfo("Acts", "Acts", 28, Testament.New, 44));
         this.Add(new BookInfo("Romans", "Rom.", 16, Testament.New, 45));
         this.Add(new BookInfo("1 Corinthians", "1 Co.", 16, Testament.New, 46));
         this.Add(new BookInfo("2 Corinthians", "2 Co.", 13, Testament.New, 47));
         this.Add(new BookInfo("Galatians", "Gal.", 6, Testament.New, 48));
         this.Add(new BookInfo("Ephesians", "Eph.", 6, Testament.New, 49));
         this.Add(new BookInfo("Philippians", "Phil.", 4, Testament.New, 50));
         this.Add(new BookInfo("Colossians", "Col.", 4, Testament.New, 51));
         this.Add(new BookInfo("1 Thessalonians", "1 Th.", 5, Testament.New, 52));
         this.Add(new BookInfo("2 Thessalonians", "2 Th.", 3, Testament.New, 53));
         this.Add(new BookInfo("1 Timothy", "1 Ti.", 6, Testament.New, 54));
         this.Add(new BookInfo("2 Timothy", "2 Ti.", 4, Testament.New, 55));
         this.Add(new BookInfo("Titus", "Titus", 3, Testament.New, 56));
         this.Add(new BookInfo("Philemon", "Phm.", 1, Testament.New, 57));
         this.Add(new BookInfo("Hebrews", "Heb.", 13, Testament.New, 58));
         this.Add(new BookInfo("James", "Jas.", 5, Testament.New, 59));
         this.Add(new BookInfo("1 Peter", "1 Pe.", 5, Testament.New, 60));
         this.Add(new BookInfo("2 Peter", "2 Pe.", 3, Testament.New, 61));
         this.Add(new BookInfo("1 John", "1 Jo.", 5, Testament.New, 62));
         this.Add(new BookInfo("2 John", "2 Jo.", 1, Testament.New, 63));
         this.Add(new BookInfo("3 John", "3 Jo.", 1, Testament.New, 64));
         this.Add(new BookInfo("Jude", "Jude", 1, Testament.New, 65));
         // Revelation is the 66th entry and carries the last number of the run, which has no gaps
         // or repeats.
         this.Add(new BookInfo("Revelation", "Rev.", 22, Testament.New, 66));
      }

      /// <summary>
      /// Accepts only a full long name; abbreviations and prefixes are not handled here, so resolve
      /// them with FindBook first.
      /// </summary>
      public BookInfo this[string book]
      {
         get
         {
            // The comparison ignores case under the current culture, so "genesis" finds Genesis.
            // Single throws InvalidOperationException when no name matches, for example for a null
            // or abbreviated argument such as "Gen.", and it would also throw if two entries
            // shared a long name.
            return this.Single(b => string.Compare(b.LongName, book, true) == 0);
         }
      }

      /// <summary>
      /// Resolves a clue in two stages and returns the long name, or null when neither stage
      /// matches. Stage one accepts any prefix of a long name. Stage two, the if-chain, accepts
      /// only whole-string aliases, checked top to bottom with the first hit winning. For example,
      /// "1Sam" is not a prefix of "1 Samuel" because it lacks the space, so it falls through to
      /// the alias list and returns "1 Samuel".
      /// </summary>
      public static string FindBook(string bookClue)
      {
         // Searches Bible.Books rather than this instance, using StartsWith with invariant culture
         // and ignoring case. An empty clue is a prefix of every name and so resolves to the first
         // book there, while a null clue makes StartsWith throw ArgumentNullException.
         var candidates = Bible.Books.Where(b => b.LongName.StartsWith(bookClue, StringComparison.InvariantCultureIgnoreCase));
         // A short clue can match several books; "Ph", for example, matches both Philippians and
         // Philemon. The query is lazy, so First below evaluates it again.
         if (candidates.Count() > 0)
         {
            // The first candidate in Bible.Books order wins, so an ambiguous prefix resolves to
            // the earliest matching book there; reaching the other one needs a longer clue such as
            // "Phile".
            return candidates.First().LongName;
         }

         #region Old Testament matching.

         // ReSharper disable CommentTypo

         if (IsOneOf(bookClue, "Gn"))
            return "Genesis";
         else if (IsOneOf(bookClue, "Lv"))
            return "Leviticus";
         else if (IsOneOf(bookClue, "Nb", "Nm"))
            return "Numbers";
         else if (IsOneOf(bookClue, "Dt"))
            return "Deuteronomy";
         else if (IsOneOf(bookClue, "Jsh"))
            return "Joshua";
         else if (IsOneOf(bookClue, "Jdg", "Jg", "Jdgs"))
            return "Judges";
         else if (IsOneOf(bookClue, "Rth"))
            return "Ruth";
         else if (IsOneOf(bookClue, "1Samuel", "1 Sm", "1Sa", "I Sam", "1Sam", "I Samuel", "1st Samuel", "First Samuel"))
            return "1 Samuel";
         else if (IsOneOf(bookClue, "2S", "II Sa", "2 Sm", "2Sa", "II Sam", "II Samuel", "2Samuel", "2nd Samuel", "Second Samuel"))
            return "2 Samuel";
         else if (IsOneOf(bookClue, "1 Kgs", "1K", "I Kgs", "1Kgs", "I Ki", "1Ki", "1Kings", "1st Kgs", "1st Kings", "First Kings", "First Kgs", "1Kin"))
            return "1 Kings";
         else if (IsOneOf(bookClue, "2 Kgs", "2K", "II Kgs", "2Kgs", "II Ki", "2Ki", "2Kings", "2nd Kgs", "2nd Kings", "Second Kings", "Second Kgs", "2Kin"))
            return "2 Kings";
         else if (IsOneOf(bookClue, "I Ch", "1Ch", "I Chr", "1Chr", "I Chron", "1Chron", "I Chronicles", "1Chronicles", "1st Chronicles", "First Chronicles"))
            return "1 Chronicles";
         else if (IsOneOf(bookClue, "II Ch", "2Ch", "II Chr", "2Chr", "II Chron", "2Chron", "II Chronicles", "2Chronicles", "2nd Chronicles", "Second Chronicles"))
            return "2 Chronicles";
         else if (IsOneOf(bookClue, "Jb"))
            return "Job";
         else if (IsOneOf(bookClue, new[] {"Pslm", "Psm", "Pss"}))
            return "Psalms";
         else if (IsOneOf(bookClue, "Prv"))
            return "Proverbs";
         else if (IsOneOf(bookClue, "Kohelet", "Qoheleth", "Koheles", "Koheleth", "Coheleth"))
            return "Ecclesiastes";
         else if (IsOneOf(bookClue, "Canticles", "Song of Songs", "SOS"))
            return "Song of Solomon";
         else if (IsOneOf(bookClue, "Jr"))
            return "Jeremiah";
         else if (IsOneOf(bookClue, new[] {"Ezk"}))
            return "Ezekiel";
         else if (IsOneOf(bookClue, "Dn"))
            return "Daniel";
         else if (IsOneOf(bookClue, "Jl"))
            return "Joel";
         else if (IsOneOf(bookClue, "Jnh"))
            return "Jonah";
         else if (IsOneOf(bookClue, "Zp"))
            return "Zephaniah";
         else if (IsOneOf(bookClue, "Hg"))
            return "Haggai";
         else if (IsOneOf(bookClue, "Zc"))
            return "Zechariah";
         else if (IsOneOf(bookClue, "Ml"))
            return "Malachi";

         #endregion

         #region New Testament matching

         else if (IsOneOf(bookClue, "Mt"))
            return "Matthew";
         else if (IsOneOf(bookClue, "Mrk", "Mk", "Mr"))
            return "Mark";
         else if (IsOneOf(bookClue, "Lk"))
            return "Luke";
         else if (IsOneOf(bookClue, "Jn", "Jhn"))
            return "John";
         else if (IsOneOf(bookClue, "I Co", "1Co", "I Cor", "1Cor", "I Corinthians", "1Corinthians", "1st Corinthians", "First Corinthians"))
            return "1 Corinthians";
         else if (IsOneOf(bookClue, "II Co", "2Co", "II Cor", "2Cor", "II Corinthians", "2Corinthians", "2nd Corinthians", "Second Corinthians"))
            return "2 Corinthians";
         else if (IsOneOf(bookClue, "Php"))
            return "Philippians";
         else if (IsOneOf(bookClue, "I Th", "1Th", "I Thes", "1Thes", "I Thess", "1Thess", "I Thessalonians", "1Thessalonians", "1st Thessalonians", "First Thessalonians"))
            return "1 Thessalonians";
         else if (IsOneOf(bookClue, "II Th", "2Th", "II Thes", "2Thes", "II Thess", "2Thess", "II Thessalonians", "2Thessalonians", "2nd Thessalonians", "Second Thessalonians"))
            return "2 Thessalonians";
         else if (IsOneOf(bookClue, "I Ti", "1Ti", "I Tim", "1Tim", "I Timothy", "1Timothy", "1st Timothy", "First Timothy"))
            return "1 Timothy";
         else if (IsOneOf(bookClue, "II Ti", "2Ti", "II Tim", "2Tim", "II Timothy", "2Timothy", "2nd Timothy", "Second Timothy"))
            return "2 Timothy";
         else if (IsOneOf(bookClue, "Phm"))
            return "Philemon";
         else if (IsOneOf(bookClue, "Jas", "Jm"))
            return "James";
         else if (IsOneOf(bookClue, "I Pe", "1Pe", "I Pet", "1Pet", "I Pt", "1 Pt", "1Pt", "I Peter", "1Peter", "1st Peter", "First Peter"))
            return "1 Peter";
         else if (IsOneOf(bookClue, "II Pe", "2Pe", "II Pet", "2Pet", "II Pt", "2 Pt", "2Pt", "II Peter", "2Peter", "2nd Peter", "Second Peter"))
            return "2 Peter";
         else if (IsOneOf(bookClue, "1 Jn", "I Jn", "1Jn", "I Jo", "1Jo", "I Joh", "1Joh", "I Jhn", "1 Jhn", "1Jhn", "I John", "1John", "1st John", "First John"))
            return "1 John";
         else if (IsOneOf(bookClue, "2 Jn", "II Jn", "2Jn", "II Jo", "2Jo", "II Joh", "2Joh", "II Jhn", "2 Jhn", "2Jhn", "II John", "2John", "2nd John", "Second John"))
            return "2 John";
         else if (IsOneOf(bookClue, "3 Jn", "III Jn", "3Jn", "III Jo", "3Jo", "III Joh", "3Joh", "III Jhn", "3 Jhn", "3Jhn", "III John", "3John", "3rd John", "Third John"))
            return "3 John";
         else if (IsOneOf(bookClue, "The Revelation"))
            return "Revelation";
         #endregion

         //ReSharper restore CommentTypo

         return null;
      }

      /// <summary>
      /// Returns true when the clue equals any listed alias as a whole string, ignoring case under
      /// the current culture rather than the invariant culture used by the prefix stage; an empty
      /// alias list returns false. Because of params, callers can pass aliases one by one or as an
      /// explicit array, as the Psalms and Ezekiel checks do, with the same result.
      /// </summary>
      private static bool IsOneOf(string bookClue, params string[] abbreviations)
      {
         foreach (var match in abbreviations)
         {
            // This is whole-string equality, not a prefix test: "1Sam" matches, but "1Sam 3" does
            // not, and spacing must match the alias exactly.
            if (string.Compare(bookClue, match, true) == 0)
               return true;
         }

         // No alias matched, so FindBook moves on to the next book in its chain.
         return false;
      }
   }
}
