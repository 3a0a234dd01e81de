using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Installer.ViewModels.InstallerStages.Interfaces
{
    /// <summary>
    /// Homes methods to call before loading the View.
    /// </summary>
    public interface IStageWithTasksBeforeDisplaying
    {
        /// <summary>
        /// Each entry is a factory, so no task starts until the caller invokes it, before the view
        /// is loaded.
        /// </summary>
        IEnumerable<Func<Task>> BeforeDisplayingTasksAsync { get; }
    }
}
