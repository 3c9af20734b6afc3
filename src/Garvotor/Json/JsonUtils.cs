/*
 * Converts objects to and from JSON strings with Newtonsoft.Json, reusing pooled contexts so each
 * call does not build a new serializer and string buffer. Each public method takes a context from
 * GetContext, uses its serializer, and normally hands it back through ReturnSerializeContext,
 * which empties the buffer. A JsonSerializationException is logged and turned into a null or
 * default result instead of being rethrown. The pool is a plain static list with no locking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Assets.Scripts.Utils.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Garvotor.Json
{
    public class JsonUtils
    {
        /// <summary>
        /// Pairs one configured serializer with a writer chain over a single reusable
        /// StringBuilder, so ToJson output collects in that builder.
        /// </summary>
        private class SerializeContext
        {
            public readonly JsonSerializer Serializer;

            private readonly StringBuilder _stringBuilder;
            public readonly StringWriter StringWriter;
            public readonly JsonTextWriter JsonTextWriter;

            public SerializeContext()
            {
                _stringBuilder = new StringBuilder(1024);
                StringWriter = new StringWriter(_stringBuilder, CultureInfo.InvariantCulture);
                JsonTextWriter = new JsonTextWriter(StringWriter);
    
                var settings = new JsonSerializerSettings();
                var contractResolver = new DefaultContractResolver();
                // With false, the resolver honours [Serializable], so such types are written by
                // their fields rather than their public properties.
                contractResolver.IgnoreSerializableAttribute = false;
                // Makes Deserialize reject text after the root value; Populate does not apply this
                // setting, hence the manual check in FillObject.
                settings.CheckAdditionalContent = true;
                settings.ContractResolver = contractResolver;
    
                Serializer = JsonSerializer.CreateDefault(settings);
                // Serialize(JsonWriter, ...) uses the writer's own formatting, so the serializer's
                // setting is copied onto it here.
                JsonTextWriter.Formatting = Serializer.Formatting;
            }

            public void Reset()
            {
                // The StringWriter keeps writing into this same builder, so clearing its length
                // readies it for the next ToJson.
                _stringBuilder.Length = 0;
            }
        }

        private static readonly List<SerializeContext> serializeContexts = new List<SerializeContext>();

        /// <summary>
        /// The pool works last-in, first-out: the most recently returned context is reused, and an
        /// empty pool yields a new one.
        /// </summary>
        private static SerializeContext GetContext()
        {
            SerializeContext context;
            if (serializeContexts.Count == 0)
            {
                context = new SerializeContext();
            }
            else
            {
                context = serializeContexts[serializeContexts.Count-1];
                serializeContexts.RemoveAt(serializeContexts.Count-1);
            }

            return context;
        }

        private static void ReturnSerializeContext(SerializeContext context)
        {
            context.Reset();
            serializeContexts.Add(context);
        }

        public static string ToJson(object value)
        {
            var context = GetContext();
            // Set only after Serialize finishes, so a failed write keeps its context out of the
            // pool.
            var completed = false;
        
            try
            {
                context.Serializer.Serialize(context.JsonTextWriter, value);
                completed = true;
                // The string is copied out here, before the finally block resets the shared
                // buffer.
                return context.StringWriter.ToString();
            }
            catch (JsonSerializationException error)
            {
                // Only JsonSerializationException is caught; other exceptions propagate, and their
                // context is not pooled.
                DLog.Exception(error);
            }
            finally
            {
                // A writer left inside an unfinished value cannot be reused, so it is not pooled.
                if (completed)
                {
                    ReturnSerializeContext(context);
                }
            }

            return null;
        }

        public static T ToObject<T>(string json)
        {
            var context = GetContext();
            
            try
            {
                // Each call makes its own reader; the context only lends its serializer.
                var stringReader = new StringReader(json);
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    var result = (T)context.Serializer.Deserialize(jsonTextReader, typeof(T));
                    return result;
                }
            }
            catch (JsonSerializationException error)
            {
                DLog.Exception(error);
            }
            finally
            {
                ReturnSerializeContext(context);
            }

            // Reached only after a logged error: null for reference types, zero-like for value
            // types.
            return default(T);
        }

        public static void FillObject<T>(string json, T target)
        {
            var context = GetContext();

            try
            {
                var stringReader = new StringReader(json);
                using (JsonReader reader = new JsonTextReader(stringReader))
                {
                    // Fills members of the existing target instead of creating a new object.
                    context.Serializer.Populate(reader, target);
                    // Reads one more token to mimic CheckAdditionalContent: a trailing comment is
                    // allowed, while any other token is rejected.
                    if (reader.Read() && (reader.TokenType != JsonToken.Comment))
                    {
                        throw new JsonSerializationException(
                            "Additional text found in JSON string after finishing deserializing object.");
                    }
                }
            }
            catch (JsonSerializationException error)
            {
                DLog.Exception(error);
            }
            finally
            {
                ReturnSerializeContext(context);
            }
        }
    }
}
