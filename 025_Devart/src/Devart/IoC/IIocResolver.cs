namespace Devart.IoC
{
	/// <summary>
	/// Builds (or returns) the instance that a registration stands for.
	/// </summary>
	public interface IIocResolver
	{
		object Resolve(IocContainer container, IocRegistration registration);
	}
}
