/*
 * Turns the payload's installed components into display rows for the operation-finish stage. Only
 * components that implement IResultDisplayable and carry a non-null ComponentResult are kept. Each
 * kept component yields its name, a version string and a success flag. A null payload, or an
 * exception from any component, is logged and produces an empty list, so rows already collected
 * are discarded.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector
{
    public class ComponentsCollector : IComponentsCollector
    {
        public IList<Component> Collect(OperationFinishPayLoad operationFinishPayLoad)
        {
            try
            {
                // The null check throws into the catch below, so the caller receives an empty list
                // rather than an exception.
                if (operationFinishPayLoad == null)
                {
                    throw new ArgumentNullException(nameof(operationFinishPayLoad));
                }

                List<Component> components = new List<Component>();
                foreach (var component in operationFinishPayLoad.InstalledComponents)
                {
                    var componentWithResult = component as IResultDisplayable;
                    // Components without a result interface, or still lacking a result, are
                    // skipped and do not appear at all.
                    if (componentWithResult != null && componentWithResult.ComponentResult != null)
                    {
                        components.Add(new Component
                        {
                            ComponentName = component.Name,
                            Version = GetVersion(component),
                            InstallSuccess = IsComponentInstalled(componentWithResult)
                        });
                    }
                }

                return components;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while collecting components with results.");
            }

            return new List<Component>();
        }

        /// <summary>
        /// Gives null when there is no result. Otherwise it gives true only when OperationResult
        /// equals Success, and every other outcome gives false.
        /// </summary>
        private static bool? IsComponentInstalled(IResultDisplayable resultDisplayable)
        {
            bool? isComponentInstalled = false;
            if (resultDisplayable.ComponentResult == null)
            {
                isComponentInstalled = null;
            }
            else if (resultDisplayable.ComponentResult != null)
            {
                isComponentInstalled = resultDisplayable.ComponentResult.OperationResult == OperationResult.Success;
            }

            return isComponentInstalled;
        }

        /// <summary>
        /// Falls back to the localized default label in two cases: when the component is not
        /// IVersionable, and when its Version is null. Otherwise it uses Version.ToString().
        /// </summary>
        private static string GetVersion(IComponent component)
        {
            string componentVersion = Lang.SetupComponentsSelectView_DefaultVersionLabel;
            var comp = component as IVersionable;
            if (comp != null)
            {
                componentVersion = comp.Version?.ToString() ?? Lang.SetupComponentsSelectView_DefaultVersionLabel;
            }

            return componentVersion;
        }
    }
}
