using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Setup.Configuration {
    /// <summary>
    /// Member order must match the native interface exactly, because IUnknown-based COM interop
    /// binds by vtable position, not by name.
    /// </summary>
    [Guid("B41463C3-8866-43B5-BC33-2B0676F7F42E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [ComImport]
    public interface ISetupInstance {
        /// <summary>
        /// The instance identifier of the product or package.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstanceId();

        /// <summary>
        /// Placeholder that keeps the vtable slot between GetInstanceId and GetInstallationName;
        /// removing or moving it shifts every later method onto the wrong COM slot.
        /// </summary>
        void _VtblGap1_1();

        /// <summary>
        /// The unique name of the installation, often friendly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstallationName();

        /// <summary>
        /// The install directory of the product or package.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstallationPath();

        /// <summary>
        /// The version of the product or package.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstallationVersion();

        /// <summary>
        /// The display name (title) of the product suitable for the current UI language.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayName([In] [MarshalAs(UnmanagedType.U4)] int lcid = 0);
    }
}
