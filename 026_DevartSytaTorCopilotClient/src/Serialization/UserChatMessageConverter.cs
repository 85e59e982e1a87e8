/*
 * Reads and writes UserChatMessage through the shared helpers in ChatMessageConverter. Reading
 * keeps only content, using an empty one if it is absent, and writing emits role and content.
 */
#nullable enable

using System;
using Devart.SytaTor.Copilot.Data.Chat;
using Newtonsoft.Json;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
	public class UserChatMessageConverter : JsonConverter<UserChatMessage>
	{
		public override UserChatMessage? ReadJson(JsonReader reader, Type objectType, UserChatMessage? existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			return ChatMessageConverter.DeserializeMessage(reader, content => 
				new UserChatMessage(content)
			);
		}

		public override void WriteJson(JsonWriter writer, UserChatMessage value, JsonSerializer serializer)
		{
			// No other properties of the message are written, only role and content.
			ChatMessageConverter.SerializeMessage(writer, value);
		}
	}
}
