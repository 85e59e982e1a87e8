namespace Devart.SytaTor
{
	/// <summary>
	/// What a reference of a model to another object stands for.
	/// </summary>
	public enum DbObjectReferenceType
	{
		None,
		Unknown,
		Instance,
		Read,
		Use,
		Owner,
		Member,
		RoleMember,
		Column,
		Index,
		IndexColumn,
		UniqueKey,
		ForeignKey,
		ForeignKeyColumn,
		ReferentialConstraint,
		ConstraintUsingIndex,
		References,
		ReferencedTable,
		ReferencedColumn,
		ReferencedBy,
		IncomingReference,
		Dependency,
		DependsOnView,
		Type,
		DataType,
		BuiltInDataType,
		PredefinedType,
		ReturnTypeSpecification,
		CreateDatabase,
		PrimaryText,
		SecondaryText,
		Cache,
		Product
	}
}
