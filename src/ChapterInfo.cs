/*
 * Pairs a book name with a chapter number and supplies the heading word used for a book's
 * chapters.
 */
namespace Viewer
{
   internal class ChapterInfo
   {
      public ChapterInfo(string bookName, int chapter)
      {
         this.BookName = bookName;
         this.Chapter = chapter;
      }

      public string BookName { get; private set; }

      public int Chapter { get; private set; }

      public static string GetTitle(string bookName)
      {
         // The match is exact and case-sensitive, so only "Psalms" gets "Psalm".
         if (bookName == "Psalms")
            return "Psalm";

         return "Chapter";
      }
   }
}
