/*
 * Name–value pair with display settings for one of an object's properties, raising PropertyChanged
 * when Value is replaced.
 */
using System.ComponentModel;

namespace Devart.SytaTor.Documenter
{
	public class Property : IProperty, INotifyPropertyChanged
	{
		private object value;

		/// <summary>
		/// A property the program keeps with the object (not shown unless visible).
		/// </summary>
		public Property(string name, object value, bool isVisible)
		{
			Name = name;
			this.value = value;
			Visible = isVisible;
			// The display name defaults to the name; PresentationType and IsList keep their
			// default values.
			DisplayName = name;
		}

		public Property(string name, object value, PresentationType presentationType, bool isList, string displayName)
		{
			Name = name;
			this.value = value;
			PresentationType = presentationType;
			IsList = isList;
			// This form of the constructor always makes the property visible.
			Visible = true;
			DisplayName = displayName;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name { get; }

		public object Value
		{
			get { return value; }
			set
			{
				// The event is raised on every set, even when the new value equals the old one.
				this.value = value;
				OnPropertyChanged(nameof(Value));
			}
		}

		public PresentationType PresentationType { get; }

		public bool IsList { get; }

		/// <summary>
		/// Changing Visible raises no notification.
		/// </summary>
		public bool Visible { get; set; }

		public string DisplayName { get; }

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
