using System;

namespace Devart.Windows.Environment {
	/// <summary>
	/// Whether the program runs on Windows itself or on a layer that emulates its API.
	/// </summary>
	public enum Emulation {
		None,
		Mono
	}

	/// <summary>
	/// The operating system the program runs on.
	/// </summary>
	public sealed class OperatingSystem {
		public static OperatingSystem Local { get; } = new OperatingSystem();

		/// <summary>
		/// Off Windows, Mono emulates the Windows API that WinForms draws with.
		/// </summary>
		public Emulation Emulation { get; } = System.Environment.OSVersion.Platform == PlatformID.Win32NT ? Emulation.None : Emulation.Mono;
	}
}
