using System;
using System.Linq;
using Autofac;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.LoggingServices;
using Installer.Models.StageHelpers;
using Installer.Services.BehaviourExecutor;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;
using IgccNextInstallChecks = Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;
using IgccNextVisibilityChecks = Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;
using Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

namespace Installer
{
    /// <summary>
    /// The application's Autofac container. Services are single instances unless they keep state
    /// for one run; components and the driver operation are created anew for each caller.
    /// </summary>
    public static class ContainerConfig
    {
        private static IContainer _container;

        /// <summary>
        /// Built on first use.
        /// </summary>
        public static IContainer Container => _container ??= Configure();

        /// <summary>
        /// Builds the container; registrations made by <paramref name="replaceRegistrations"/> come
        /// last, so they replace the defaults.
        /// </summary>
        public static IContainer Configure(Action<ContainerBuilder> replaceRegistrations = null)
        {
            var builder = new ContainerBuilder();

            // Collections whose order matters, the build flavours and the stateful services are
            // registered below on their own; the list rows (IDisplayableComponent) are built by their collector.
            var separatelyRegistered = new[]
            {
                typeof(IComponentsCollector), typeof(IAfterTermsAgreeViewSelector), typeof(IViewOnInstallStartSelector),
                typeof(IComponentCreator), typeof(IComponentEntryCreator), typeof(IWarningPreInstallProtector),
                typeof(IDeviceValidator), typeof(IBehaviourExecutor), typeof(IPreInstallUiModeChecker),
                typeof(IPreInstallSilentModeChecker), typeof(IDisplayableComponent),
                typeof(IgccNextInstallChecks.IIgccNextInstallPossibilityChecker), typeof(IgccNextVisibilityChecks.IIgccNextVisibilityChecker)
            };

            builder.RegisterAssemblyTypes(typeof(IDeviceBundleCollector).Assembly)
                .Where(t => t.Namespace != null && !t.Namespace.Contains("Models") && t != typeof(EventLogObserver))
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterAssemblyTypes(typeof(ContainerConfig).Assembly)
                .Where(t => t.Namespace != null && t.Namespace.StartsWith("Installer.Services", StringComparison.Ordinal)
                            && !t.Namespace.Contains(".ComponentModels")
                            && !t.IsDefined(typeof(ObsoleteAttribute), false)
                            && !separatelyRegistered.Any(s => s.IsAssignableFrom(t)))
                .AsImplementedInterfaces()
                .SingleInstance();

            // Components keep the user's choice and their result, so each caller gets its own.
            builder.RegisterAssemblyTypes(typeof(ContainerConfig).Assembly)
                .Where(t => t.Namespace != null && t.Namespace.Contains(".ComponentModels"))
                .AsImplementedInterfaces()
                .InstancePerDependency();

            // The order of the creators is the order of the extras list.
            builder.RegisterType<IgccNextComponentCreator>().As<IComponentCreator>().SingleInstance();
            builder.RegisterType<IdsaComponentCreator>().As<IComponentCreator>().SingleInstance();
            builder.RegisterType<EnduranceGamingComponentCreator>().As<IComponentCreator>().SingleInstance();
            builder.RegisterType<IdcaComponentCreator>().As<IComponentCreator>().SingleInstance();

            // The order of the entry creators is the line order of the update stage's description.
            builder.RegisterType<IgccClassicEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
            builder.RegisterType<IgccNextEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
            builder.RegisterType<IdsaEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
            builder.RegisterType<EgEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
            builder.RegisterType<IdcaEntryCreator>().As<IComponentEntryCreator>().SingleInstance();

            // The component blocks on these checks, so a checker that starts on another thread
            // comes first and the platform check, which awaits on the caller's context, never does.
            builder.RegisterType<IgccNextInstallChecks.VersionChecker>().As<IgccNextInstallChecks.IIgccNextInstallPossibilityChecker>().SingleInstance();
            builder.RegisterType<IgccNextInstallChecks.PlatformChecker>().As<IgccNextInstallChecks.IIgccNextInstallPossibilityChecker>().SingleInstance();
            builder.RegisterType<IgccNextInstallChecks.IdsaExistenceChecker>().As<IgccNextInstallChecks.IIgccNextInstallPossibilityChecker>().SingleInstance();
            builder.RegisterType<IgccNextVisibilityChecks.VersionChecker>().As<IgccNextVisibilityChecks.IIgccNextVisibilityChecker>().SingleInstance();
            builder.RegisterType<IgccNextVisibilityChecks.PlatformChecker>().As<IgccNextVisibilityChecks.IIgccNextVisibilityChecker>().SingleInstance();
            builder.RegisterType<IgccNextVisibilityChecks.IdsaExistenceChecker>().As<IgccNextVisibilityChecks.IIgccNextVisibilityChecker>().SingleInstance();

            // The order of the protectors is the order of their dialogs and of the silent mode's
            // exit code.
            builder.RegisterType<PendingRebootProtector>().As<IWarningPreInstallProtector>().SingleInstance();
            builder.RegisterType<DriverTypeDowngradeProtector>().As<IWarningPreInstallProtector>().SingleInstance();
            builder.RegisterType<DriverSignatureProtector>().As<IWarningPreInstallProtector>().SingleInstance();
            builder.RegisterType<ExtrasSignatureProtector>().As<IWarningPreInstallProtector>().SingleInstance();
            builder.RegisterType<DeviceProblemValidator>().As<IDeviceValidator>().SingleInstance();

            // The checkers keep the result of one run.
            builder.RegisterType<PreInstallUiModeChecker>().As<IPreInstallUiModeChecker>().InstancePerDependency();
            builder.RegisterType<PreInstallSilentModeChecker>().As<IPreInstallSilentModeChecker>().InstancePerDependency();

            // The progress stage disposes the executor itself.
            builder.RegisterType<Services.BehaviourExecutor.BehaviourExecutor>().As<IBehaviourExecutor>().InstancePerDependency().ExternallyOwned();

#if GFX_ONLY
            builder.RegisterType<ComponentsCollectorGfxOnly>().As<IComponentsCollector>().SingleInstance();
#elif SKIPPING_DCA
            builder.RegisterType<ComponentsCollectorSkippingDCA>().As<IComponentsCollector>().SingleInstance();
#else
            builder.RegisterType<ComponentsCollector>().As<IComponentsCollector>().SingleInstance();
#endif

#if SKIPPING_DCA
            builder.RegisterType<AfterTermsAgreeViewSkippingDCASelector>().As<IAfterTermsAgreeViewSelector>().SingleInstance();
            builder.RegisterType<ViewOnInstallStartSkippingDCASelector>().As<IViewOnInstallStartSelector>().SingleInstance();
#else
            builder.RegisterType<AfterTermsAgreeViewSelector>().As<IAfterTermsAgreeViewSelector>().SingleInstance();
            builder.RegisterType<ViewOnInstallStartSelector>().As<IViewOnInstallStartSelector>().SingleInstance();
#endif

            replaceRegistrations?.Invoke(builder);

            return _container = builder.Build();
        }
    }
}
