using System;
using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Shell.Services {
	/// <summary>
	/// The visual styles the program offers.
	/// </summary>
	public static class StandaloneToolVisualStyleService {
		public static IEnumerable<VisualStyle> AllStyles => (VisualStyle[])Enum.GetValues(typeof(VisualStyle));
	}
}
