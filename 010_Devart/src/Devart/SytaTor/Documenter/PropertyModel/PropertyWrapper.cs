using System.ComponentModel;

namespace Devart.SytaTor.Documenter.PropertyModel
{
	/// <summary>
	/// A property of a documentation object shown under a name of its own (as the options list
	/// it); tells of its changes.
	/// </summary>
	internal class PropertyWrapper : INotifyPropertyChanged
	{
		private readonly IProperty property;

		public PropertyWrapper(IProperty property, string name)
		{
			this.property = property;
			Name = name;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name { get; }

		protected IProperty GetProperty() => property;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
