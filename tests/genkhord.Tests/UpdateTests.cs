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

        [Fact]
        public async Task UpdateCheckComparesTheOfferedVersionAndInstallFetchesIt()
        {
            File.WriteAllText(Path.Combine(releases, "genkhord-0.9.zip"), "old");
            Assert.True(await About.NotNeedsUpdateStatic());

            File.WriteAllText(Path.Combine(releases, "genkhord-99.1.2.zip"), "new build");
            Assert.False(await About.NotNeedsUpdateStatic());
            string path = await About.DownloadLatestAsync();
            Assert.Equal("genkhord-99.1.2.zip", Path.GetFileName(path));
            Assert.Equal("new build", File.ReadAllText(path));
        }

        [Fact]
        public async Task NoServiceMeansNoUpdateIsKnown()
        {
            Environment.SetEnvironmentVariable("GENKHORD_UPDATE_URL", "http://localhost:8767/update/");
            Assert.True(await About.NotNeedsUpdateStatic());
            Assert.Null(await About.GetLatestVersionAsync());
        }
    }
}
