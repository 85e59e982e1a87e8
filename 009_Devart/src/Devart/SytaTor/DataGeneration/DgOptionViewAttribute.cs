using System;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// The control that edits the generator's options, and its view model.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DgOptionViewAttribute : Attribute
	{
		public DgOptionViewAttribute(Type viewType)
		{
			ViewType = viewType;
		}

		public Type ViewType { get; }

		public Type ViewModelType { get; set; }
	}
}
