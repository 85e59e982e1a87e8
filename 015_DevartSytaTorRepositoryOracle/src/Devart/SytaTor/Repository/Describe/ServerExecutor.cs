namespace Devart.SytaTor.Repository.Describe
{
    /// <summary>
    /// The executor of a provider's describe work: its connection and the handler of the errors met.
    /// </summary>
    public class ServerExecutor
    {
        private readonly IDataConnectionSupport connectionSupport;
        private readonly ICategorizedErrorHandler errorHandler;

        public ServerExecutor(IDataConnectionSupport connectionSupport, ICategorizedErrorHandler errorHandler)
        {
            this.connectionSupport = connectionSupport;
            this.errorHandler = errorHandler;
        }
    }
}
