// Stands in for MiniJSON, the small JSON reader and writer (Hashtable/ArrayList flavour).
// Decoding gives Hashtable, ArrayList, string, double, bool or null; the work is done by System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJSON
{
	// null when the text is not JSON.
	public static object JsonDecode(string json)
	{
		if (json == null)
			return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Read(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject())
				table[p.Name] = Read(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(Read(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	public static string JsonEncode(object json)
	{
		MemoryStream stream = new MemoryStream();
		JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
			Write(writer, json);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		if (value == null)
			w.WriteNullValue();
		else if (value is string || value is char)
			w.WriteStringValue(value.ToString());
		else if (value is bool)
			w.WriteBooleanValue((bool)value);
		else if (value is float)
			w.WriteNumberValue((float)value);
		else if (value is double)
			w.WriteNumberValue((double)value);
		else if (value is decimal)
			w.WriteNumberValue((decimal)value);
		else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long)
			w.WriteNumberValue(Convert.ToInt64(value));
		else if (value is ulong)
			w.WriteNumberValue((ulong)value);
		else if (value is IDictionary)
		{
			w.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
		}
		else if (value is IList)
		{
			w.WriteStartArray();
			foreach (object item in (IList)value)
				Write(w, item);
			w.WriteEndArray();
		}
		else
			w.WriteStringValue(value.ToString());
	}
}
