/*
 * Turns a consent type into a stage model through the creator, hands that model to the setter, and
 * exposes its fields to the view with empty strings in place of nulls. The consent text arrives as
 * parts, and parts that parse as absolute http or https addresses become hyperlinks that open in
 * the browser through one shared command. Accept and Decline both run AnswerConsentAsync, which
 * stores the answer, logs whether the write succeeded, and then displays the next stage, chosen by
 * whether a component collection was passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Input;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter;

namespace Installer.ViewModels.InstallerStages
{
    /// <summary>
    /// Asks for a consent (the IDCA usage-insights program). The answer is written to the registry;
    /// then come the preparing-drivers stage (after the terms) or, when components were passed in
    /// (install start), the installation with those components.
    /// </summary>
    public class ConsentStageViewModel : BaseViewModel
    {
        /// <summary>
        /// Every service is resolved from the shared container while each instance is built, so the
        /// container must be configured before the first stage is created. Field initializers run
        /// before the constructor body, which relies on the creator, the setter and the link opener
        /// already being set.
        /// </summary>
        private readonly IConsentModelCreator _consentModelCreator = ContainerConfig.Container.Resolve<IConsentModelCreator>();
        private readonly IConsentStageModelSetter _consentStageModelSetter = ContainerConfig.Container.Resolve<IConsentStageModelSetter>();
        private readonly IIcipConsentRegKeySetter _icipConsentRegKeySetter = ContainerConfig.Container.Resolve<IIcipConsentRegKeySetter>();
        private readonly IDeviceBundleCollector _deviceBundleCollector = ContainerConfig.Container.Resolve<IDeviceBundleCollector>();
        private readonly IBrowserLinkOpener _browserLinkOpener = ContainerConfig.Container.Resolve<IBrowserLinkOpener>();

        private readonly ConsentStageModel _consentStageModel;
        private readonly ICollection<IComponent> _components;
        private readonly ICommand _openLinkCmd;

        /// <summary>
        /// A null list leads to the preparing-drivers stage, while any non-null list, even an empty
        /// one, leads to the installation of those components.
        /// </summary>
        public ConsentStageViewModel(ConsentType consentType, ICollection<IComponent> components = null)
        {
            _components = components;
            _consentStageModel = new ConsentStageModel { ConsentModel = _consentModelCreator.Create(consentType) };
            // The setter gets the model before any command or binding exists, so whatever it sets
            // is in place on the first read.
            _consentStageModelSetter.Set(_consentStageModel);

            AcceptConsentCmd = new AsyncCommand(() => AnswerConsentAsync(true));
            DeclineConsentCmd = new AsyncCommand(() => AnswerConsentAsync(false));
            SwitchDetailedTextVisibilityCmd = new RelayCommand(() => IsDetailedTextVisible = !IsDetailedTextVisible);
            _openLinkCmd = new RelayCommand<string>(_browserLinkOpener.OpenLinkInBrowser);
        }

        /// <summary>
        /// Consent belongs to the pre-install step of the loading bar, whichever stage follows it.
        /// </summary>
        public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.PreInstall;

        #region Binding properties
        public string Header => _consentStageModel.Header ?? string.Empty;

        /// <summary>
        /// The consent text as runs, each web address a link. Built anew on every read (the view's
        /// binding, on the UI thread): inlines belong to the thread and the text block that take them.
        /// </summary>
        public List<Inline> ConsentTextInlines => CreateConsentTextInlines();

        public string DetailedText => _consentStageModel.DetailedText ?? string.Empty;

        public bool IsDetailedTextVisible
        {
            get => _consentStageModel.IsDetailedTextVisible;
            set
            {
                _consentStageModel.IsDetailedTextVisible = value;
                OnPropertyChanged(nameof(IsDetailedTextVisible));
            }
        }

        public string AcceptBtnLabel => _consentStageModel.AcceptBtnLabel ?? string.Empty;

        public string DeclineBtnLabel => _consentStageModel.DeclineBtnLabel ?? string.Empty;

        public string DetailsBtnLabel => _consentStageModel.DetailsBtnLabel ?? string.Empty;

        public bool IsDetailsBtnVisible => _consentStageModel.IsDetailsBtnVisible;

        public ICommand AcceptConsentCmd { get; }
        public ICommand DeclineConsentCmd { get; }
        public ICommand SwitchDetailedTextVisibilityCmd { get; }
        #endregion

        private List<Inline> CreateConsentTextInlines()
        {
            // Parts keep their order and each becomes exactly one inline, so a part that is an
            // address is shown whole as the link text.
            return _consentStageModel.TextParts
                .Select(part => IsWebAddress(part)
                    ? new Hyperlink(new Run(part)) { Command = _openLinkCmd, CommandParameter = part }
                    : (Inline)new Run(part))
                .ToList();
        }

        private static bool IsWebAddress(string text)
        {
            // Only absolute http and https addresses count: a bare host name without a scheme
            // fails the absolute parse, and a mailto or file address parses but stays plain text.
            return Uri.TryCreate(text, UriKind.Absolute, out Uri uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private async Task AnswerConsentAsync(bool isAccepted)
        {
            // A failed write is logged and the installer goes on: without a stored acceptance the
            // agent's install-possibility check skips the agent.
            bool isWritten = isAccepted ? _icipConsentRegKeySetter.AcceptConsent() : _icipConsentRegKeySetter.DeclineConsent();
            Logger.Message($"Consent {(isAccepted ? "accepted" : "declined")}; stored in the registry: {isWritten}.");

            BaseViewModel nextStage = _components == null
                ? new PreparingDriversStageViewModel()
                : new ProgressBarViewModel(_deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller, DeviceOperationType.Installation, _components);

            await MainWindowViewModel.Instance.DisplayStageAsync(nextStage).ConfigureAwait(true);
        }
    }
}
