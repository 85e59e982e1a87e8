/*
 * Scans the given assemblies for concrete IExportModule classes and creates each one, non-public
 * constructors included. Every type a class exports goes through LoadExport. An export that throws
 * is passed to ServiceManager.HandleException, and the remaining exports still load. The modules
 * collected this way then pass through each startup phase together, and finally join
 * ServiceManager.Modules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Devart.Shell.Integration.Interfaces;

namespace Devart.Shell
{
    /// <summary>
    /// Finds every IExportModule in the program and hands each exported type to what its attribute
    /// asks: registrations register and modules are created and attached, unless their feature is
    /// not available; the rest is kept in ServiceManager.Exports for the services that open it.
    /// </summary>
    internal class ModuleLoader
    {
        private readonly ShellIocContainer _container;
        private readonly CommandService _commands;

        public ModuleLoader(ShellIocContainer container, CommandService commands)
        {
            _container = container;
            _commands = commands;
        }

        public void Load(IEnumerable<Assembly> parts)
        {
            var modules = new List<ModuleBase>();
            // Interfaces and abstract classes are filtered out because Activator cannot create
            // them.
            foreach (Type exportModule in parts.SelectMany(a => a.GetTypes()).Where(t => typeof(IExportModule).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
            {
                foreach (Type export in ((IExportModule)Activator.CreateInstance(exportModule, true)).GetExports())
                {
                    try
                    {
                        LoadExport(export, modules);
                    }
                    catch (Exception ex)
                    {
                        ServiceManager.HandleException(this, ex);
                    }
                }
            }
            // Each phase runs over every module before the next phase starts. So a module's
            // RegisterCommands can use services that any module registered, and its Attach can use
            // commands that any module added.
            modules.ForEach(m => m.RegisterServices(_container));
            modules.ForEach(m => m.RegisterCommands(_commands));
            // The CommandService is the IShellIntegration to which each module adds its
            // CommandTarget.
            modules.ForEach(m => m.Attach(_commands));
            modules.ForEach(ServiceManager.Modules.Add);
        }

        private void LoadExport(Type export, List<ModuleBase> modules)
        {
            // If a type carries both attributes, the IocRegistrationAttribute wins. Such a
            // registration runs at once, before any module's RegisterServices.
            if (export.GetCustomAttribute<IocRegistrationAttribute>() is IocRegistrationAttribute registration)
            {
                if (IsAvailable(registration.Feature))
                    ((IIocModuleRegistration)Activator.CreateInstance(export, true)).Register(_container);
            }
            else if (export.GetCustomAttribute<ModuleAttribute>() is ModuleAttribute module)
            {
                if (IsAvailable(module.Feature))
                    modules.Add((ModuleBase)Activator.CreateInstance(export, true));
            }
            else
            {
                ServiceManager.Exports.Add(export);
            }
        }

        /// <summary>
        /// A null or empty feature means the export is always loaded.
        /// </summary>
        private static bool IsAvailable(string feature) => string.IsNullOrEmpty(feature) || ServiceManager.Features.IsAvailable(feature);
    }
}
