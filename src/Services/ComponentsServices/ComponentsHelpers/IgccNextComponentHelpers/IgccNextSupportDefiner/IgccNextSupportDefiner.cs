/*
 * Decides whether one device supports IGCC Next. Only bundles whose matching installer INF, or the
 * INF the device uses, is a display INF are considered. For those, the graphics product family is
 * read from the bundle and mapped to a core family, and the device qualifies when that core family
 * is IceLake or later. Everything else, including a null bundle or any exception, yields false.
 */
using System;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader;
using Installer.Core.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxCoreFamilyReader;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextSupportDefiner
{
    public class IgccNextSupportDefiner : IIgccNextSupportDefiner
    {
        private readonly IGfxProductFamilyReader _gfxProductFamilyReader;
        private readonly IGfxCoreFamilyReader _gfxCoreFamilyReader;

        public IgccNextSupportDefiner(
            IGfxProductFamilyReader gfxProductFamilyReader,
            IGfxCoreFamilyReader gfxCoreFamilyReader)
        {
            _gfxProductFamilyReader = gfxProductFamilyReader;
            _gfxCoreFamilyReader = gfxCoreFamilyReader;
        }

        public bool IsSupported(DeviceDataBundle deviceDataBundle)
        {
            try
            {
                // A null bundle is thrown here and caught just below, so callers get false and a
                // log entry rather than an exception.
                if (deviceDataBundle == null)
                {
                    throw new ArgumentNullException(nameof(deviceDataBundle));
                }

                // Either INF being a display INF is enough. Non-display devices fall through to
                // the final false without a log entry.
                if (deviceDataBundle.MatchingInstallerInf is DisplayInfFile || deviceDataBundle.InfUsedByDevice is DisplayInfFile)
                {
                    var gfxProductFamily = _gfxProductFamilyReader.GetProductFamily(deviceDataBundle);

                    // An unknown product family means support cannot be decided, so the device is
                    // reported as unsupported.
                    if (gfxProductFamily == null)
                    {
                        return false;
                    }

                    var gfxCoreFamily = _gfxCoreFamilyReader.GetCoreFamily(gfxProductFamily.Value);

                    // This relies on enum value ordering: any GfxCoreFamily member whose value is
                    // at or above IceLake counts as supported.
                    return gfxCoreFamily >= GfxCoreFamily.IceLake;
                }
            }
            catch (Exception e)
            {
                // The bundle or its device may be null; the name is then logged as NULL.
                var deviceDisplayName = deviceDataBundle?.Device?.DisplayName ?? "NULL";
                Logger.Exception(
                    e,
                    $"Something went wrong while checking if IGCC Next is supported by the platform. Device name = \"{deviceDisplayName}\".");
            }

            return false;
        }
    }
}
