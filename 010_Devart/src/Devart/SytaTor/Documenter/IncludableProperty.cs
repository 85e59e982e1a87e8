namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// A shown property that the user may leave out of the document; HasHelp marks a section whose
	/// caption has a description.
	/// </summary>
	public class IncludableProperty : Property, IIncludable
	{
		private bool included = true;

		public IncludableProperty(string name, object value, PresentationType presentationType, string displayName)
			: base(name, value, presentationType, false, displayName)
		{
		}

		public IncludableProperty(string name, object value, PresentationType presentationType, bool isList, string displayName)
			: base(name, value, presentationType, isList, displayName)
		{
		}

		public IncludableProperty(string name, object value, PresentationType presentationType, bool hasHelp, string displayName, bool isList = true)
			: base(name, value, presentationType, isList, displayName)
		{
			HasHelp = hasHelp;
		}

		public bool HasHelp { get; }

		public bool Included
		{
			get { return included; }
			set
			{
				included = value;
				OnPropertyChanged(nameof(Included));
			}
		}
	}
}
