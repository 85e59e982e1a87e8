/*
 * Turns an exception and its chain of inner exceptions into nested JSON text for error reports.
 * SerializeToJson builds an anonymous model for each exception, holding its message, type name,
 * formatted stack frames and the inner exception under io, and writes it with Json.NET. Any
 * failure during that is caught and returned as a plain message string instead. FormatFrame
 * renders each frame as a readable signature, with file and line when they can be found.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using Newtonsoft.Json;

namespace ErrorReporting
{
    internal static class ExceptionSerializer
    {
        public static string SerializeToJson(System.Exception exception)
        {
            try
            {
                StringWriter writer = new StringWriter();
                JsonSerializer.Create(new JsonSerializerSettings()).Serialize(writer, CreateModel(exception));
                return writer.ToString();
            }
            catch (System.Exception ex)
            {
                // Keeps the caller from failing when serialization throws; the report then carries
                // this text in place of JSON.
                return "Error during serialize the " + exception.GetType().Name + " exception to JSON. " + ex.Message;
            }
        }

        private static object CreateModel(System.Exception exception)
        {
            // Recurses through InnerException, so a chain of three exceptions yields three nested
            // objects, the innermost having io set to null.
            return exception != null
                ? new
                {
                    message = exception.Message,
                    type = exception.GetType().Name,
                    exceptionMethodFrames = FormatFrames(GetFrames(exception)),
                    io = CreateModel(exception.InnerException)
                }
                : null;
        }

        private static string[] FormatFrames(IEnumerable<StackFrame> frames)
        {
            return frames.Select(frame => FormatFrame(frame)).ToArray();
        }

        private static IEnumerable<StackFrame> GetFrames(System.Exception exception)
        {
            // Passing true asks for file and line information; GetFrames can return null, which
            // becomes an empty sequence here.
            IEnumerable<StackFrame> frames = new StackTrace(exception, true).GetFrames();
            return frames ?? Enumerable.Empty<StackFrame>();
        }

        private static string FormatFrame(StackFrame frame)
        {
            MethodBase method = frame.GetMethod();
            if (method == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder(64);
            if (method.DeclaringType != null)
            {
                // FullName marks nested types with '+', so replacing it gives names such as
                // Outer.Inner.Method.
                builder.Append(method.DeclaringType.FullName.Replace('+', '.')).Append('.');
            }

            builder.Append(method.Name);
            if (method is MethodInfo methodInfo && methodInfo.IsGenericMethod)
            {
                builder.Append('[');
                foreach (Type type in methodInfo.GetGenericArguments())
                {
                    builder.Append(type.Name).Append(',');
                }

                // Overwrites the trailing comma, so type arguments Int32 and String give
                // Method[Int32,String].
                builder[builder.Length - 1] = ']';
            }

            builder.Append('(');
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length; ++i)
            {
                ParameterInfo parameter = parameters[i];
                if (parameter.ParameterType == null)
                {
                    builder.Append("<UnknownType>");
                }
                else
                {
                    builder.Append(parameter.ParameterType.Name);
                }

                builder.Append(' ').Append(parameter.Name);
                if (i + 1 < parameters.Length)
                {
                    builder.Append(',').Append(' ');
                }
            }

            builder.Append(')');
            if (frame.GetILOffset() != -1)
            {
                string fileName = null;
                try
                {
                    fileName = frame.GetFileName();
                }
                catch (SecurityException)
                {
                }

                if (fileName != null)
                {
                    builder.Append(string.Format(" in {0} : line {1}", fileName, frame.GetFileLineNumber()));
                }
            }

            return builder.ToString();
        }
    }
}
