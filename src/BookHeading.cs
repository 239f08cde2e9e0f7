/*
 * Builds the centered, bold title paragraph shown for a book, chosen by exact, case-sensitive
 * match on the book's name. Most branches add the same three inlines: a small lead-in string, a
 * LineBreak, and the name uppercased in a Run at LargeFontSize. For numbered books the digit and
 * space are dropped from the large line, since the lead-in already carries the ordinal. Acts and
 * Revelation reverse the order, putting the large line first, and any unmatched name falls back to
 * "The Book of".
 */
using System.Windows;
using System.Windows.Documents;

namespace Viewer
{
    internal static class BookHeading
    {
        internal static Paragraph Select(string bookName)
        {
            // KeepTogether stops the two lines splitting across a page or column, and KeepWithNext
            // keeps the heading with the block that follows it in the FlowDocument.
            var para = new Paragraph
            {
                TextAlignment = TextAlignment.Center,
                FontWeight = FontWeights.Bold,
                KeepTogether = true,
                KeepWithNext = true,
            };
            // Plain string equality, so "genesis" or a name with extra spaces skips every branch
            // and lands in the fallback.
            if (bookName == "Genesis")
            {
                // Adding a string to Inlines wraps it in a Run at the paragraph's own size, so
                // only the name gets the larger font.
                para.Inlines.Add("The First Book of Moses Called");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Exodus")
            {
                para.Inlines.Add("The Second Book of Moses Called");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Leviticus")
            {
                para.Inlines.Add("The Third Book of Moses Called");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Numbers")
            {
                para.Inlines.Add("The Fourth Book of Moses Called");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Deuteronomy")
            {
                para.Inlines.Add("The Fifth Book of Moses Called");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "1 Samuel")
            {
                para.Inlines.Add("The First Book of");
                para.Inlines.Add(new LineBreak());
                // Substring(2) removes the digit and the space: "1 Samuel" becomes "SAMUEL" under
                // "The First Book of". It relies on a one-digit prefix followed by one space.
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "2 Samuel")
            {
                para.Inlines.Add("The Second Book of");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "1 Kings" || bookName == "1 Chronicles")
            {
                // Kings and Chronicles share a branch because both take "the" before the name: "1
                // Kings" gives "The First Book of the" over "KINGS".
                para.Inlines.Add("The First Book of the");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "2 Kings" || bookName == "2 Chronicles")
            {
                para.Inlines.Add("The Second Book of the");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Song of Solomon")
            {
                // Song of Solomon keeps its full name, giving "The" over "SONG OF SOLOMON".
                para.Inlines.Add("The");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Matthew" || bookName == "Mark" || bookName == "Luke" || bookName == "John")
            {
                para.Inlines.Add("The Gospel According to");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Acts")
            {
                // The large line comes first here: "Acts" gives "THE ACTS" in the big font, then
                // "of the Apostles" at normal size.
                para.Inlines.Add(new Run(("The " + bookName).ToUpper()) { FontSize = LargeFontSize });
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add("of the Apostles");
            }
            else if (bookName == "Hebrews")
            {
                para.Inlines.Add("The Epistle to the");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Romans" || bookName == "Galatians" || bookName == "Ephesians"
                || bookName == "Philippians" || bookName == "Colossians")

            {
                // Five letters share this lead-in; they have no number, so the name is uppercased
                // whole.
                para.Inlines.Add("The Epistle of Paul the Apostle to the");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "1 Corinthians" || bookName == "1 Thessalonians")
            {
                // "1 Corinthians" gives "The First Epistle of Paul the Apostle to the" over
                // "CORINTHIANS".
                para.Inlines.Add("The First Epistle of Paul the Apostle to the");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "2 Corinthians" || bookName == "2 Thessalonians")
            {
                para.Inlines.Add("The Second Epistle of Paul the Apostle to the");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "1 Timothy")
            {
                // Unlike the Corinthians and Thessalonians branches, the Timothy lead-ins end in
                // "to" without "the".
                para.Inlines.Add("The First Epistle of Paul the Apostle to");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "2 Timothy")
            {
                para.Inlines.Add("The Second Epistle of Paul the Apostle to");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Titus" || bookName == "Philemon")
            {
                // Titus and Philemon also use "to" without "the" and carry no number to strip.
                para.Inlines.Add("The Epistle of Paul the Apostle to");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "James" || bookName == "Jude")
            {
                para.Inlines.Add("The Epistle of");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "1 Peter" || bookName == "1 John")
            {
                para.Inlines.Add("The First Epistle of");
                para.Inlines.Add(new LineBreak());
                // "1 John" is stripped to "JOHN" here; it is tested after the plain "John" gospel
                // branch, and the exact match keeps the two apart.
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "2 Peter" || bookName == "2 John")
            {
                para.Inlines.Add("The Second Epistle of");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "3 John")
            {
                para.Inlines.Add("The Third Epistle of");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.Substring(2).ToUpper()) { FontSize = LargeFontSize });
            }
            else if (bookName == "Revelation")
            {
                // Mirrors Acts: "THE REVELATION" large, then "of Jesus Christ" below.
                para.Inlines.Add(new Run(("The " + bookName).ToUpper()) { FontSize = LargeFontSize });
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add("of Jesus Christ");
            }
            else
            {
                // Every other name, such as "Psalms", gives "The Book of" over "PSALMS"; nothing
                // is stripped, so an unlisted numbered name keeps its digit.
                para.Inlines.Add("The Book of");
                para.Inlines.Add(new LineBreak());
                para.Inlines.Add(new Run(bookName.ToUpper()) { FontSize = LargeFontSize });
            }
            return para;
        }

        /// <summary>
        /// Size in WPF device-independent units (1/96 inch) for every uppercased name line; the
        /// lead-in text keeps the inherited size.
        /// </summary>
        private static int LargeFontSize
        {
            get { return 25; }
        }
    }
}
