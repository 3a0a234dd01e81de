/*
 * Reads the version an installer file carries. A .msi file, matched by extension ignoring case,
 * goes to the MSI API; any other file goes to the file wrapper. An empty path gives null, and any
 * exception is logged and turns into null.
 */
using System;
using System.IO;
using Installer.Core.Services.GeneralHelpers.FileHelpers.FileWrappers;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;

namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector
{
    /// <summary>
    /// Reads the version from the MSI Property table or from the executable's version resource.
    /// </summary>
    public class AppInstallerVersionCollector : IAppInstallerVersionCollector
    {
        private readonly IMsiApi _msiApi;
        private readonly IFileWrappers _fileWrappers;

        public AppInstallerVersionCollector(IMsiApi msiApi, IFileWrappers fileWrappers)
        {
            _msiApi = msiApi;
            _fileWrappers = fileWrappers;
        }

        public Version Collect(string installerPath)
        {
            try
            {
                if (string.IsNullOrEmpty(installerPath))
                {
                    return null;
                }

                if (string.Equals(Path.GetExtension(installerPath), Constants.MsiExtension, StringComparison.OrdinalIgnoreCase))
                {
                    // The ProductVersion string is parsed. A value that Version cannot read, such
                    // as "2.0 RC", yields null instead of an exception.
                    return Version.TryParse(_msiApi.GetVersionInfo(installerPath), out var msiVersion) ? msiVersion : null;
                }

                // Other files, for example an .exe, end here; whatever the wrapper returns,
                // including null, is passed through as it is.
                return _fileWrappers.GetFileVersion(installerPath);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading the version of installer \"{installerPath}\".");
            }

            return null;
        }
    }
}
