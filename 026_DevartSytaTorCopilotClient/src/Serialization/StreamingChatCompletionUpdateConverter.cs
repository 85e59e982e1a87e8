/*
 * Reads one streaming chat completion update from a JSON object and does not support writing. Each
 * property is compared by name, case-insensitively, against every known field. Matches fill locals
 * for finish reason, tool-call updates, usage, content, elapsed time and model, which start at
 * null or empty defaults and are passed to the constructor together at the end. Tool-call entries
 * are decoded by DeserializeToolCallUpdate, usage by ChatCompletionConverter.DeserializeUsage, and
 * content by the shared helper in ChatMessageConverter.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Devart.SytaTor.Copilot.Data.Chat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
	public class StreamingChatCompletionUpdateConverter : JsonConverter<StreamingChatCompletionUpdate>
	{
		public override StreamingChatCompletionUpdate? ReadJson(JsonReader reader, Type objectType, StreamingChatCompletionUpdate? existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			// Any token other than the start of an object, including JSON null or an array, yields
			// null.
			if (reader.TokenType == JsonToken.StartObject)
			{
				var jObject = JObject.Load(reader);

				ChatFinishReason? finishReason = default;
				// Content starts empty and toolCalls as an empty list, so an update without those
				// properties still carries non-null values.
				ChatMessageContent? content = new();
				List<StreamingChatToolCallUpdate> toolCalls = new();
				TimeSpan? elapsed = default;
				ChatTokenUsage? usage = default;
				string? model = default;

				var properties = jObject.Properties();
				foreach (JProperty prop in properties)
				{
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("role", prop.Name))
					{
						case 0:
							if (Enum.TryParse(prop.Value.ToString(), out ChatMessageRole parsedRole))
							{
							}
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("finish_reason", prop.Name))
					{
						case 0:
							// The parse is case-sensitive; an unrecognized reason leaves
							// finishReason null.
							if (Enum.TryParse(prop.Value.ToString(), out ChatFinishReason parsedFinishReason))
							{
								finishReason = parsedFinishReason;
							}
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("tool_calls", prop.Name))
					{
						case 0:
							// The list is replaced on each match, so a null value leaves it empty,
							// and null array elements become null entries.
							toolCalls = new();
							if (prop.Value.Type != JTokenType.Null)
							{
								foreach (var item in prop.Values())
									toolCalls.Add(DeserializeToolCallUpdate(item));
							}
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("usage", prop.Name))
					{
						case 0:
							if (prop.Value.Type != JTokenType.Null)
							{
								// The whole JProperty, not just its value, is handed to
								// ChatCompletionConverter.
								usage = ChatCompletionConverter.DeserializeUsage(prop);
							}
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("content", prop.Name))
					{
						case 0:
							// Unlike the empty default, an explicit null or any value that is
							// neither a string nor an array sets content to null here.
							content = ChatMessageConverter.DeserializeChatMessageContent(prop);
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("elapsed", prop.Name))
					{
						case 0:
							// A value like "00:00:01.5" gives 1.5 seconds; an unparseable one
							// leaves elapsed null.
							if (TimeSpan.TryParse(prop.Value.ToString(), out TimeSpan parsedElapsed))
							{
								elapsed = parsedElapsed;
							}
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("model", prop.Name))
					{
						case 0:
							model = prop.Value.ToString();
							break;
					}
				}

				return new StreamingChatCompletionUpdate(
					model: model,
					finishReason: finishReason,
					usage: usage,
					elapsed: elapsed,
					content: content,
					toolCallUpdates: toolCalls);
			}

			return null;
		}

		public override void WriteJson(JsonWriter writer, StreamingChatCompletionUpdate value, JsonSerializer serializer)
		{
			// Updates are only read; writing one through this converter always throws.
			throw new NotSupportedException();
		}

		private static StreamingChatToolCallUpdate? DeserializeToolCallUpdate(JToken item)
		{
			if(item.Type != JTokenType.Null)
			{
				// Index falls back to 0 when it is absent or not an integer string. For example, 2
				// becomes "2" and parses to 2, while "2.5" fails and keeps 0.
				int index = 0;
				string? id = null;
				string? toolName = null;
				string? toolArgumentsUpdate = null;

				var properties = item.Children<JProperty>();
				foreach (JProperty prop in properties)
				{
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("id", prop.Name))
					{
						case 0:
							// id, tool_name and tool_arguments are kept as strings via ToString,
							// so an object value becomes its formatted JSON text instead of being
							// parsed.
							id = prop.Value.ToString();
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("index", prop.Name))
					{
						case 0:
							if (Int32.TryParse(prop.Value.ToString(), out int parsedIndex))
							{
								index = parsedIndex;
							}
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("tool_name", prop.Name))
					{
						case 0:
							toolName = prop.Value.ToString();
							break;
						default: break;
					}
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("tool_arguments", prop.Name))
					{
						case 0:
							toolArgumentsUpdate = prop.Value.ToString();
							break;
						default: break;
					}
				}

				return new StreamingChatToolCallUpdate(
					index: index,
					id: id,
					toolName: toolName,
					toolArgumentsUpdate: toolArgumentsUpdate);
			}

			// A JSON null element returns null, which the caller adds to the list as is.
			return null;
		}
	}
}
