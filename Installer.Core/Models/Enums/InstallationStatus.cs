/*
 * States of a running installation: still in progress, or being cancelled.
 */
namespace Installer.Core.Models.Enums
{
    public enum InstallationStatus
    {
        InProgress,
        Cancelling
    }
}
