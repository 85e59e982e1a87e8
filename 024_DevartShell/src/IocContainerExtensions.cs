/*
 * Wraps a container lookup so that a service is resolved lazily and kept after its first
 * successful resolution.
 */
namespace Devart.Shell
{
    public static class IocContainerExtensions
    {
        /// <summary>
        /// The service T of the container, resolved on the dependency's first GetValue and kept.
        /// </summary>
        public static IIocDependency<T> CreateDependency<T>(this IIocContainer container)
        {
            return new IocDependency<T>(container);
        }

        private class IocDependency<T> : IIocDependency<T>
        {
            private readonly IIocContainer container;
            private T value;
            /// <summary>
            /// Kept apart from value so that a null or default result is cached as well; if Resolve
            /// throws, the flag stays false and the next GetValue tries again.
            /// </summary>
            private bool resolved;

            public IocDependency(IIocContainer container)
            {
                this.container = container;
            }

            public T GetValue()
            {
                if (!resolved)
                {
                    value = container.Resolve<T>();
                    resolved = true;
                }
                return value;
            }
        }
    }
}
