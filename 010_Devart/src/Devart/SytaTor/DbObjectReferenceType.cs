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
		/// <summary>
		/// A foreign key's own column: the readers name it so, the documenter's builder lists the
		/// key's ForeignKey references, one and the same.
		/// </summary>
		ForeignKeyColumn = ForeignKey,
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
