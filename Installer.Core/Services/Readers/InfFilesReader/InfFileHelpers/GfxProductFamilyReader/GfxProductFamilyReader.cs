using System;
using System.Linq;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxProductFamilyReader
{
    /// <summary>
    /// Takes the display INF (the package one, else the one in use), finds the model line of the device's most
    /// specific covered hardware ID and reads the family from its install section name: the section name contains
    /// the <see cref="GfxProductFamily"/> name, case-insensitive (e.g. "Install_Xe_HPG").
    /// </summary>
    public class GfxProductFamilyReader : IGfxProductFamilyReader
    {
        // Longest names first, so a name that contains another one wins.
        private static readonly GfxProductFamily[] Families = Enum.GetValues<GfxProductFamily>()
            .OrderByDescending(f => f.ToString().Length)
            .ToArray();

        public GfxProductFamily? GetProductFamily(DeviceDataBundle deviceDataBundle)
        {
            try
            {
                var displayInf = deviceDataBundle.MatchingInstallerInf as DisplayInfFile
                                 ?? deviceDataBundle.InfUsedByDevice as DisplayInfFile;

                var installSection = displayInf == null
                    ? null
                    : deviceDataBundle.Device.HardwareIds.Select(displayInf.GetInstallSection).FirstOrDefault(s => s != null);

                if (installSection == null)
                {
                    return null;
                }

                foreach (var family in Families)
                {
                    if (installSection.Contains(family.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        return family;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while reading the graphics product family.");
            }

            return null;
        }
    }
}
