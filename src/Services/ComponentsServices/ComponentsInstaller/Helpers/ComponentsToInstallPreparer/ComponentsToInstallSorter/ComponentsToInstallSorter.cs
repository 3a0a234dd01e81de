/*
 * Orders components for installation so that a component comes before any other component that
 * declares it as needed. A private comparer puts null entries and non-silent-installable
 * components first, then applies direct dependency checks between each pair, and finally places
 * components that need nothing before those that need something. A failure is logged and yields an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter
{
    public class ComponentsToInstallSorter : IComponentsToInstallSorter
    {
        public ICollection<IComponent> Sort(ICollection<IComponent> components)
        {
            try
            {
                // OrderBy is a stable sort, so components the comparer finds equal keep their
                // order.
                return components
                    .OrderBy(c => c, new InstallComponentsComparer())
                    .ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while sorting components before installation.");
            }

            return new List<IComponent>();
        }

        private class InstallComponentsComparer : IComparer<IComponent>
        {
            public int Compare(IComponent x, IComponent y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }

                // Nulls sort before any component: Compare(null, c) is -1 and Compare(c, null) is
                // 1.
                if (x == null)
                {
                    return -1;
                }

                if (y == null)
                {
                    return 1;
                }

                var instX = x as ISilentInstallable;
                var instY = y as ISilentInstallable;

                if (instX == null && instY == null)
                {
                    return 0;
                }

                // Components that are not ISilentInstallable sort before installable ones, and two
                // such components compare as equal.
                if (instX == null)
                {
                    return -1;
                }

                if (instY == null)
                {
                    return 1;
                }

                // A component is identified by the first interface that reflection returns for its
                // runtime type. If y lists that type among OtherComponentsNeeded, x must go first.
                // Example: when y needs x's first interface, Compare(x, y) is -1.
                if (instY.OtherComponentsNeeded.Any(c => c == instX.GetType().GetInterfaces().FirstOrDefault()))
                {
                    return -1;
                }

                // This is the reverse case: x needs y's first interface, so y is placed ahead and
                // the result is 1.
                if (instX.OtherComponentsNeeded.Any(c => c == instY.GetType().GetInterfaces().FirstOrDefault()))
                {
                    return 1;
                }

                // With no direct dependency between the two, a component that needs others goes
                // after one that needs none; two of the same kind are equal.
                return instX.OtherComponentsNeeded.Any().CompareTo(instY.OtherComponentsNeeded.Any());
            }
        }
    }
}
