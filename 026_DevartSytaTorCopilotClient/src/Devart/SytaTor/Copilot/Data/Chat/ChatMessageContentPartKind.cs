/*
 * Tells whether a content part holds ordinary text or a refusal.
 */
namespace Devart.SytaTor.Copilot.Data.Chat
{
    public enum ChatMessageContentPartKind
    {
        Text,
        Refusal
    }
}
