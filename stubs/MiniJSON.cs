// Stand-in for the third-party MiniJSON: decodes to Hashtable, ArrayList, string, double, bool or null
// and encodes them back, handing the work on to System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
    // Returns null when the text is not JSON.
    public static object jsonDecode(string json)
    {
        if (json == null)
        {
            return null;
        }
        try
        {
            // JsonDocument.Parse allows at most 64 levels of nesting by default, so deeper text
            // throws a JsonException and decodes to null in this stub, while MiniJSON's own parser
            // sets no such limit.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Decode(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static string jsonEncode(object json)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Encode(writer, json);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    private static object Decode(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    table[p.Name] = Decode(p.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Decode(item));
                }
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

    private static void Encode(Utf8JsonWriter writer, object value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
        }
        else if (value is string s)
        {
            writer.WriteStringValue(s);
        }
        else if (value is bool b)
        {
            writer.WriteBooleanValue(b);
        }
        else if (value is IDictionary dict)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in dict)
            {
                writer.WritePropertyName(entry.Key.ToString());
                Encode(writer, entry.Value);
            }
            writer.WriteEndObject();
        }
        else if (value is IList list)
        {
            writer.WriteStartArray();
            foreach (object item in list)
            {
                Encode(writer, item);
            }
            writer.WriteEndArray();
        }
        else if (value is double d)
        {
            writer.WriteNumberValue(d);
        }
        else if (value is float f)
        {
            writer.WriteNumberValue(f);
        }
        else if (value is decimal m)
        {
            writer.WriteNumberValue(m);
        }
        else if (value is ulong u)
        {
            writer.WriteNumberValue(u);
        }
        else if (value is int || value is long || value is short || value is sbyte || value is byte || value is ushort || value is uint)
        {
            writer.WriteNumberValue(Convert.ToInt64(value));
        }
        else
        {
            writer.WriteStringValue(value.ToString());
        }
    }
}
