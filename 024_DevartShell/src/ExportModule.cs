using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Shell.OptionPages;

namespace Devart.Shell
{
    /// <summary>
    /// The shell's own exports: the Options command, the option groups the shell reads and
    /// Environment › General (019), which no part exports.
    /// </summary>
    internal class ExportModule : IExportModule
    {
        public IEnumerable<Type> GetExports()
        {
            return new[] { typeof(OptionsModule), typeof(ShellOptionGroup), typeof(ServerDescribingOptionGroup), typeof(RestoreDocumentsOptionGroup), typeof(AppEnvGeneralOptions) };
        }
    }
}
