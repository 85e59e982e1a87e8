/*
 * Converts AssistantChatMessage to and from a JSON object with Newtonsoft.Json, reusing
 * ChatCompletionConverter for tool calls and ChatMessageConverter for content. ReadJson collects
 * content and tool calls, then picks one of two constructors; WriteJson writes role, then refusal,
 * content and tool calls only when each is set.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
    public class AssistantChatMessageConverter : JsonConverter<AssistantChatMessage>
    {
        public override AssistantChatMessage? ReadJson(JsonReader reader, Type objectType, AssistantChatMessage? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null token yields a null message without loading anything.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            List<ChatToolCall>? toolCalls = null;
            ChatMessageContent? innerCollection = null;

            // Loading the whole object lets properties come in any order; names match
            // case-insensitively, and others, role included, are ignored.
            var jobject = JObject.Load(reader);
            foreach (var jproperty in jobject.Properties())
            {
                if (string.Equals(jproperty.Name, "Refusal", StringComparison.InvariantCultureIgnoreCase))
                {
                    _ = jproperty.Value.ToString();
                }
                else if (StringComparer.InvariantCultureIgnoreCase.Compare("tool_calls", jproperty.Name) == 0 && jproperty.HasValues)
                {
                    toolCalls = new List<ChatToolCall>();
                    // Values() yields each element of the property's array, each parsed by the
                    // shared tool-call helper.
                    foreach (var jpart in jproperty.Values())
                    {
                        toolCalls.Add(ChatCompletionConverter.DeserializeToolCall(jpart)!);
                    }
                }
                else if (string.Equals(jproperty.Name, "content", StringComparison.InvariantCultureIgnoreCase))
                {
                    innerCollection = ChatMessageConverter.DeserializeChatMessageContent(jproperty);
                }
            }

            // The tool-call constructor is used only when a tool_calls property was present; in
            // both paths missing content becomes an empty ChatMessageContent rather than null.
            if (toolCalls != null)
            {
                return new AssistantChatMessage(innerCollection ?? new ChatMessageContent(), toolCalls);
            }

            return new AssistantChatMessage(innerCollection ?? new ChatMessageContent());
        }

        public override void WriteJson(JsonWriter writer, AssistantChatMessage? chatMessage, JsonSerializer serializer)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("role");
            writer.WriteValue(chatMessage.Role.ToString());

            if (chatMessage.Refusal != null)
            {
                writer.WritePropertyName("refusal");
                writer.WriteValue(chatMessage.Refusal);
            }

            // Content is written only when it exists and reports a defined inner collection; no
            // property name is written before the helper call.
            if (chatMessage.Content?.IsInnerCollectionDefined() == true)
            {
                ChatMessageConverter.SerializeChatMessageContent(writer, chatMessage.Content);
            }

            // An empty or null tool-call list writes no tool_calls property at all.
            if (chatMessage.ToolCalls?.Count > 0)
            {
                writer.WritePropertyName("tool_calls");
                writer.WriteStartArray();
                foreach (var toolCall in chatMessage.ToolCalls)
                {
                    ChatCompletionConverter.SerializeToolCall(writer, toolCall);
                }
                writer.WriteEndArray();
            }

            writer.WriteEndObject();
        }
    }
}
