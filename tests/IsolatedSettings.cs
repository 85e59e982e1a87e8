using System;
using System.IO;
using Devart.Shell;

namespace SytaTor.Tests
{
    /// <summary>
    /// Points the program's settings file at a temporary file of the test's own, and back after it.
    /// </summary>
    public abstract class IsolatedSettings : IDisposable
    {
        private readonly string _previous = SettingsFile.FileName;
        protected readonly string SettingsFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        protected IsolatedSettings()
        {
            SettingsFile.FileName = SettingsFileName;
        }

        public virtual void Dispose()
        {
            SettingsFile.FileName = _previous;
            File.Delete(SettingsFileName);
        }
    }
}
