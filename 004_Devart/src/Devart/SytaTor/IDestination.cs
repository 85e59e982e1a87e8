using Devart.ComponentModel.Runtime;
using Devart.SytaTor.Controls;

namespace Devart.SytaTor
{
	/// <summary>
	/// One side of a comparison as the user chooses it (a connection, a snapshot file, a file in a
	/// repository), read and set through its properties. NeedChangeProvider tells whether the
	/// provider made for it earlier no longer reads what it now names.
	/// </summary>
	public interface IDestination : IBindablePropertyProvider<DestinationProperty>
	{
		StorageTypes Type { get; }

		bool IsValid { get; }

		bool NeedChangeProvider(IMetadataProvider provider);
	}
}
