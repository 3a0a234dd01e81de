/*
 * Whether an operation needs no reboot, one later, or one right away.
 */
namespace Installer.Core.Models.Enums
{
    public enum RebootType
    {
        NotRequired,
        RequiredLater,
        RequiredImmediate
    }
}
