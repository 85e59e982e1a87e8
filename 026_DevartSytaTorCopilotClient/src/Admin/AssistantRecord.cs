/*
 * Plain data holder for an assistant: its id, name, prompt text and the numeric id of a GPT model.
 */
namespace Devart.SytaTor.Copilot.Client.Admin
{
    public class AssistantReсord
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Prompt { get; set; }
        public int GptModelId { get; set; }
    }
}
