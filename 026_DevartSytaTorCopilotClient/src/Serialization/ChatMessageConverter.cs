/*
 * Reads chat messages from JSON by their role property and supplies the shared helpers that the
 * per-subtype converters use to read and write them. ReadJson buffers each object, parses its role
 * and deserializes the object again as the matching message subtype. SerializeMessage and
 * DeserializeMessage deal only with role and content. The content helpers map content either to a
 * plain string or to an array of typed parts. The helpers match property names case-insensitively
 * and write enum values with ToString.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Devart.SytaTor.Copilot.Data.Chat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
	public class ChatMessageConverter : JsonConverter<ChatMessage>
	{
		public override ChatMessage ReadJson(JsonReader reader, Type objectType, ChatMessage? existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			if (reader.TokenType != JsonToken.Null)
			{
				// The whole object is loaded first because the role must be known before the
				// target type can be chosen; the buffered object is then replayed through
				// jObject.CreateReader().
				var jObject = JObject.Load(reader);
				var roleProperty = jObject.Property("role");

				// The role lookup and enum parse are case-sensitive and also accept numeric
				// strings. A missing or unparseable role, such as "assistant", falls through to
				// return null. A number such as "99" parses to an undefined value and hits the
				// default throw.
				if (roleProperty != null && Enum.TryParse(roleProperty.Value.ToString(), out ChatMessageRole role))
				{
					switch (role)
					{
						case ChatMessageRole.Assistant:
							// Going back through serializer lets any converter registered for the
							// subtype do the actual reading.
							return serializer.Deserialize<AssistantChatMessage>(jObject.CreateReader());
						case ChatMessageRole.System:
							return serializer.Deserialize<SystemChatMessage>(jObject.CreateReader());
						case ChatMessageRole.Tool:
							return serializer.Deserialize<ToolChatMessage>(jObject.CreateReader());
						case ChatMessageRole.User:
							return serializer.Deserialize<UserChatMessage>(jObject.CreateReader());
						default:
							throw new NotSupportedException($"Unsupported message type: {role}");
					}
				}
			}

			return null;
		}

		public override void WriteJson(JsonWriter writer, ChatMessage value, JsonSerializer serializer)
		{
			// Writing is left to the subtype converters; serializing through this base converter
			// always throws.
			throw new NotSupportedException();
		}

		#region Shared Static Methods

		/// <summary>
		/// Writes only role and content, for example a role of User as "User". Content is left out
		/// when it is null or when IsInnerCollectionDefined returns false.
		/// </summary>
		internal static void SerializeMessage(JsonWriter writer, ChatMessage message)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("role");
			writer.WriteValue(message.Role.ToString());
			var content = message.Content;
			if (content is not null && content.IsInnerCollectionDefined())
				SerializeChatMessageContent(writer, content);
			writer.WriteEndObject();
		}

		/// <summary>
		/// Reads only the content property, ignoring role and every other property, and hands the
		/// result to factory, which fixes the concrete type. A missing or null content reaches
		/// factory as an empty ChatMessageContent. A JSON null returns default without calling
		/// factory. If both "content" and "Content" appear, the later one wins.
		/// </summary>
		internal static T? DeserializeMessage<T>(JsonReader reader, Func<ChatMessageContent, T?> factory)
		{
			if (reader.TokenType != JsonToken.Null)
			{
				ChatMessageContent? content = null;
				var jObject = JObject.Load(reader);

				foreach (var prop in jObject.Properties())
				{
					switch (StringComparer.InvariantCultureIgnoreCase.Compare("content", prop.Name))
					{
						case 0:
							content = DeserializeChatMessageContent(prop);
							break;
						default:
							break;
					}
				}

				return factory(content ?? new());
			}

			return default;
		}

		internal static void SerializeChatMessageContent(JsonWriter writer, ChatMessageContent content)
		{
			// An empty content writes no property at all. One part with non-null Text collapses to
			// a string, as in "content":"hi". Anything else, such as two text parts or one refusal
			// part, becomes an array of part objects.
			if (content.Count > 0)
			{
				writer.WritePropertyName("content");
				if (content.Count == 1 && content[0].Text is not null)
				{
					writer.WriteValue(content[0].Text);
				}
				else
				{
					writer.WriteStartArray();
					var collection = (IList<ChatMessageContentPart>)content;
					foreach (var part in collection)
						SerializeContentPart(writer, part);
					writer.WriteEndArray();
				}
			}
		}

		internal static ChatMessageContent? DeserializeChatMessageContent(JProperty contentProperty)
		{
			// A string becomes a one-part content, and an array is read element by element, with a
			// null element adding a null entry. Null or any other token type, such as a number or
			// an object, returns null.
			if (contentProperty.Value.Type != JTokenType.Null)
			{
				if (contentProperty.Value.Type == JTokenType.String)
				{
					return new ChatMessageContent(contentProperty.Value.ToString());
				}
				else if (contentProperty.Value.Type == JTokenType.Array)
				{
					List<ChatMessageContentPart> parts = new();
					foreach (var item in contentProperty.Values())
						parts.Add(DeserializeContentPart(item));
					return new ChatMessageContent(parts);
				}
			}

			return null;
		}

		#endregion

		#region Private Static Methods

		private static void SerializeContentPart(JsonWriter writer, ChatMessageContentPart contentPart)
		{
			// Text kind adds "text", Refusal adds "refusal", and any other kind writes only its
			// "type".
			writer.WriteStartObject();
			writer.WritePropertyName("type");
			writer.WriteValue(contentPart.Kind.ToString());
			if (contentPart.Kind == ChatMessageContentPartKind.Text)
			{
				writer.WritePropertyName("text");
				writer.WriteValue(contentPart.Text);
			}
			else if (contentPart.Kind == ChatMessageContentPartKind.Refusal)
			{
				writer.WritePropertyName("refusal");
				writer.WriteValue(contentPart.Refusal);
			}
			writer.WriteEndObject();
		}

		private static ChatMessageContentPart? DeserializeContentPart(JToken item)
		{
			if (item.Type != JTokenType.Null)
			{
				// Kind stays Text when "type" is missing or fails the case-sensitive enum parse,
				// so "Refusal" parses but "refusal" leaves Text. Values are taken through
				// ToString, so a number 5 becomes "5".
				ChatMessageContentPartKind kind = ChatMessageContentPartKind.Text;
				string? text = null;
				string? refusal = null;

				foreach(var prop in item.Children<JProperty>())
				{
					if (StringComparer.InvariantCultureIgnoreCase.Compare("type", prop.Name) == 0)
					{
						if (Enum.TryParse(prop.Value.ToString(), out ChatMessageContentPartKind parsedKind))
						{
							kind = parsedKind;
						}
					}
					else if (StringComparer.InvariantCultureIgnoreCase.Compare("text", prop.Name) == 0)
					{
						text = prop.Value.ToString();
					}
					else if (StringComparer.InvariantCultureIgnoreCase.Compare("refusal", prop.Name) == 0)
					{
						refusal = prop.Value.ToString();
					}
				}

				return new ChatMessageContentPart(kind, text, refusal);
			}

			return null;
		}

		#endregion
	}
}
