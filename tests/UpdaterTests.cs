/*
 * Runs the EvreRia.exe updater in process against the shared server: each test publishes the
 * update state it needs, runs the updater with an installed-version argument in a fresh AppDomain,
 * and compares the message-box texts and printed lines with the expected ones. Files the updater
 * writes are checked in the work folder and in the test host's startup folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Ticker.Tests
{
    /// <summary>
    /// One StubServer is shared by this collection, and Publish replaces whatever was published
    /// before, so each test publishes its own update first.
    /// </summary>
    [Collection("stub server")]
    public class UpdaterTests : InWorkFolder
    {
        private const string UpToDate = "Your version is already up to date.";
        private const string Offer = "There is an update available.  Would you like to download it?";
        private readonly StubServer server;
        private readonly string binFolder = AppDomain.CurrentDomain.BaseDirectory;

        public UpdaterTests(StubServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Runs EvreRia.exe from this folder in an AppDomain of its own, so that each run starts afresh
        /// as `mono EvreRia.exe args` does; message boxes are answered with answer.
        /// Returns what they said and what it printed.
        /// </summary>
        private string[] RunUpdater(DialogResult answer, params string[] args)
        {
            string exe = Path.Combine(binFolder, "EvreRia.exe");
            // The updater's own .config is named so that it reads its own appSettings rather than
            // the test host's.
            AppDomain domain = AppDomain.CreateDomain("EvreRia", null, new AppDomainSetup { ApplicationBase = binFolder, ConfigurationFile = exe + ".config" });
            try
            {
                domain.SetData("answer", answer);
                // The callback runs before ExecuteAssembly so that the answering timer and the
                // console capture are in place inside the new domain before the updater shows
                // anything.
                domain.DoCallBack(MessageBoxes.AnswerInThisDomain);
                domain.ExecuteAssembly(exe, args);
                string printed = domain.GetData("console").ToString();
                // Message-box texts come first, then the printed lines with blank ones dropped.
                return ((List<string>)domain.GetData("shown")).Concat(printed.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            }
            finally
            {
                // Unloading in finally discards the domain even when the updater throws.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void NewerVersionIsDownloadedExtractedAndTheZipDeleted()
        {
            server.Publish("2.0", "news-2.0.txt");
            // The updater extracts into the folder of the program that runs it: here, the test host's.
            string extracted = Path.Combine(Application.StartupPath, "news-2.0.txt");
            try
            {
                // The argument 1.0 is older than the published 2.0, so the offer appears and Yes
                // accepts it.
                string[] result = RunUpdater(DialogResult.Yes, "1.0");

                Assert.Equal(new[] { Offer, "The update has been applied successfully." }, result.Take(2));
                Assert.Equal("2.0", File.ReadAllText(extracted));
                // This relative path is in the test's work folder, the current directory.
                Assert.False(File.Exists("Ticker.zip"));
            }
            finally
            {
                File.Delete(extracted);
            }
        }

        [Fact]
        public void BrokenUpdateIsNotReportedAsApplied()
        {
            server.Publish("2.0", "news-2.0.txt");
            // The version file still says 2.0 but the archive is unreadable, so the reported error
            // is the zip library's.
            File.WriteAllText(Path.Combine(server.Folder, "update", "Ticker.zip"), "not a zip");

            Assert.Equal(new[] { Offer, "The update could not be applied: Cannot find central directory" }, RunUpdater(DialogResult.Yes, "1.0").Take(2));
        }

        [Fact]
        public void VersionIsComparedWithTheServedOne()
        {
            server.Publish("2.0", "news-2.0.txt");
            Assert.Equal(new[] { UpToDate }, RunUpdater(DialogResult.OK, "2.0"));

            // Answering No leaves nothing downloaded or extracted.
            Assert.Equal(new[] { Offer }, RunUpdater(DialogResult.No, "1.0"));
            Assert.False(File.Exists("Ticker.zip"));
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "news-2.0.txt")));

            // With an empty update folder, the request for the version file gets a 404, and its
            // message is what the updater reports.
            server.Publish(null, null);
            Assert.Equal(new[] { "The remote server returned an error: (404) Not Found." }, RunUpdater(DialogResult.OK, "1.0"));

            // With no argument at all, the updater reports an index-out-of-range message.
            Assert.Equal(new[] { "Index was outside the bounds of the array." }, RunUpdater(DialogResult.OK));
        }
    }
}
