namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// A property of a documented object: its name, value, how it is shown and its caption. A
	/// property that isn't visible is the program's, not the document's.
	/// </summary>
	public interface IProperty
	{
		string Name { get; }

		object Value { get; set; }

		PresentationType PresentationType { get; }

		bool IsList { get; }

		bool Visible { get; }

		string DisplayName { get; }
	}
}
