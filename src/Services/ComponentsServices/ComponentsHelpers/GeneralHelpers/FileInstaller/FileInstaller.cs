/*
 * Installs a file by choosing one handler for it. Each registered installer is asked whether it
 * supports the path. A single match runs the install, and no match falls back to the general
 * installer. Both entry points repeat the same selection and differ only in whether extra
 * parameters are passed through. Every exception is caught and logged, including the one raised
 * for an ambiguous match, so callers only ever see true or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller.Installers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstaller
{
    public class FileInstaller : IFileInstaller
    {
        /// <summary>
        /// Candidate handlers, queried through DoesInstallerSupportFile again on every install
        /// call.
        /// </summary>
        private readonly IEnumerable<IInstaller> _installers;
        private readonly IGeneralInstaller _generalInstaller;


        public FileInstaller(IEnumerable<IInstaller> installers, IGeneralInstaller generalInstaller)
        {
            _installers = installers;
            _generalInstaller = generalInstaller;
        }

        public bool Install(string filePath)
        {
            try
            {
                // ToList makes every installer answer, so the count below sees all matches. For
                // example, two installers that both accept the path give a count of 2 and reach
                // the default branch.
                var suitableInstallers = _installers.Where(i => i.DoesInstallerSupportFile(filePath)).ToList();

                switch (suitableInstallers.Count)
                {
                    case 0:
                        return _generalInstaller.Install(filePath);
                    case 1:
                        return suitableInstallers.First().Install(filePath);
                    default:
                        // Thrown instead of picking one match, so the outcome never depends on
                        // registration order. The catch below turns it into a logged false.
                        throw new InvalidOperationException(
                            $"Found more than 1 installer that can be used to install \"{filePath}\". Please better specify executing conditions.");
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex,
                    $"Something went wrong while installing component without parameters. Installer path = \"{filePath}\".");
            }

            return false;
        }

        public bool InstallWithParams(string filePath, params string[] additionalParams)
        {
            try
            {
                var suitableInstallers = _installers.Where(i => i.DoesInstallerSupportFile(filePath)).ToList();

                switch (suitableInstallers.Count)
                {
                    case 0:
                        return _generalInstaller.InstallWithParams(filePath, additionalParams);
                    case 1:
                        return suitableInstallers
                            .First().InstallWithParams(filePath, additionalParams);
                    default:
                        throw new InvalidOperationException(
                            $"Found more than 1 installer that can be used to install \"{filePath}\". Please better specify executing conditions.");
                }
            }
            catch (Exception ex)
            {
                // A caller can pass null explicitly for a params array, so the message checks for
                // null before joining.
                Logger.Exception(ex,
                    $"Something went wrong while installing component with parameters. Installer path = \"{filePath}\", Params = \"{(additionalParams == null ? null : string.Join(" ", additionalParams))}\".");
            }

            return false;
        }
    }
}
