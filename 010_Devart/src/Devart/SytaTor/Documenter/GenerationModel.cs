namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The document's cover page: its title, description, author, copyright, logo (TitleImage, a
	/// file), the format of the creation date, and whether pages show breadcrumbs.
	/// </summary>
	public class GenerationModel : DocModel
	{
		public GenerationModel()
			: base("CoverPage")
		{
			Name = "CoverPage";
		}

		public string Title { get; set; }

		public string Description { get; set; }

		public string Author { get; set; }

		public string Copyright { get; set; }

		public string CreatedDateFormat { get; set; }

		public string TitleImage { get; set; }

		public bool EnableBreadcrumbs { get; set; }
	}
}
