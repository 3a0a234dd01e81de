/*
 * Checks the catalog signature of each distinct package INF matched to a device, unless the
 * unsigned switch is set. Devices without a matching INF are skipped, and the check stops at the
 * first INF whose catalog is missing or fails verification, which is logged.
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
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Helpers;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors
{
    /// <summary>
    /// Broken when a matching package INF has no catalog file or an unsigned one; skipped with --unsigned.
    /// </summary>
    public class DriverSignatureProtector : IWarningPreInstallProtector
    {
        private readonly IArgsParserService _argsParserService;
        private readonly IFileSignatureVerifier _signatureVerifier;

        public DriverSignatureProtector(IArgsParserService argsParserService, IFileSignatureVerifier signatureVerifier)
        {
            _argsParserService = argsParserService;
            _signatureVerifier = signatureVerifier;
        }

        public HandledExceptionType ExceptionTypeWhenCannotContinue => HandledExceptionType.DriverDigitalSignatureMissing;

        public WinExitCodes ExitCodeWhenError => WinExitCodes.DriverDigitalSignatureMissing;

        public Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> deviceToCheck)
        {
            // With the switch set, no catalog is read and the protection never counts as broken.
            if (_argsParserService.ParsedSwitches.Unsigned)
            {
                return Task.FromResult(false);
            }

            // Runs on a worker thread because each verification is a blocking native call; an INF
            // shared by several devices, even under paths differing only in case such as A.inf and
            // a.INF, is checked once.
            return Task.Run(() => deviceToCheck
                .Select(bundle => bundle.MatchingInstallerInf)
                .Where(inf => inf != null)
                .GroupBy(inf => inf.FullPath, StringComparer.OrdinalIgnoreCase)
                .Select(infs => infs.First())
                .Any(IsUnsigned));
        }

        public PreProtectionBrokenModel CreateProtectorModel()
        {
            return new PreProtectionBrokenModel(Lang.ExceptionView_DriverDigitalSignatureErrorHeader, Lang.ExceptionView_DriverDigitalSignatureErrorDescription);
        }

        private bool IsUnsigned(IInfFile inf)
        {
            // The conditions short-circuit, so the verifier only receives a non-empty path to an
            // existing file; an empty path, a missing file and a failed verification all count as
            // unsigned.
            if (!string.IsNullOrEmpty(inf.CatalogFilePath) && File.Exists(inf.CatalogFilePath) && _signatureVerifier.IsSigned(inf.CatalogFilePath))
            {
                return false;
            }

            Logger.Warning($"The catalog of {inf.FullPath} is missing or not signed.");
            return true;
        }
    }
}
