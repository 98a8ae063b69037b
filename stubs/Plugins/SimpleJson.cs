// Stand-in for SimpleJson (SimpleJson.SimpleJson.SerializeObject), writing the JSON with System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
	public static class SimpleJson
	{
		/// <summary>
		/// Writes an object's public fields and readable public properties by name, lists and arrays as
		/// arrays, string-keyed dictionaries as objects and other dictionaries as arrays of {Key, Value},
		/// enums as their number and DateTime as ISO 8601 text.
		/// </summary>
		public static string SerializeObject(object json)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				JsonWriterOptions options = new JsonWriterOptions();
				options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
				{
					Write(writer, json);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			if (value == null)
			{
				w.WriteNullValue();
				return;
			}
			Type type = value.GetType();
			if (value is string || value is char || value is Guid || value is Uri)
			{
				w.WriteStringValue(value.ToString());
			}
			else if (value is bool)
			{
				w.WriteBooleanValue((bool)value);
			}
			else if (value is DateTime)
			{
				// The DateTime is written as it stands, with its Kind deciding whether an offset,
				// a Z or nothing follows. SimpleJson turns it into UTC first.
				w.WriteStringValue((DateTime)value);
			}
			else if (type.IsEnum)
			{
				w.WriteNumberValue(Convert.ToInt64(value));
			}
			else if (value is float)
			{
				w.WriteNumberValue((float)value);
			}
			else if (value is double)
			{
				w.WriteNumberValue((double)value);
			}
			else if (value is decimal)
			{
				w.WriteNumberValue((decimal)value);
			}
			else if (value is ulong)
			{
				w.WriteNumberValue((ulong)value);
			}
			else if (type.IsPrimitive)
			{
				w.WriteNumberValue(Convert.ToInt64(value));
			}
			else if (value is IDictionary && IsStringKeyed(type))
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object item in (IEnumerable)value)
				{
					Write(w, item);
				}
				w.WriteEndArray();
			}
			else
			{
				w.WriteStartObject();
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					w.WritePropertyName(field.Name);
					Write(w, field.GetValue(value));
				}
				foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
				{
					if (property.GetGetMethod() == null || property.GetIndexParameters().Length > 0)
					{
						continue;
					}
					w.WritePropertyName(property.Name);
					Write(w, property.GetValue(value, null));
				}
				w.WriteEndObject();
			}
		}

		static bool IsStringKeyed(Type type)
		{
			foreach (Type i in type.GetInterfaces())
			{
				if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IDictionary<,>))
				{
					return i.GetGenericArguments()[0] == typeof(string);
				}
			}
			return true;
		}
	}
}
