/*
 * Exposes a sequence of Func<Task> delegates. Each task is produced only when its delegate is
 * invoked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Installer.ViewModels.InstallerStages.Interfaces
{
    public interface IStageWithTasksAfterDisplaying
    {
        IEnumerable<Func<Task>> AfterDisplayingTasksAsync { get; }
    }
}
