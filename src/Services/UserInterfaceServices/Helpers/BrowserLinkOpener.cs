using System;
using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    /// <summary>
    /// Opens an address in the default browser through the shell.
    /// </summary>
    public class BrowserLinkOpener : IBrowserLinkOpener
    {
        /// <summary>
        /// The object is the address (a string or a Uri); an empty one does nothing.
        /// </summary>
        public void OpenLinkInBrowser(object obj)
        {
            try
            {
                var link = obj?.ToString();

                if (string.IsNullOrWhiteSpace(link))
                {
                    return;
                }

                Logger.Message($"Opening link in the browser. Link = \"{link}\".");
                using (Process.Start(new ProcessStartInfo(link) { UseShellExecute = true }))
                {
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while opening a link in the browser.");
            }
        }
    }
}
