/*
 * Holds a Refit client for interface T, built on first access of Client from settings that supply
 * the bearer token and a Newtonsoft serializer. The PostRequest helpers run a delegate against
 * that client and turn a 401 ApiException into UnauthorizedAccessException, letting other
 * exceptions pass unchanged.
 */
using Newtonsoft.Json;
using Refit;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Devart.SytaTor.Copilot.Client
{
    public class ClientBase<T>
    {
        private readonly string bearerToken;
        private T client;
        readonly string apiUrl;

        public ClientBase(string url, string apiKey)
        {
            this.apiUrl = url;
            this.bearerToken = apiKey;
        }

        public string Url => apiUrl;

        protected T Client
        {
            get
            {
                if (this.client != null)
                    return this.client;

                // The client is cached, so CreateSettings runs only on this first access and never
                // in the constructor.
                return this.client = RestService.For<T>(Url, this.CreateSettings());
            }
        }

        /// <summary>
        /// Subclasses override this to change the serializer while keeping the token-based
        /// authorization header.
        /// </summary>
        protected virtual RefitSettings CreateSettings()
        {
            return new RefitSettings
            {
				AuthorizationHeaderValueGetter = (request, cancellationToken) => new ValueTask<string>(this.bearerToken),
				ContentSerializer = new NewtonsoftJsonContentSerializer()
            };
        }

		protected async Task PostRequestAsync(Func<T, Task> task)
		{
			try
			{
				await task(this.Client);
			}
			catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
			{
				throw new UnauthorizedAccessException(ex.Message, ex);
			}
		}

		protected async Task<TResult> PostRequestAsync<TResult>(Func<T, Task<TResult>> task)
		{
			try
			{
				return await task(this.Client);
			}
			catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
			{
				throw new UnauthorizedAccessException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Only exceptions thrown while the delegate itself runs are caught; if it returns a Task,
		/// errors raised later inside that task are not converted.
		/// </summary>
		protected TResult PostRequest<TResult>(Func<T, TResult> task)
		{
			try
			{
				return task(this.Client);
			}
			catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
			{
				throw new UnauthorizedAccessException(ex.Message, ex);
			}
		}
	}
}
