/*
 * Single text string submitted to ClassifyTextAsync for moderation.
 */
namespace Devart.SytaTor.Copilot.Client
{
    public class ModerationRequest
    {
        public string Text { get; set; }
    }
}
