/*
 * Declares OpenLinkInBrowser, which takes its argument as an untyped object.
 */
namespace Installer.Services.UserInterfaceServices.Helpers
{
    public interface IBrowserLinkOpener
    {
        void OpenLinkInBrowser(object obj);
    }
}
