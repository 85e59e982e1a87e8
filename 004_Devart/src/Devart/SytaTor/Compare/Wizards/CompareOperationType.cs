using System;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// What a data comparison has to do again after its wizard: describe the objects (the sides or
	/// the mapping changed), compare their structure, compare their rows.
	/// </summary>
	[Flags]
	public enum CompareOperationType
	{
		None = 0,
		DescribeObjects = 1,
		SchemaCompare = 2,
		DataCompare = 4
	}
}
