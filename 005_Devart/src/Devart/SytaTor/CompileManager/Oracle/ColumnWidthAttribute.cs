/*
 * Attribute holding a fixed integer width for a field or property, read back through Width.
 */
using System;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
	internal class ColumnWidthAttribute : Attribute
	{
		public int Width { get; private set; }

		public ColumnWidthAttribute(int width)
		{
			Width = width;
		}
	}
}
