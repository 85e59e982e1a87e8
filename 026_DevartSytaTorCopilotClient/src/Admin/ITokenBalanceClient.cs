/*
 * Refit reads a token balance or tops it up; both calls take the same request type and return the
 * resulting balance.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface ITokenBalanceClient {
        [Get("/api/v1/admin/tokens/balance")]
        Task<Data.TokenBalance> GetAsync([Body] TokenBalanceRequest tokenBalanceRequest);

        [Post("/api/v1/admin/tokens/balance/topup")]
        Task<Data.TokenBalance> TopUpAsync([Body] TokenBalanceRequest tokenBalanceRequest);
    }
}
