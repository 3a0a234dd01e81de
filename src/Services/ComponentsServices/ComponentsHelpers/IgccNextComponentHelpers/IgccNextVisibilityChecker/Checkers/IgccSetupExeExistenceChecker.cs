/*
 * Reports, on a worker thread, whether IGCC Next may be visible, based only on whether the
 * setup-executable path finder returns a path.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;
using System.Threading.Tasks;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public class IgccSetupExeExistenceChecker
    {
        private readonly IIgccNextSetupExePathFinder _igccNextSetupExePathFinder;

        public IgccSetupExeExistenceChecker(IIgccNextSetupExePathFinder igccNextSetupExePathFinder)
        {
            _igccNextSetupExePathFinder = igccNextSetupExePathFinder;
        }

        /// <summary>
        /// The installer path argument is not read, and exceptions from the path finder are not
        /// caught here but flow into the returned task.
        /// </summary>
        public Task<bool> CanBeVisibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                return _igccNextSetupExePathFinder.GetPath() != null;
            });
        }
    }
}
