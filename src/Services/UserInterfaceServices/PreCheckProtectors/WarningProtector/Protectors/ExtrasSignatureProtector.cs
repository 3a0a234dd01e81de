/*
 * Checks the signatures of the .exe and .msi files anywhere under the extras folder, unless the
 * no-extras switch is set. A missing folder counts as not broken, and the search stops at the
 * first unsigned installer, which is the only one logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.Locators.ExtrasLocator;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors
{
    /// <summary>
    /// Broken when an installer file (.exe, .msi) in the extras folder is not signed; skipped with --noExtras.
    /// </summary>
    public class ExtrasSignatureProtector : IWarningPreInstallProtector
    {
        /// <summary>
        /// Compared case-insensitively with FileInfo.Extension, which keeps the leading dot, so
        /// SETUP.EXE matches; files with other extensions, such as .dll, are never verified.
        /// </summary>
        private static readonly string[] InstallerExtensions = { ".exe", ".msi" };

        private readonly IArgsParserService _argsParserService;
        private readonly IExtrasLocator _extrasLocator;
        private readonly IFileSignatureVerifier _signatureVerifier;

        public ExtrasSignatureProtector(IArgsParserService argsParserService, IExtrasLocator extrasLocator, IFileSignatureVerifier signatureVerifier)
        {
            _argsParserService = argsParserService;
            _extrasLocator = extrasLocator;
            _signatureVerifier = signatureVerifier;
        }

        public HandledExceptionType ExceptionTypeWhenCannotContinue => HandledExceptionType.ExtrasDigitalSignatureMissing;

        public WinExitCodes ExitCodeWhenError => WinExitCodes.ExtrasDigitalSignatureMissing;

        public Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> deviceToCheck)
        {
            if (_argsParserService.ParsedSwitches.NoExtras)
            {
                return Task.FromResult(false);
            }

            // Enumeration and verification run on a worker thread, since both touch the disk and
            // verification is a blocking native call.
            return Task.Run(() =>
            {
                var extrasDirectory = _extrasLocator.LocateExtrasDirectory();
                // A null result or an absent folder leaves nothing to check, so the protection
                // holds.
                if (extrasDirectory == null || !extrasDirectory.Exists)
                {
                    return false;
                }

                // Files are enumerated lazily through all subfolders, so verification runs file by
                // file and ends at the first failing one.
                var unsignedFile = extrasDirectory.EnumerateFiles("*", SearchOption.AllDirectories)
                    .Where(file => InstallerExtensions.Contains(file.Extension, StringComparer.OrdinalIgnoreCase))
                    .FirstOrDefault(file => !_signatureVerifier.IsSigned(file.FullName));
                if (unsignedFile != null)
                {
                    Logger.Warning($"The extras installer {unsignedFile.FullName} is not signed.");
                }

                return unsignedFile != null;
            });
        }

        public PreProtectionBrokenModel CreateProtectorModel()
        {
            return new PreProtectionBrokenModel(Lang.ExceptionView_ExtrasDigitalSignatureErrorHeader, Lang.ExceptionView_ExtrasDigitalSignatureErrorDescription);
        }
    }
}
