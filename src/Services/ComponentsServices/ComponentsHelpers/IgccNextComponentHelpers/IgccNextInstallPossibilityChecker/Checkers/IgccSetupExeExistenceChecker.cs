/*
 * Reports on a worker thread whether a setup executable for IGCC Next can be found, treating any
 * non-null path from the path finder as success.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers
{
    public class IgccSetupExeExistenceChecker
    {
        private readonly IIgccNextSetupExePathFinder _igccNextSetupExePathFinder;

        public IgccSetupExeExistenceChecker(IIgccNextSetupExePathFinder igccNextSetupExePathFinder)
        {
            _igccNextSetupExePathFinder = igccNextSetupExePathFinder;
        }

        /// <summary>
        /// The installer path argument is not read, and there is no try/catch here, so an exception
        /// from the path finder flows into the returned task.
        /// </summary>
        public Task<bool> IsPossibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                return _igccNextSetupExePathFinder.GetPath() != null;
            });
        }
    }
}
