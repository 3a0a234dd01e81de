using System;
using System.Globalization;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppStartupPreparer.Helpers;

namespace Installer.Services.ApplicationServices.AppStartupPreparer
{
    /// <summary>
    /// Fixes the UI culture, writes the start lines of the log and parses the command line before
    /// the first window exists.
    /// </summary>
    public class AppStartupPreparer : IAppStartupPreparer
    {
        private readonly IArgsParserService _argsParserService;
        private readonly IInstallerVersionDefiner _installerVersionDefiner;

        public AppStartupPreparer(IArgsParserService argsParserService, IInstallerVersionDefiner installerVersionDefiner)
        {
            _argsParserService = argsParserService ?? throw new ArgumentNullException(nameof(argsParserService));
            _installerVersionDefiner = installerVersionDefiner ?? throw new ArgumentNullException(nameof(installerVersionDefiner));
        }

        public bool? ExecuteOperations()
        {
            try
            {
                // The culture comes first: several services copy Lang texts into static tables on
                // first use, possibly on worker threads.
                SetUpUiCulture();

                Logger.Message($"Installer {_installerVersionDefiner.InstallerVersion} started on {Environment.OSVersion}. Log file: {Logger.LogFilePath}");

                // The first read parses (and logs) the command line; every later reader gets the same switches.
                ParsedSwitches parsedSwitches = _argsParserService.ParsedSwitches;
                Logger.Message($"Mode: uninstall = {parsedSwitches.Uninstall}, silent = {parsedSwitches.SilentMode}, silent fresh = {parsedSwitches.SilentFreshMode}, " +
                               $"passive = {parsedSwitches.PassiveMode}, auto install = {parsedSwitches.AutoInstallMode ?? "none"}.");

                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while preparing the application start.");
            }

            return null;
        }

        /// <summary>
        /// Uses the user's UI language for the texts on every thread.
        /// </summary>
        private static void SetUpUiCulture()
        {
            CultureInfo uiCulture = CultureInfo.CurrentUICulture;

            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
            Lang.Culture = uiCulture;

            Logger.Message($"UI culture: {uiCulture.Name}.");
        }
    }
}
