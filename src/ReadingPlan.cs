/*
 * Keeps the reading plan as Readings.csv under the local Chronicle folder. Import checks a chosen
 * CSV with FileHelpers and copies it in, dropping the lines it rejects. Load reads the stored copy
 * back as DailyReading records and returns an empty list when no plan has been imported. Neither
 * method creates the Chronicle folder.
 */
namespace Viewer
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using System.IO;
   using System.Linq;

   using FileHelpers;

   internal static class ReadingPlan
   {
      private static string FileName
      {
         get
         {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            appData = Path.Combine(appData, "Chronicle");
            return Path.Combine(appData, "Readings.csv");
         }
      }

      public static void Import(string importFileName)
      {
         var engine = new FileHelperEngine<DailyReading>();
         // SaveAndContinue collects every bad line instead of stopping at the first one, so the
         // dialog can list them all.
         engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;
         engine.ReadFile(importFileName);
         if (engine.ErrorManager.ErrorCount > 0)
         {
            var errorsWindow = new ReadingImportErrors
            {
               lstErrors = { ItemsSource = engine.ErrorManager.Errors }
            };
            // ShowDialog blocks until the user closes the window, so the filtered file is written
            // only afterwards.
            errorsWindow.ShowDialog();

            // Write all good records to the file.
            var importLines = File.ReadAllLines(importFileName);
            var badRecords = engine.ErrorManager.Errors.Select(error => error.RecordString);
            // Except compares whole lines and returns distinct results, so repeated good lines,
            // blank ones included, are kept only once each.
            var goodRecords = importLines.Except(badRecords);
            File.WriteAllLines(FileName, goodRecords.ToArray());
         }
         else
         {
            File.Copy(importFileName, FileName, true);
         }
      }

      public static List<DailyReading> Load()
      {
         if (!File.Exists(FileName))
         {
            return new List<DailyReading>();
         }

         Debug.Assert(File.Exists(FileName), String.Format("{0} does not exist.", FileName));
         var engine = new FileHelperEngine<DailyReading>();
         // Lines that fail to parse are skipped here without any report.
         engine.ErrorManager.ErrorMode = ErrorMode.IgnoreAndContinue;
         var readings = engine.ReadFile(FileName);
         return readings.ToList();
      }
   }
}
