/*
 * Backs the terms stage, where the user accepts the agreement and chooses whether to accept the
 * disclosure through a checkbox that is checked by default. Its services are resolved from the
 * shared container when the view model is created. The agreement text and the checkbox visibility
 * are filled in by the two tasks it hands out before display. On agreement it picks the next
 * stage, stores the checkbox choice and switches the main window to that stage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.MVVM.Common;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgDisclosureApprovalDefiner;
using Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages.Interfaces;

namespace Installer.ViewModels.InstallerStages
{
    public class TermsAndConditionsStageViewModel : BaseViewModel, IStageWithTasksBeforeDisplaying
    {
        private string _agreementText;
        private bool _isAgreeBtnEnabled;
        private bool _isPerfGroupChbChecked;
        private bool _isPerfGroupChbVisible;
        public override Models.Enums.LoadingBarStepType AssignedBarStepType { get; } = Models.Enums.LoadingBarStepType.PreInstall;

        /// <summary>
        /// These field initializers run before the constructor, so the container must already be
        /// built when this view model is created.
        /// </summary>
        private readonly IArgsParserService _argsParserService = ContainerConfig.Container.Resolve<IArgsParserService>();

        private readonly IAfterTermsAgreeViewSelector _afterTermsAgreeViewSelector = ContainerConfig.Container.Resolve<IAfterTermsAgreeViewSelector>();
        private readonly IEgDisclosureApprovalDefiner _egDisclosureApprovalDefiner = ContainerConfig.Container.Resolve<IEgDisclosureApprovalDefiner>();
        private readonly IAgreementTextCreator _agreementTextCreator = ContainerConfig.Container.Resolve<IAgreementTextCreator>();
        private readonly IPerfLogGroupCheckboxDefiner _perfLogGroupCheckboxDefiner = ContainerConfig.Container.Resolve<IPerfLogGroupCheckboxDefiner>();

        public TermsAndConditionsStageViewModel()
        {
            AgreeTermsCmd = new AsyncCommand(AgreeToTermsAsync);
            EnableNextBtnCmd = new RelayCommand(EnableAgreeBtn);
            // Set through the property so the bound checkbox starts checked.
            IsPerfGroupChbChecked = true;

            // In passive mode the agree button is usable at once, without the user first running
            // EnableNextBtnCmd.
            if (IsPassiveModeEnabled())
                IsAgreeBtnEnabled = true;
        }

        public string AgreementText
        {
            // Until SetAgreementTextAsync has stored a text, the binding shows the localized
            // default label.
            get => _agreementText ?? Lang.StartView_TermsAndConditionsTextLabel;
            set
            {
                _agreementText = value;
                OnPropertyChanged(nameof(AgreementText));
            }
        }

        public bool IsAgreeBtnEnabled
        {
            get => _isAgreeBtnEnabled;
            set
            {
                _isAgreeBtnEnabled = value;
                OnPropertyChanged(nameof(IsAgreeBtnEnabled));
            }
        }

        public bool IsPerfGroupChbChecked
        {
            get => _isPerfGroupChbChecked;
            set
            {
                _isPerfGroupChbChecked = value;
                OnPropertyChanged(nameof(IsPerfGroupChbChecked));
            }
        }

        public bool IsPerfGroupChbVisible
        {
            get => _isPerfGroupChbVisible;
            set
            {
                _isPerfGroupChbVisible = value;
                OnPropertyChanged(nameof(IsPerfGroupChbVisible));
            }
        }

        public IAsyncCommand AgreeTermsCmd { get; }
        public ICommand EnableNextBtnCmd { get; }

        /// <summary>
        /// An iterator, so each enumeration yields the same two methods in this order, and nothing
        /// runs until the caller invokes them.
        /// </summary>
        public IEnumerable<Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                yield return SetAgreementTextAsync;
                yield return SetPerfGroupChbVisibleAsync;
            }
        }

        private async Task AgreeToTermsAsync()
        {
            // The next stage is chosen before the checkbox value is stored, so the selector sees
            // the previous disclosure setting, not the one being accepted now.
            BaseViewModel viewToDisplay = await _afterTermsAgreeViewSelector.SelectViewAfterTermsAgreementAsync().ConfigureAwait(true);
            // The checkbox is read when the user agrees, so unchecking it at any point before then
            // is honored.
            _egDisclosureApprovalDefiner.IsDisclosureAccepted = IsPerfGroupChbChecked;

            // Both awaits resume on the captured context, so the stage switch runs on the UI thread.
            await MainWindowViewModel.Instance.DisplayStageAsync(viewToDisplay).ConfigureAwait(true);
        }

        private async Task SetAgreementTextAsync()
        {
            // Resuming on the captured context makes the property change notification fire on the
            // UI thread.
            AgreementText = await _agreementTextCreator.CreateAsync().ConfigureAwait(true);
        }

        private async Task SetPerfGroupChbVisibleAsync()
        {
            IsPerfGroupChbVisible = await _perfLogGroupCheckboxDefiner.IsVisibleAsync().ConfigureAwait(true);
        }

        /// <summary>
        /// Bound through EnableNextBtnCmd; it only enables the button and never disables it again.
        /// </summary>
        private void EnableAgreeBtn() => IsAgreeBtnEnabled = true;

        private bool IsPassiveModeEnabled() => _argsParserService.ParsedSwitches.PassiveMode;
    }
}
