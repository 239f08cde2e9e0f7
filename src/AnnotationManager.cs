/*
 * Moves per-book annotation XML files between the local annotation folder and a zip archive.
 * Export collects the non-empty top-level .xml files whose base name equals a book's long name.
 * Import extracts matching .xml entries back into that folder. Both methods match names against
 * Bible.Books ignoring case, and both expect the folder to exist already, because neither creates
 * it.
 */
namespace Viewer
{
   using System;
   using System.IO;
   using System.Linq;

   using Ionic.Zip;

   internal static class AnnotationManager
   {
      /// <summary>
      /// The path is rebuilt on every read as LocalApplicationData\Chronicle\Annotations; nothing
      /// is cached.
      /// </summary>
      public static string AnnotationStoreDirectory
      {
         get
         {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            appData = Path.Combine(appData, "Chronicle");
            return Path.Combine(appData, "Annotations");
         }
      }

      public static void ExportNotesAndAnnotations(string fileName)
      {
         using (var zip = new ZipFile())
         {
            var bookNames = Bible.Books.Select(book => book.LongName);
            var directory = new DirectoryInfo(AnnotationStoreDirectory);
            var files = from f in directory.GetFiles("*.xml", SearchOption.TopDirectoryOnly)
                        where f.Length > 0 && bookNames.Contains(Path.GetFileNameWithoutExtension(f.Name), StringComparer.InvariantCultureIgnoreCase)
                        select f.FullName;
            // The empty directory path puts every file at the archive root, so an export holds
            // bare names such as Genesis.xml.
            zip.AddFiles(files, String.Empty);
            zip.Save(fileName);
         }
      }

      public static void ImportNotesAndAnnotations(string fileName)
      {
         using (var zip = ZipFile.Read(fileName))
         {
            var bookNames = Bible.Books.Select(book => book.LongName);
            // Matching ignores the folder part of an entry name, so a/Genesis.xml counts as
            // Genesis; both the base name and the .xml extension must match.
            var entries = zip.Where(entry => bookNames.Contains(Path.GetFileNameWithoutExtension(entry.FileName), StringComparer.InvariantCultureIgnoreCase) && string.Compare(Path.GetExtension(entry.FileName), ".xml", StringComparison.InvariantCultureIgnoreCase) == 0);
            foreach (var entry in entries)
            {
               // Only the entry's bare name is used, so a stored folder path cannot place the file
               // outside the annotation directory or in a folder below it.
               using (var file = File.Create(Path.Combine(AnnotationStoreDirectory, Path.GetFileName(entry.FileName))))
               {
                  // The target was opened with File.Create, which truncates any existing file, so
                  // an import replaces annotations already stored for that book.
                  entry.Extract(file);
               }
            }
         }
      }
   }
}
