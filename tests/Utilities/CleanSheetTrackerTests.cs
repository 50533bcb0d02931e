/*
 * Checks that values gathered by CleanSheetTracker end up as exactly one line in the CLSEvents.log
 * file under the application's Config folder, once QBFDTracker has been initialized with a
 * CloudLoggerFacade.
 */
using System;
using System.IO;
using Utilities;
using Xunit;

namespace Tests.Utilities
{
    public class CleanSheetTrackerTests
    {
        [Fact]
        public void TrackedDataReachesTheCloudLog()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "CLSEvents.log");
            // Deleting the log first makes the single-line assertion count only this test's
            // writes.
            File.Delete(log);
            QBFDTracker.Initialize(new CloudLoggerFacade());
            CleanSheetTracker tracker = new CleanSheetTracker();
            tracker.AddToSplunkDictionary("Login", "Sucess");
            tracker.FileName = "/data/Co.qbw";
            tracker.Result = "Repaired";

            tracker.UpdateTrackingData();
            // The second call must add no line, since the log is expected to hold just one.
            tracker.UpdateTrackingData();

            string[] lines = File.ReadAllLines(log);
            Assert.Single(lines);
            Assert.Contains("Login=Sucess", lines[0]);
            Assert.Contains("FileName=/data/Co.qbw", lines[0]);
            Assert.Contains("Result=Repaired", lines[0]);
        }
    }
}
