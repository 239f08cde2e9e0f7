/*
 * Orders Entry values by book position, then chapter, then verse, placing null before any entry.
 */
namespace Viewer
{
   using System.Collections.Generic;
   using System.Linq;

   public class EntryComparer : IComparer<Entry>
   {
      public int Compare(Entry x, Entry y)
      {
         if (x == null && y == null)
            return 0;

         if (x == null)
            return -1;

         if (y == null)
            return 1;

         // Book position is the Index of the Bible.Books item whose LongName equals the entry's
         // book exactly, including case; a missing or duplicated name makes Single throw.
         var xBookIndex = Bible.Books.Single(b => b.LongName == x.Book).Index;
         var yBookIndex = Bible.Books.Single(b => b.LongName == y.Book).Index;
         var result = xBookIndex.CompareTo(yBookIndex);
         if (result != 0)
            return result;

         result = x.Chapter.CompareTo(y.Chapter);
         if (result != 0)
            return result;

         return x.Verse.CompareTo(y.Verse);
      }
   }
}
