/*
 * Each test gets a fresh random temp folder with a Chronicle subfolder and points XDG_DATA_HOME at
 * it before Load runs. xUnit builds a new instance per test, so no plan file carries over from one
 * test to the next. Dispose removes the folder along with anything written into it.
 */
using System;
using System.IO;
using Viewer;
using Xunit;

namespace Chronicle.Tests
{
    /// <summary>
    /// The plan shown on the status bar at start, read from LocalApplicationData\Chronicle, which
    /// .NET takes from XDG_DATA_HOME on Linux.
    /// </summary>
    public class ReadingPlanTests : IDisposable
    {
        readonly string _dataHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ReadingPlanTests()
        {
            Directory.CreateDirectory(Path.Combine(_dataHome, "Chronicle"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
        }

        public void Dispose()
        {
            Directory.Delete(_dataHome, true);
        }

        [Fact]
        public void LoadTrimsFieldsSkipsBlankLinesAndDropsBadRows()
        {
            File.WriteAllLines(Path.Combine(_dataHome, "Chronicle", "Readings.csv"),
                new[] { " 1 , 2 ,  Genesis 1-3 ", "", "x,2,Exodus 1", "12,25,Luke 2" });

            var readings = ReadingPlan.Load();

            Assert.Equal(2, readings.Count);
            Assert.Equal(new[] { 1, 2 }, new[] { readings[0].Month, readings[0].Day });
            Assert.Equal("Genesis 1-3", readings[0].Reference);
            Assert.Equal("Luke 2", readings[1].Reference);
        }

        [Fact]
        public void LoadWithoutAPlanGivesNoReadings()
        {
            // The constructor creates the Chronicle folder but no Readings.csv, so this covers the
            // missing-file case.
            Assert.Empty(ReadingPlan.Load());
        }
    }
}
