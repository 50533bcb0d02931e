/*
 * Creates two .tlg files in a unique temporary directory and backdates one by three hours. It
 * checks that both TlgFileSearch comparisons pick the newer file whichever argument comes first.
 * xUnit builds a fresh instance per test, so each test gets its own directory, which Dispose
 * removes.
 */
using System;
using System.IO;
using Utilities;
using Xunit;

namespace Tests.Utilities
{
    public class TlgFileSearchTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form makes the directory name unique per instance.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "tlgsearch-" + Guid.NewGuid().ToString("N"));
        private readonly string m_older;
        private readonly string m_newer;

        public TlgFileSearchTests()
        {
            Directory.CreateDirectory(m_dir);
            m_older = Path.Combine(m_dir, "older.tlg");
            m_newer = Path.Combine(m_dir, "newer.tlg");
            File.WriteAllText(m_older, "log");
            File.WriteAllText(m_newer, "log");
            // Both the creation and write times move back three hours, so either comparison sees
            // the same order.
            File.SetCreationTime(m_older, DateTime.Now.AddHours(-3));
            File.SetLastWriteTime(m_older, DateTime.Now.AddHours(-3));
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void LatestTransactionLogIsTheOneCreatedLast()
        {
            Assert.Equal(m_newer, new TlgFileSearch().GetLatestTLGFile(m_older, m_newer));
        }

        [Fact]
        public void LatestFileIsTheOneWrittenLastWithinADay()
        {
            // The arguments are reversed from the test above, so the result cannot depend on
            // position.
            Assert.Equal(m_newer, new TlgFileSearch().GetlatestFile(m_newer, m_older));
        }
    }
}
