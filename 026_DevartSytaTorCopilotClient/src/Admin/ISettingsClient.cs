/*
 * Refit reads the single admin settings record and writes it back whole with PUT.
 */
using System.Threading.Tasks;

using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin {
    [Headers("Authorization: Bearer")]
    public interface ISettingsClient {
        [Get("/api/v1/admin/settings")]
        Task<SettingsRecord> GetAsync();

        [Put("/api/v1/admin/settings")]
        Task UpdateAsync(SettingsRecord settings);
    }
}
