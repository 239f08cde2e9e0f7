/*
 * Describes one line of a comma-separated reading plan: a month, a day, and a scripture reference
 * that may be a range written as start-finish. FileHelpers fills the three public fields in
 * declaration order, trimming spaces and skipping blank lines. Start parses the first part of the
 * range, Abbreviation shortens the book names through BookInfoList.FindBook, and CompareTo orders
 * readings by date and then by Start.
 */
namespace Viewer
{
   using System;
   using System.Linq;

   using FileHelpers;

   [IgnoreEmptyLines]
   [DelimitedRecord(",")]
   public class DailyReading : IComparable<DailyReading>
   {
      [FieldTrim(TrimMode.Both)]
      public int Month;

      [FieldTrim(TrimMode.Both)]
      public int Day;

      [FieldTrim(TrimMode.Both)]
      public string Reference;

      public Entry Start
      {
         get
         {
            Entry start;
            // Split always yields at least one part for a non-null Reference, so this parses the
            // text before the first '-'. It is parsed again on every access, and a failed parse
            // gives null.
            var success = Entry.TryParse(Reference.Split('-').FirstOrDefault(), false, out start);
            return success ? start : null;
         }
      }

      public string Abbreviation
      {
         get
         {
            // Only the first two parts are used, so a Reference with two dashes loses whatever
            // follows the second one.
            var split = this.Reference.Split('-');
            string startAbbreviation = null;
            if (split.Count() > 0)
               startAbbreviation = AbbreviateBookName(split[0]);

            string finishAbbreviation = null;
            if (split.Count() > 1)
               finishAbbreviation = AbbreviateBookName(split[1]);

            if (startAbbreviation == null && finishAbbreviation == null)
               return null;

            if (startAbbreviation == null)
               return finishAbbreviation;

            if (finishAbbreviation == null)
               return startAbbreviation;

            return string.Format("{0}-{1}", startAbbreviation, finishAbbreviation);
         }
      }

      private static string AbbreviateBookName(string input)
      {
         // Keeps the text up to the last letter as the book clue: "1 Samuel 3:4" gives "1 Samuel"
         // and leaves " 3:4". A part with no letters at all, such as "5:3", comes back unchanged.
         int lastLetter = input.LastIndexOfAny("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToArray());
         if (lastLetter == -1)
            return input;

         var longName = input.Substring(0, lastLetter + 1);
         var fullName = BookInfoList.FindBook(longName);
         if (fullName != null)
            return input.Replace(longName, Bible.Books[fullName].ShortName);

         return input;
      }

      public int CompareTo(DailyReading other)
      {
         if (this.Month != other.Month)
            return this.Month.CompareTo(other.Month);

         if (this.Day != other.Day)
            return this.Day.CompareTo(other.Day);

         // On the same day, readings whose Start cannot be parsed sort before readings whose Start
         // can.
         if (this.Start == null && other.Start == null)
            return 0;

         if (this.Start == null)
            return -1;

         if (other.Start == null)
            return 1;

         return this.Start.CompareTo(other.Start);
      }
   }
}
