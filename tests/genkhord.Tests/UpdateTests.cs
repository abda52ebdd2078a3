using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace genkhord.Tests
{
    /// <summary> The update check and install of About, against the stand-in update service </summary>
    public class UpdateTests : IDisposable
    {
        readonly string releases = Path.Combine(Path.GetTempPath(), "genkhord-tests-releases");
        readonly System.Net.HttpListener service;

        public UpdateTests()
        {
            Directory.CreateDirectory(releases);
            foreach (var f in Directory.GetFiles(releases)) File.Delete(f);
            StandInService.Program.ReleasesDir = releases;
            service = StandInService.Program.Start("http://localhost:8766/");
            Environment.SetEnvironmentVariable("GENKHORD_UPDATE_URL", "http://localhost:8766/update");
        }

        public void Dispose()
        {
            service.Close();
            Environment.SetEnvironmentVariable("GENKHORD_UPDATE_URL", null);
        }

        /// <summary>
        /// Runs the request off the test's thread and waits for it: an async test would move the
        /// later tests to another thread, away from the one whose queue Mono's WinForms posts to.
        /// </summary>
        static T run<T>(Func<Task<T>> request) => Task.Run(request).GetAwaiter().GetResult();

        [Fact]
        public void UpdateCheckComparesTheOfferedVersionAndInstallFetchesIt()
        {
            File.WriteAllText(Path.Combine(releases, "genkhord-0.9.zip"), "old");
            Assert.True(run(About.NotNeedsUpdateStatic));

            File.WriteAllText(Path.Combine(releases, "genkhord-99.1.2.zip"), "new build");
            Assert.False(run(About.NotNeedsUpdateStatic));
            string path = run(About.DownloadLatestAsync);
            Assert.Equal("genkhord-99.1.2.zip", Path.GetFileName(path));
            Assert.Equal("new build", File.ReadAllText(path));
        }

        [Fact]
        public void NoServiceMeansNoUpdateIsKnown()
        {
            Environment.SetEnvironmentVariable("GENKHORD_UPDATE_URL", "http://localhost:8767/update/");
            Assert.True(run(About.NotNeedsUpdateStatic));
            Assert.Null(run(About.GetLatestVersionAsync));
        }
    }
}
