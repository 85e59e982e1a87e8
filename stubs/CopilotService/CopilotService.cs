// Stands in for the assistant's HTTP service (026's clients call it; the service is the maker's and
// can't be had). A plain local server on the base address it is given (a setting, e.g.
// http://127.0.0.1:<port>/): login, logout, check-license and query-tokens always refuse, as a
// sign-in and licence service with no licences would; the chat endpoints (plain and streamed as
// server-sent events), web and doc search, moderation, summarization, naming and feedback answer
// from the request itself. Admin endpoints are not served.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class CopilotService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public CopilotService(string baseAddress)
        {
            this.BaseAddress = baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/";
            this.listener.Prefixes.Add(this.BaseAddress);
        }

        public string BaseAddress { get; }

        public void Start()
        {
            this.listener.Start();
            Task.Run(async () =>
            {
                while (this.listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await this.listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => this.Serve(context));
                }
            });
        }

        public void Dispose()
        {
            if (this.listener.IsListening)
                this.listener.Stop();
            this.listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                JObject request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    var body = reader.ReadToEnd();
                    request = body.Length > 0 ? JObject.Parse(body) : new JObject();
                }
                switch (context.Request.Url.AbsolutePath.TrimEnd('/'))
                {
                    case "/api/v1/login":
                    case "/api/v1/logout":
                    case "/api/v1/check-license":
                    case "/api/v1/chat/query-tokens":
                        // Problem details, as the service sends for a licence it does not accept.
                        WriteJson(response, 400, new JObject { ["title"] = "License check failed", ["status"] = 400,
                            ["detail"] = $"ER-001: License number '{Value(request, "LicenseNumber")}' is not valid." },
                            "application/problem+json");
                        break;
                    case "/api/v1/chat/completions":
                        WriteJson(response, 200, new JObject { ["Completion"] = Complete(request) });
                        break;
                    case "/api/v1/chat/completions/stream":
                        Stream(response, Complete(request));
                        break;
                    case "/api/v1/chat/moderations":
                        // No classifier here: nothing is flagged.
                        WriteJson(response, 200, new JObject { ["Flagged"] = false });
                        break;
                    case "/api/v1/chat/summarizations":
                        WriteJson(response, 200, new JObject { ["Summary"] = string.Join(" ", Messages(request).Select(Text)) });
                        break;
                    case "/api/v1/chat/name":
                        var words = Messages(request).Select(Text).FirstOrDefault(t => t.Length > 0) ?? string.Empty;
                        WriteText(response, 200, string.Join(" ", words.Split(' ').Take(5)), "text/plain");
                        break;
                    case "/api/v1/chat/feedbacks":
                        response.StatusCode = 204;
                        break;
                    case "/api/v1/requests/web-search":
                    case "/api/v1/requests/doc-search":
                        var query = Value(request, "Query");
                        var product = Value(request, "Product");
                        WriteJson(response, 200, new JObject { ["Items"] = new JArray(new JObject {
                            ["Title"] = product == null ? query : product + ": " + query, ["Link"] = null, ["Snippet"] = query }) });
                        break;
                    default:
                        response.StatusCode = 404;
                        break;
                }
            }
            catch (Exception ex) when (ex is JsonException || ex is HttpListenerException || ex is IOException)
            {
                response.StatusCode = 400;
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Asks for the first offered tool, with the user's words as its argument, while no tool
        /// result is in the messages; else answers with a text made from the last message.
        /// </summary>
        private static JObject Complete(JObject request)
        {
            var messages = Messages(request).ToList();
            var tools = request.GetValue("Tools", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray();
            var completion = new JObject { ["role"] = "Assistant", ["model"] = Value(request, "Assistant") };
            if (tools.Count > 0 && !messages.Any(m => Role(m) == "Tool"))
            {
                var user = messages.LastOrDefault(m => Role(m) == "User");
                completion["finish_reason"] = "ToolCalls";
                completion["tool_calls"] = new JArray(new JObject { ["id"] = "call_" + messages.Count,
                    ["tool_name"] = Value((JObject)tools[0], "Name"), ["tool_arguments"] = user == null ? string.Empty : Text(user) });
            }
            else
            {
                var last = messages.LastOrDefault();
                completion["finish_reason"] = "Stop";
                completion["content"] = last == null ? string.Empty : $"{Role(last)}: {Text(last)}";
            }
            return completion;
        }

        /// <summary>
        /// Sends the completion as server-sent events: the text word by word or each tool call,
        /// then the finish reason.
        /// </summary>
        private static void Stream(HttpListenerResponse response, JObject completion)
        {
            response.StatusCode = 200;
            response.ContentType = "text/event-stream";
            response.SendChunked = true;
            var updates = new List<JObject>();
            foreach (var word in Regex.Split((string)completion["content"] ?? string.Empty, @"(?<= )"))
                if (word.Length > 0)
                    updates.Add(new JObject { ["content"] = word });
            var index = 0;
            foreach (JObject call in completion["tool_calls"] as JArray ?? new JArray())
            {
                call["index"] = index++;
                updates.Add(new JObject { ["tool_calls"] = new JArray(call) });
            }
            updates.Add(new JObject { ["model"] = completion["model"], ["finish_reason"] = completion["finish_reason"] });
            foreach (var update in updates)
            {
                var data = Encoding.UTF8.GetBytes("data: " + new JObject { ["Update"] = update }.ToString(Formatting.None) + "\n\n");
                response.OutputStream.Write(data, 0, data.Length);
                response.OutputStream.Flush();
            }
        }

        private static IEnumerable<JObject> Messages(JObject request)
        {
            return (request.GetValue("Messages", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray()).OfType<JObject>();
        }

        private static string Role(JObject message) => Value(message, "role");

        /// <summary>
        /// The content is a string or an array of parts, whose texts are joined.
        /// </summary>
        private static string Text(JObject message)
        {
            var content = message.GetValue("content", StringComparison.OrdinalIgnoreCase);
            if (content is JArray parts)
                return string.Concat(parts.OfType<JObject>().Select(p => Value(p, "text")));
            return content?.Type == JTokenType.String ? (string)content : string.Empty;
        }

        private static string Value(JObject item, string name)
        {
            var value = item.GetValue(name, StringComparison.OrdinalIgnoreCase);
            return value == null || value.Type == JTokenType.Null ? null : value.ToString();
        }

        private static void WriteJson(HttpListenerResponse response, int status, JObject body, string contentType = "application/json")
        {
            WriteText(response, status, body.ToString(Formatting.None), contentType);
        }

        private static void WriteText(HttpListenerResponse response, int status, string text, string contentType)
        {
            var data = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType + "; charset=utf-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }
    }
}
