/*
 * Reads and writes ToolChatMessage as JSON with role, tool_call_id, an optional elapsed time and
 * content. Unlike the system and user converters, it handles its own fields and uses
 * ChatMessageConverter only for content.
 */
#nullable enable

using System;
using Devart.SytaTor.Copilot.Data.Chat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
	public class ToolChatMessageConverter : JsonConverter<ToolChatMessage>
	{
		public override ToolChatMessage? ReadJson(JsonReader reader, Type objectType, ToolChatMessage? existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			if (reader.TokenType != JsonToken.Null)
			{
				string? toolCallId = null;
				ChatMessageContent? content = null;
				TimeSpan? elapsed = null;

				var jObject = JObject.Load(reader);
				// Names are matched case-insensitively and the role property is ignored. Each
				// match reassigns, so a later duplicate wins, and an unparseable elapsed sets it
				// back to null.
				foreach (var prop in jObject.Properties())
				{
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("content", prop.Name))
					{
						case 0:
							content = ChatMessageConverter.DeserializeChatMessageContent(prop);
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("tool_call_id", prop.Name))
					{
						case 0:
							toolCallId = prop.Value.ToString();
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("elapsed", prop.Name))
					{
						case 0:
							elapsed = TimeSpan.TryParse(prop.Value.ToString(), out var parsed) ? parsed : (TimeSpan?)null;
							break;
						default: break;
					}
				}

				// A missing tool_call_id stays null, and a missing content becomes empty.
				return new ToolChatMessage(toolCallId, content ?? new()) { Elapsed = elapsed };
			}

			return null;
		}

		public override void WriteJson(JsonWriter writer, ToolChatMessage toolMessage, JsonSerializer serializer)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("role");
			writer.WriteValue(toolMessage.Role.ToString());
			writer.WritePropertyName("tool_call_id");
			// tool_call_id is always written, as JSON null when unset.
			writer.WriteValue(toolMessage.ToolCallId);
			if(toolMessage.Elapsed != null)
			{
				writer.WritePropertyName("elapsed");
				// TimeSpan.ToString gives the constant format, e.g. 1.5 seconds as
				// "00:00:01.5000000", which TimeSpan.TryParse in ReadJson accepts.
				writer.WriteValue(toolMessage.Elapsed.Value.ToString());
			}
			var content = toolMessage.Content;
			if (content is not null && content.IsInnerCollectionDefined())
			{
				ChatMessageConverter.SerializeChatMessageContent(writer, content);
			}
			writer.WriteEndObject();
		}
	}
}
