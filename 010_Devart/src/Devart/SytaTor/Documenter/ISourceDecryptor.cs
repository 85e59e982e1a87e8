namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// Decrypts the wrapped sources of a described database's objects; the describer uses it when
	/// one is registered.
	/// </summary>
	public interface ISourceDecryptor
	{
		void Decrypt(IDataConnectionSupport connectionSupport, IDbObjectModel model);
	}
}
