using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// The About window: the installed version, the version that the update service offers and
    /// the automatic update check. The service's address is a setting, the environment variable
    /// GENKHORD_UPDATE_URL (e.g. http://localhost:8765/update/); without it nothing is asked.
    /// </summary>
    public partial class About : Form
    {
        static readonly HttpClient http = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

        public static string UpdateServiceUrl => Environment.GetEnvironmentVariable("GENKHORD_UPDATE_URL");

        public static Version InstalledVersion => typeof(About).Assembly.GetName().Version;

        public bool CheckForUpdatesAutomatically
        {
            get => autoCheckBox.Checked;
            set => autoCheckBox.Checked = value;
        }

        public About()
        {
            InitializeComponent();
            Localizer.Conv(this, Localizer.Dict_aw);
            Text = Localizer.T("About " + Program.Whoami, Program.Whoami + "について");
            installedVersionLabel.Text = InstalledVersion.ToString();
            checkNow();
        }

        /// <summary> The address of one of the update service's resources, or null without a setting </summary>
        static Uri serviceUri(string name)
        {
            string url = UpdateServiceUrl;
            if (string.IsNullOrEmpty(url)) return null;
            return new Uri(new Uri(url.EndsWith("/") ? url : url + "/"), name);
        }

        /// <summary> The version that the update service offers, or null when it can't be asked </summary>
        public static async Task<Version> GetLatestVersionAsync()
        {
            Uri uri = serviceUri("version");
            if (uri == null) return null;
            try
            {
                string text = await http.GetStringAsync(uri);
                return Version.TryParse(text.Trim(), out Version v) ? v : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True when the installed version is not older than the one the service offers; also
        /// true when no service answers, as no newer version is known then.
        /// </summary>
        public static async Task<bool> NotNeedsUpdateStatic()
        {
            Version latest = await GetLatestVersionAsync();
            return latest == null || latest <= InstalledVersion;
        }

        /// <summary>
        /// Fetches the file that the update service offers into the temp folder under the name the
        /// service gives, and returns its path; null when the service has nothing to offer.
        /// </summary>
        public static async Task<string> DownloadLatestAsync()
        {
            Uri uri = serviceUri("latest");
            if (uri == null) return null;
            using (HttpResponseMessage res = await http.GetAsync(uri))
            {
                if (!res.IsSuccessStatusCode) return null;
                string name = res.Content.Headers.ContentDisposition?.FileName?.Trim('"');
                string path = Path.Combine(Path.GetTempPath(), Path.GetFileName(string.IsNullOrEmpty(name) ? "update" : name));
                File.WriteAllBytes(path, await res.Content.ReadAsByteArrayAsync());
                return path;
            }
        }

        private async void checkNow()
        {
            checkNowButton.Enabled = false;
            statusLabel.Visible = false;
            Version latest = await GetLatestVersionAsync();
            latestVersionLabel.Text = latest?.ToString() ?? "-";
            statusLabel.Visible = latest != null && latest <= InstalledVersion;
            checkNowButton.Enabled = true;
        }

        private void checkNowButton_Click(object sender, EventArgs e)
        {
            checkNow();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
