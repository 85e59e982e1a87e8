using System;

namespace Devart.SytaTor.Wizards.Export
{
	/// <summary>
	/// The files the wizard still asks about before replacing them: the dump, the parameter file, the
	/// index file.
	/// </summary>
	[Flags]
	public enum OverwriteFiles
	{
		None = 0,
		Dump = 1,
		Config = 2,
		Index = 4,
		All = Dump | Config | Index
	}
}
