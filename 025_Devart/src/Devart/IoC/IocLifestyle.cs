namespace Devart.IoC
{
	/// <summary>
	/// Singletone keeps the first instance in its registration; Transient builds one per resolve.
	/// </summary>
	public enum IocLifestyle
	{
		Singletone,
		Transient
	}
}
