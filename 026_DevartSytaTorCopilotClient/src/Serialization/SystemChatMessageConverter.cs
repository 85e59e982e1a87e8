/*
 * Reads and writes SystemChatMessage by delegating to ChatMessageConverter. Reading keeps only
 * content and builds the message through the factory lambda, and writing emits role and content.
 */
#nullable enable

using System;
using Devart.SytaTor.Copilot.Data.Chat;
using Newtonsoft.Json;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
	public class SystemChatMessageConverter : JsonConverter<SystemChatMessage>
	{
		public override SystemChatMessage? ReadJson(JsonReader reader, Type objectType, SystemChatMessage? existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			// A missing content reaches the lambda as an empty ChatMessageContent.
			return ChatMessageConverter.DeserializeMessage(reader, content =>
				new SystemChatMessage(content)
			);
		}

		public override void WriteJson(JsonWriter writer, SystemChatMessage value, JsonSerializer serializer)
		{
			ChatMessageConverter.SerializeMessage(writer, value);
		}
	}
}
