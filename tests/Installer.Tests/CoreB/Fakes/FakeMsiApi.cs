using Installer.Core.WindowsApi.MsiApi;

namespace Installer.Tests.CoreB.Fakes
{
    public class FakeMsiApi : IMsiApi
    {
        public string ProductVersion { get; set; }

        public string GetUpgradeCode(string msiPath)
        {
            return null;
        }

        public string GetVersionInfo(string msiPath)
        {
            return ProductVersion;
        }

        public string GetInstalledVersion(string upgradeCode)
        {
            return null;
        }
    }
}
