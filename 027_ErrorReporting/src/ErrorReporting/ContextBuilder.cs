/*
 * Collects non-null objects and flattens their public properties into one name-to-value dictionary
 * for error context. Items are gathered by the constructors or by Add, which returns the builder
 * for chaining. ToDictionary then walks them in insertion order through TypeDescriptor.
 * Exceptions, whether passed to the exception constructor or found as property values, are turned
 * into JSON strings by ExceptionSerializer before they reach the dictionary.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ErrorReporting
{
    internal sealed class ContextBuilder
    {
        private readonly List<object> _items = new List<object>();

        public ContextBuilder(object data = null)
        {
            Add(data);
        }

        /// <summary>
        /// With serializeData true, data is replaced by one JSON string under contents, and the
        /// exception type name is added under type; otherwise data's own properties are kept as
        /// they are. In both cases the serialized exception is added last, under exception.
        /// </summary>
        public ContextBuilder(System.Exception exception, object data = null, bool serializeData = false)
        {
            if (serializeData)
            {
                if (data != null)
                {
                    string json = JsonConvert.SerializeObject(data);
                    Add(new
                    {
                        contents = json
                    });
                }

                if (exception != null)
                {
                    Add(new
                    {
                        type = exception.GetType().Name
                    });
                }
            }
            else
            {
                Add(data);
            }

            if (exception != null)
            {
                Add(new
                {
                    exception = ExceptionSerializer.SerializeToJson(exception)
                });
            }
        }

        public static Dictionary<string, object> BuildContext(params object[] objects)
        {
            ContextBuilder builder = new ContextBuilder();

            foreach (object item in objects)
            {
                builder.Add(item);
            }

            return builder.ToDictionary();
        }

        public ContextBuilder Add(object item)
        {
            if (item != null)
            {
                _items.Add(item);
            }

            return this;
        }

        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            foreach (object item in _items)
            {
                AddProperties(result, item);
            }

            return result;
        }

        private void AddProperties(Dictionary<string, object> result, object item)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(item))
            {
                object value = property.GetValue(item);
                // Dictionary.Add throws ArgumentException when two items share a property name, so
                // data that itself has an exception property collides with the key added by the
                // constructor.
                result.Add(property.Name, value is System.Exception ex
                    ? ExceptionSerializer.SerializeToJson(ex)
                    : value);
            }
        }
    }
}
