/*
 * Backs the update stage, which lists optional setup components, shows a description of the update
 * and offers a custom installation view. The view model owns one observable component list that
 * starts empty, is filled before display and is handed by reference to the selector, link opener,
 * visibility definer and start selector, so each works on the same items the view shows. Three
 * tasks run before display: adding components, building the description and deciding whether the
 * custom button is shown. Starting hands the current list to a selector that returns the next
 * stage, which the main window then displays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Installer.Models.InstallationStages;
using Installer.Models.ServiceModels;
using Installer.Models.StageHelpers;
using Installer.MVVM.Common;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.DisplayableComponentsListCreator;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages.Interfaces;

namespace Installer.ViewModels.InstallerStages
{
    public class UpdateStageViewModel : BaseViewModel, IStageWithTasksBeforeDisplaying
    {
        private readonly UpdateModel _updateInstallationStageModel;

        private readonly IComponentListSelector _componentListSelector = ContainerConfig.Container.Resolve<IComponentListSelector>();
        private readonly IComponentLinkOpener _componentLinkOpener = ContainerConfig.Container.Resolve<IComponentLinkOpener>();
        private readonly IComponentsDescriptionCreator _componentsDescriptionCreator = ContainerConfig.Container.Resolve<IComponentsDescriptionCreator>();
        private readonly IDisplayableComponentsListCreator _displayableComponentsListCreator = ContainerConfig.Container.Resolve<IDisplayableComponentsListCreator>();
        private readonly ICustomButtonVisibilityDefiner _customButtonVisibilityDefiner = ContainerConfig.Container.Resolve<ICustomButtonVisibilityDefiner>();
        private readonly IViewOnInstallStartSelector _viewOnInstallStartSelector = ContainerConfig.Container.Resolve<IViewOnInstallStartSelector>();
        private readonly ICommonInternetStatus _commonInternetStatus = ContainerConfig.Container.Resolve<ICommonInternetStatus>();

        /// <summary>
        /// Created empty and never replaced; components are added in place so existing bindings
        /// keep tracking it.
        /// </summary>
        public TrulyObservableCollection<IDisplayableComponent> AvailableSetupComponents { get; } = new TrulyObservableCollection<IDisplayableComponent>(new List<IDisplayableComponent>());

        public UpdateStageViewModel()
        {
            _updateInstallationStageModel = new UpdateModel();

            StartCmd = new AsyncCommand(StartAsync);
            CloseAppCmd = new AsyncCommand<object>(obj => MainWindowViewModel.Instance.CloseAppAsync(obj));
            // Each command wraps the whole list with the clicked item, so the service can act on
            // that item in the context of the others.
            OpenSetupComponentLinkInBrowserCmd = new RelayCommand<IDisplayableComponent>(currComp => _componentLinkOpener.OpenComponentLink(new ComponentListInfo(AvailableSetupComponents, currComp)));
            SwitchCheckBoxStateCmd = new RelayCommand<IDisplayableComponent>(currComp => _componentListSelector.SwitchState(new ComponentListInfo(AvailableSetupComponents, currComp)));
            SwitchCheckBoxStateFromTextBlockCmd = new RelayCommand<IDisplayableComponent>(currComp => _componentListSelector.SwitchStateFromTextBlock(new ComponentListInfo(AvailableSetupComponents, currComp)));
            // Despite the name, this only opens the custom view; nothing here switches back to the
            // normal view.
            SwitchViewBetweenCustomAndNormalInstallationCmd = new RelayCommand(OpenCustomInstallation);
        }

        public override Models.Enums.LoadingBarStepType AssignedBarStepType { get; } = Models.Enums.LoadingBarStepType.Install;

        #region Binding properties
        public bool IsCustomInstallationButtonVisible
        {
            get => _updateInstallationStageModel.IsCustomInstallationButtonVisible;
            set
            {
                _updateInstallationStageModel.IsCustomInstallationButtonVisible = value;
                OnPropertyChanged(nameof(IsCustomInstallationButtonVisible));
            }
        }

        public bool IsSetupComponentsListVisible
        {
            get => _updateInstallationStageModel.IsSetupComponentsListVisible;
            set
            {
                _updateInstallationStageModel.IsSetupComponentsListVisible = value;
                OnPropertyChanged(nameof(IsSetupComponentsListVisible));
            }
        }

        public string Description
        {
            get => _updateInstallationStageModel.Description ?? string.Empty;
            set
            {
                _updateInstallationStageModel.Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public bool IsInternetConnInfoVisible
        {
            get => _updateInstallationStageModel.IsInternetConnInfoVisible;
            set
            {
                _updateInstallationStageModel.IsInternetConnInfoVisible = value;
                OnPropertyChanged(nameof(IsInternetConnInfoVisible));
            }
        }

        public ICommand OpenSetupComponentLinkInBrowserCmd { get; }
        public ICommand SwitchCheckBoxStateCmd { get; }
        public ICommand SwitchCheckBoxStateFromTextBlockCmd { get; }
        public ICommand SwitchViewBetweenCustomAndNormalInstallationCmd { get; }
        public ICommand StartCmd { get; }
        public ICommand CloseAppCmd { get; }

        /// <summary>
        /// The custom button check reads AvailableSetupComponents, so it gives a meaningful result
        /// only after InitializeExtrasAsync has filled the list; the yield order keeps that
        /// sequence.
        /// </summary>
        public IEnumerable<Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                yield return InitializeExtrasAsync;
                yield return InitializeUpdateDescriptionAsync;
                yield return InitializeCustomButtonAsync;
            }
        }
        #endregion

        private async Task StartAsync()
        {
            // Select is synchronous and receives the list with each item's current selection
            // state.
            BaseViewModel viewToDisplay = _viewOnInstallStartSelector.Select(AvailableSetupComponents);

            await MainWindowViewModel.Instance.DisplayStageAsync(viewToDisplay).ConfigureAwait(true);
        }

        private async Task InitializeExtrasAsync()
        {
            // Without ConfigureAwait the loop resumes on the captured context, so the bound
            // collection is changed from the thread that started the task.
            IEnumerable<IDisplayableComponent> availableExtrasToInstall = await _displayableComponentsListCreator.CreateAsync();

            foreach (IDisplayableComponent component in availableExtrasToInstall)
            {
                AvailableSetupComponents.Add(component);
            }
        }

        private async Task InitializeUpdateDescriptionAsync()
        {
            Description = await _componentsDescriptionCreator.CreateAsync().ConfigureAwait(true);
        }

        private async Task InitializeCustomButtonAsync()
        {
            // IsVisible runs on a worker thread over the shared list; with ConfigureAwait(false)
            // the property set and its change notification are not forced back to the captured
            // context.
            IsCustomInstallationButtonVisible = await Task.Run(() => _customButtonVisibilityDefiner.IsVisible(AvailableSetupComponents)).ConfigureAwait(false);
        }

        /// <summary>
        /// Shows the component list and hides the button that opened it.
        /// </summary>
        private void OpenCustomInstallation()
        {
            IsSetupComponentsListVisible = true;
            IsCustomInstallationButtonVisible = false;
            // The connection notice appears only when offline and at least one listed component is
            // an IgccNext or EnduranceGaming one; for example, offline with one IgccNext component
            // gives true, while online always gives false.
            IsInternetConnInfoVisible = !_commonInternetStatus.IsConnected
                                        && AvailableSetupComponents.Any(c => c.ComponentDetails is IIgccNextComponent
                                                                          || c.ComponentDetails is IEnduranceGamingComponent);
        }
    }
}
