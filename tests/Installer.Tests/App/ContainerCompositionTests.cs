using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core.Activators.Reflection;
using Xunit;

namespace Installer.Tests.App
{
    [Collection("Container")]
    public class ContainerCompositionTests
    {
        /// <summary>
        /// A constructor parameter Autofac can fill: a registered service, or a collection, factory
        /// or lazy of one (a collection may be empty).
        /// </summary>
        private static bool CanResolve(IContainer container, Type type)
        {
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                Type argument = type.GetGenericArguments()[0];
                if (definition == typeof(IEnumerable<>))
                    return true;
                if (definition == typeof(Func<>) || definition == typeof(Lazy<>))
                    return container.IsRegistered(argument);
            }

            return container.IsRegistered(type);
        }

        [Fact]
        public void EveryRegisteredClassHasAConstructorWhoseDependenciesAreRegistered()
        {
            // The real container, as the program builds it; nothing is resolved.
            IContainer container = ContainerConfig.Configure();
            var missing = new List<string>();

            foreach (Type type in container.ComponentRegistry.Registrations.Select(r => r.Activator).OfType<ReflectionActivator>().Select(a => a.LimitType).Distinct())
            {
                ConstructorInfo[] constructors;
                try
                {
                    constructors = type.GetConstructors();
                    constructors.SelectMany(c => c.GetParameters()).Select(p => p.ParameterType).ToList();
                }
                catch (FileNotFoundException)
                {
                    // A constructor that takes a WPF type cannot be read on this machine.
                    continue;
                }

                if (!constructors.Any(c => c.GetParameters().All(p => CanResolve(container, p.ParameterType))))
                {
                    missing.Add($"{type.FullName}({string.Join(", ", constructors.SelectMany(c => c.GetParameters()).Where(p => !CanResolve(container, p.ParameterType)).Select(p => p.ParameterType.Name))})");
                }
            }

            Assert.Empty(missing);
        }
    }
}
