/*
 * Opens the KingJames.zip resource and deserializes Bible.xml from it. It then checks that the
 * book list matches the books found in the verse entries, and that each book has its chapters.
 * Last, it checks that each book's XAML Spans carry exactly that book's verse texts, in the same
 * order.
 */
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using System.Xml.Serialization;
using Viewer;
using Xunit;

namespace Chronicle.Tests
{
    /// <summary>
    /// KingJames.zip as BibleReader gets it from the program's WPF resources: Bible.xml for the
    /// verses and the book tree, "&lt;book&gt;.xaml" for each book, whose i-th Span is its i-th verse.
    /// </summary>
    public class BibleResourceTests
    {
        /// <summary>
        /// The Spans sit in the WPF default namespace, so a bare "Span" name would match no element
        /// and the comparison would see an empty sequence.
        /// </summary>
        static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        [Fact]
        public void EveryBookHasItsChaptersAndOneSpanPerVerseInOrder()
        {
            // WPF stores its compiled resources under the assembly's ".g" resource name with
            // lowercased keys, hence "kingjames.zip".
            var resource = new ResourceManager("Chronicle.g", typeof(Bible).Assembly).GetStream("kingjames.zip");
            Assert.NotNull(resource);
            using (var zip = Ionic.Zip.ZipFile.Read(resource))
            {
                Bible bible;
                using (var stream = zip["Bible.xml"].OpenReader())
                    bible = (Bible)new XmlSerializer(typeof(Bible)).Deserialize(stream);

                var books = new BookInfoList();
                // Distinct keeps the order of first appearance, so a book missing, extra or out of
                // order in Bible.xml fails here.
                Assert.Equal(books.Select(b => b.LongName), bible.Entries.Select(e => e.Book).Distinct());
                foreach (var book in books)
                {
                    var entries = bible.Entries.Where(e => e.Book == book.LongName).ToList();
                    // With a ChapterCount of 50, the chapters must first appear as 1, 2, ..., 50,
                    // with no gaps and none beyond the count.
                    Assert.Equal(Enumerable.Range(1, book.ChapterCount), entries.Select(e => e.Chapter).Distinct());

                    XDocument document;
                    using (var stream = zip[book.LongName + ".xaml"].OpenReader())
                        document = XDocument.Load(stream);
                    var spans = document.Descendants(Presentation + "Span").Select(span => span.Value);
                    Assert.Equal(entries.Select(e => e.Text), spans);
                }
            }
        }
    }
}
