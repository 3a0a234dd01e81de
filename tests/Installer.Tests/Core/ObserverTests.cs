/*
 * Checks that InstallationStatusInformer passes each status to every registered observer. The enum
 * value is turned into its localized Lang text before it is delivered.
 */
using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Xunit;

namespace Installer.Tests.Core
{
    public class ObserverTests
    {
        /// <summary>
        /// A stub that records every status string it is given.
        /// </summary>
        private class Observer : IInstallationStatusObserver
        {
            public List<string> Received { get; } = new List<string>();

            /// <summary>
            /// Message parameters are dropped, so only the status text is recorded.
            /// </summary>
            public void ReactOnInstallationStatus(string status, params string[] messageParameters) => Received.Add(status);
        }

        [Fact]
        public void StatusInformer_SendsTheStatusTextToEachObserver()
        {
            var informer = new InstallationStatusInformer();
            var first = new Observer();
            var second = new Observer();
            informer.RegisterObserver(first);
            informer.RegisterObserver(second);

            informer.NotifyObservers(InstallationStatus.Cancelling);

            // Each list holds exactly one entry, so each observer was notified once and not twice.
            Assert.Equal(new[] { Lang.InstallationStatus_Cancelling }, first.Received);
            Assert.Equal(new[] { Lang.InstallationStatus_Cancelling }, second.Received);
        }
    }
}
