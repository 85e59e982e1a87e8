/*
 * Carries an IoC container and a data connection support object together as one context. Both
 * arrive through the constructor and their setters are private, so neither reference can change
 * afterwards.
 */
using Devart.SytaTor.DbObjects;
using Devart.Shell;
using Devart.SytaTor.Readers;

namespace Devart.SytaTor.Documenter
{
    public class BuilderContext
    {
        private IIocContainer container;
        private IDataConnectionSupport connectionSupport;

        public IIocContainer Container
        {
            get { return container; }
            private set { container = value; }
        }

        public IDataConnectionSupport ConnectionSupport
        {
            get { return connectionSupport; }
            private set { connectionSupport = value; }
        }

        public BuilderContext(IIocContainer container, IDataConnectionSupport connectionSupport)
        {
            Container = container;
            ConnectionSupport = connectionSupport;
        }
    }
}
