/*
 * Opens the embedded KingJames.zip resource afresh on every call and returns one entry from it:
 * Bible.xml deserialized into a Bible, or a book's .xaml file parsed into a FlowDocument. Both
 * loaders repeat the same lookup and throw ArgumentException when the resource is absent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace Viewer
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    internal static class BibleReader
    {
        static BibleReader()
        {
            // Set once, before either loader runs, so GetResourceStream resolves the relative
            // KingJames.zip URI against this assembly.
            Application.ResourceAssembly = Assembly.GetExecutingAssembly();
        }

        internal static Bible LoadBible()
        {
            var resource = Application.GetResourceStream(new Uri("KingJames.zip", UriKind.Relative));
            if (resource == null)
                throw new ArgumentException("Resource KingJames.zip not found");
            using (var bibleStream = resource.Stream)
            using (var zip = Ionic.Zip.ZipFile.Read(bibleStream))
            {
                var entry = zip["Bible.xml"];
                var serializer = new XmlSerializer(typeof(Bible));
                // Deserializing inside the usings matters: the entry reader pulls bytes from the
                // zip stream, which is only disposed after the return value is built.
                using (var stream = entry.OpenReader())
                    return (Bible) serializer.Deserialize(stream);
            }
        }

        internal static FlowDocument LoadBook(string bookName)
        {
            var resource = Application.GetResourceStream(new Uri("KingJames.zip", UriKind.Relative));
            if (resource == null)
                throw new ArgumentException("Resource KingJames.zip not found");
            using (var bibleStream = resource.Stream)
            using (var zip = Ionic.Zip.ZipFile.Read(bibleStream))
            {
                var entry = zip[bookName + ".xaml"];
                // XamlReader.Load reads the whole entry before the zip and resource streams are
                // disposed, so the returned FlowDocument does not depend on them.
                using (var stream = entry.OpenReader())
                    return (FlowDocument) XamlReader.Load(stream);
            }
        }
    }
}
