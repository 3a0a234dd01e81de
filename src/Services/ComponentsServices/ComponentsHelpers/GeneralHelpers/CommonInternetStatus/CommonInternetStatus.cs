using System;
using System.Net.NetworkInformation;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus
{
    /// <summary>
    /// Checks the connection once and keeps the answer, so every screen of a run agrees.
    /// </summary>
    public class CommonInternetStatus : ICommonInternetStatus
    {
        private readonly Lazy<bool> _isConnected = new Lazy<bool>(CheckConnection);

        public bool IsConnected => _isConnected.Value;

        private static bool CheckConnection()
        {
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking the network connection.");
            }

            return false;
        }
    }
}
