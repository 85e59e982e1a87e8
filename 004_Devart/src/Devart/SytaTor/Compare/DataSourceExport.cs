using Devart.Shell;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Writes a snapshot: the provider's describer reads the source's objects, its creator writes
	/// them to the destination.
	/// </summary>
	public abstract class DataSourceExport
	{
		protected readonly IIocContainer container;
		protected readonly DataSourceExportModel model;

		protected DataSourceExport(IIocContainer container, DataSourceExportModel model)
		{
			this.container = container;
			this.model = model;
		}

		public void Export()
		{
			CreateCreator(CreateDescriber()).Create();
		}

		protected abstract AsyncDescriber CreateDescriber();

		protected abstract IStorageCreator CreateCreator(AsyncDescriber describer);
	}
}
