/*
 * Converts ChatCompletion to and from a JSON object with Newtonsoft.Json, and exposes static
 * helpers for tool calls and token usage that AssistantChatMessageConverter also calls. ReadJson
 * loads the object into a JObject, matches property names case-insensitively and fills local
 * defaults before one constructor call, delegating content to ChatMessageConverter. WriteJson
 * emits the same property names ReadJson looks for, with tool calls and usage written in the
 * shapes the helpers read back.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Devart.SytaTor.Copilot.Data.Chat;

namespace Devart.SytaTor.Copilot.Client.Serialization
{
    public class ChatCompletionConverter : JsonConverter<ChatCompletion>
    {
        /// <summary>
        /// A JSON null token returns null; otherwise every property is read from the loaded JObject
        /// into locals that start at the defaults below.
        /// </summary>
        public override ChatCompletion? ReadJson(JsonReader reader, Type objectType, ChatCompletion? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType != JsonToken.Null)
            {
                // Role defaults to Assistant and finish reason to Stop whenever the property is
                // missing or its text doesn't parse.
                ChatMessageRole role = ChatMessageRole.Assistant;
                ChatFinishReason finishReason = ChatFinishReason.Stop;
                List<ChatToolCall>? toolCalls = null;
                ChatMessageContent? innerCollection = null;
                TimeSpan? elapsed = null;
                ChatTokenUsage? usage = null;
                string? refusal = null;
                string? agent = null;

                var jobject = JObject.Load(reader);
                foreach (var jproperty in jobject.Properties())
                {
                    // Enum.TryParse is case-sensitive here, so the text must match the enum
                    // member's spelling; WriteJson emits enum ToString output such as Stop, which
                    // parses back. A role whose text fails to parse falls through the later
                    // branches, which compare other names, and is ignored.
                    if (StringComparer.InvariantCultureIgnoreCase.Compare("role", jproperty.Name) == 0
                        && Enum.TryParse((string)jproperty.Value!.ToString(), false, out ChatMessageRole tmpRole))
                    {
                        role = tmpRole;
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("finish_reason", jproperty.Name) == 0
                        && Enum.TryParse((string)jproperty.Value!.ToString(), false, out ChatFinishReason tmpReason))
                    {
                        finishReason = tmpReason;
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("tool_calls", jproperty.Name) == 0)
                    {
                        toolCalls = new List<ChatToolCall>();
                        // Values() on the property yields the elements of its array, each parsed
                        // by DeserializeToolCall.
                        foreach (var jpart in jproperty.Values())
                        {
                            toolCalls.Add(DeserializeToolCall(jpart)!);
                        }
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("usage", jproperty.Name) == 0)
                    {
                        // The whole JProperty is passed, not its value; DeserializeUsage reaches
                        // the inner object's properties through Values().
                        usage = DeserializeUsage(jproperty);
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("content", jproperty.Name) == 0)
                    {
                        innerCollection = ChatMessageConverter.DeserializeChatMessageContent(jproperty);
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("refusal", jproperty.Name) == 0)
                    {
                        refusal = jproperty.Value!.ToString();
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("elapsed", jproperty.Name) == 0)
                    {
                        // WriteJson stores TimeSpan.ToString() output such as 00:00:01.5000000,
                        // which TryParse reads back as 1.5 seconds; unparseable text leaves
                        // elapsed null.
                        if (TimeSpan.TryParse(jproperty.Value!.ToString(), out TimeSpan time))
                        {
                            elapsed = time;
                        }
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("model", jproperty.Name) == 0)
                    {
                        // The model property supplies the agent argument, and WriteJson writes it
                        // back from Model.
                        agent = jproperty.Value!.ToString();
                    }
                }

                // Unlike the assistant converter, missing content is passed as null; tool calls
                // are wrapped read-only only when the property was present, otherwise null is
                // passed.
                return new ChatCompletion(innerCollection, role, finishReason, agent, elapsed, refusal, toolCalls?.AsReadOnly(), usage: usage);
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, ChatCompletion? value, JsonSerializer serializer)
        {
            writer.WriteStartObject();

            // role, model and finish_reason are always written, under the names ReadJson matches;
            // the remaining properties are written only when set.
            writer.WritePropertyName("role");
            writer.WriteValue(value.Role.ToString());

            writer.WritePropertyName("model");
            writer.WriteValue(value.Model);

            writer.WritePropertyName("finish_reason");
            writer.WriteValue(value.FinishReason.ToString());

            if (value.Elapsed != null)
            {
                writer.WritePropertyName("elapsed");
                writer.WriteValue(value.Elapsed.Value.ToString());
            }

            if (value.Refusal != null)
            {
                writer.WritePropertyName("refusal");
                writer.WriteValue(value.Refusal);
            }

            if (value.Content?.IsInnerCollectionDefined() == true)
            {
                ChatMessageConverter.SerializeChatMessageContent(writer, value.Content);
            }

            // An empty tool-call list is omitted, so reading the output back passes null tool
            // calls to the constructor rather than an empty list.
            if (value.ToolCalls?.Count > 0)
            {
                writer.WritePropertyName("tool_calls");
                writer.WriteStartArray();
                foreach (var toolCall in value.ToolCalls)
                {
                    SerializeToolCall(writer, toolCall);
                }
                writer.WriteEndArray();
            }

            if (value.Usage != null)
            {
                // Usage is nested as an object with input, output and total keys, the shape
                // DeserializeUsage reads.
                writer.WritePropertyName("usage");
                writer.WriteStartObject();
                writer.WritePropertyName("input");
                writer.WriteValue(value.Usage.InputTokenCount);
                writer.WritePropertyName("output");
                writer.WriteValue(value.Usage.OutputTokenCount);
                writer.WritePropertyName("total");
                writer.WriteValue(value.Usage.TotalTokenCount);
                writer.WriteEndObject();
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Writes one tool call as an object with all three properties, even when a value is null;
        /// both converters call it for each element of a tool_calls array.
        /// </summary>
        public static void SerializeToolCall(JsonWriter writer, ChatToolCall instance)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("id");
            writer.WriteValue(instance.Id);

            writer.WritePropertyName("tool_name");
            writer.WriteValue(instance.ToolName);

            writer.WritePropertyName("tool_arguments");
            writer.WriteValue(instance.ToolArguments);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Returns null for a JSON null token; otherwise it iterates the object's children as
        /// JProperty and keeps matched values as text, so a missing property leaves its argument
        /// null and a non-string value such as 5 arrives as "5".
        /// </summary>
        public static ChatToolCall? DeserializeToolCall(JToken jpart)
        {
            if (jpart.Type != JTokenType.Null)
            {
                string? id = null;
                string? name = null;
                string? arguments = null;

                foreach (JProperty jproperty in jpart.Children())
                {
                    if (StringComparer.InvariantCultureIgnoreCase.Compare("id", jproperty.Name) == 0)
                    {
                        id = jproperty.Value!.ToString();
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("tool_name", jproperty.Name) == 0)
                    {
                        name = jproperty.Value!.ToString();
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("tool_arguments", jproperty.Name) == 0)
                    {
                        arguments = jproperty.Value!.ToString();
                    }
                }

                return new ChatToolCall(id, name, arguments);
            }

            return null;
        }

        /// <summary>
        /// Expects the usage JProperty from ReadJson: Values() steps into the object it holds and
        /// yields its properties. Missing or non-integer entries stay 0, e.g.
        /// {"input":12,"output":"x"} gives input 12, output 0, total 0; total is taken as written,
        /// never computed from the other two.
        /// </summary>
        public static ChatTokenUsage? DeserializeUsage(JToken jpart)
        {
            if (jpart.Type != JTokenType.Null)
            {
                int input = 0, output = 0, total = 0;

                foreach (JProperty jvalue in jpart.Values())
                {
                    if (StringComparer.InvariantCultureIgnoreCase.Compare("input", jvalue.Name) == 0
                        && int.TryParse(jvalue.Value!.ToString(), out int intValue))
                    {
                        input = intValue;
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("output", jvalue.Name) == 0
                         && int.TryParse(jvalue.Value!.ToString(), out intValue))
                    {
                        output = intValue;
                    }
                    else if (StringComparer.InvariantCultureIgnoreCase.Compare("total", jvalue.Name) == 0
                        && int.TryParse(jvalue.Value!.ToString(), out intValue))
                    {
                        total = intValue;
                    }
                }

                return new ChatTokenUsage(input, output, total);
            }

            return null;
        }
    }
}
