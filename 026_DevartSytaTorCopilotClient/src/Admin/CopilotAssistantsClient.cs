/*
 * Forwards list, insert, update and remove calls for assistant records to the Client of its
 * ClientBase. The primary constructor passes url and apiKey straight to that base, and each method
 * returns the underlying task unchanged.
 */
using System.Threading.Tasks;
using Refit;

namespace Devart.SytaTor.Copilot.Client.Admin;

public class CopilotAssistantsClient(string url, string apiKey) : ClientBase<IAssistantsClient>(url, apiKey), IAssistantsClient
{
    public Task<AssistantReсord[]> GetAsync()
    {
        return Client.GetAsync();
    }

    public Task InsertAsync([Body] AssistantReсord model)
    {
        return Client.InsertAsync(model);
    }

    public Task RemoveAsync(int id)
    {
        return Client.RemoveAsync(id);
    }

    public Task UpdateAsync(int id, [Body] AssistantReсord model)
    {
        return Client.UpdateAsync(id, model);
    }
}
