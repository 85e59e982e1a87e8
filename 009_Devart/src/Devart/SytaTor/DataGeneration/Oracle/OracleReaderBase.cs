using Devart.SytaTor;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// The base of the metadata fetchers: a catalog reader (LookupReaderBase) under the names the
	/// fetchers call its helpers by.
	/// </summary>
	internal abstract class OracleReaderBase : LookupReaderBase
	{
		protected OracleReaderBase(string name) : base(name)
		{
		}

		/// <summary>
		/// Where the models are read from (GetLocation).
		/// </summary>
		protected ILocation GetModelLocation() => GetLocation();

		/// <summary>
		/// The server's information (GetServerInfo).
		/// </summary>
		protected IServerInformation GetServerInformation() => GetServerInfo();

		/// <summary>
		/// Puts the model among the read ones, under its owner of the type (AddModel).
		/// </summary>
		protected void AddFetchedModel(IDbObjectModel model, DbObjectType ownerType) => AddModel(model, ownerType);

		/// <summary>
		/// A reference to the named object (CreateObjectReference).
		/// </summary>
		protected IDbObjectReference CreateModelReference(string name, DbObjectType type, DbObjectReferenceType referenceType) => CreateObjectReference(name, type, referenceType);

		/// <summary>
		/// The model of the name, searched from the position (ReaderExtensions.FindByName).
		/// </summary>
		internal static IDbObjectModel FindByName(IDescribeModelCollection models, string name, ref int position) => ReaderExtensions.FindByName(models, name, ref position);

		/// <summary>
		/// The model of the name whose owner is the schema (ReaderExtensions.FindByOwnerAndName).
		/// </summary>
		internal static IDbObjectModel FindByNameInSchema(IDescribeModelCollection models, string name, string schema, ref int position) => ReaderExtensions.FindByOwnerAndName(models, schema, name, ref position);
	}
}
