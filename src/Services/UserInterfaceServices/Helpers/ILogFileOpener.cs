/*
 * Declares OpenLogFileAsync, a parameterless awaitable operation with no result value.
 */
using System.Threading.Tasks;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    public interface ILogFileOpener
    {
        Task OpenLogFileAsync();
    }
}
