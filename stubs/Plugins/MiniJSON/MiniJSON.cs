// Stand-in for the MiniJSON script (old jsonDecode/jsonEncode API): objects are Hashtables, arrays ArrayLists,
// numbers doubles; parsing and writing are done by Newtonsoft.Json's reader and writer.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

public class MiniJSON
{
    /// <summary>Parses JSON text; returns null when the text is not valid JSON.</summary>
    public static object jsonDecode(string json)
    {
        if (json == null)
            return null;
        try
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                if (!reader.Read())
                    return null;
                object value = ReadValue(reader);
                if (reader.Read())
                    return null;
                return value;
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>Writes Hashtables/dictionaries, lists, strings, numbers, bools and null as JSON text; null if a value has no JSON form.</summary>
    public static string jsonEncode(object json)
    {
        StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
        using (JsonTextWriter writer = new JsonTextWriter(text))
        {
            if (!WriteValue(writer, json))
                return null;
        }
        return text.ToString();
    }

    static object ReadValue(JsonTextReader reader)
    {
        switch (reader.TokenType)
        {
            case JsonToken.StartObject:
                Hashtable table = new Hashtable();
                while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                {
                    string key = (string)reader.Value;
                    reader.Read();
                    table[key] = ReadValue(reader);
                }
                return table;
            case JsonToken.StartArray:
                ArrayList list = new ArrayList();
                while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    list.Add(ReadValue(reader));
                return list;
            case JsonToken.Integer:
            case JsonToken.Float:
                return Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
            case JsonToken.String:
            case JsonToken.Boolean:
                return reader.Value;
            case JsonToken.Null:
                return null;
            default:
                throw new JsonReaderException("Unexpected token " + reader.TokenType);
        }
    }

    static bool WriteValue(JsonTextWriter writer, object value)
    {
        if (value == null) { writer.WriteNull(); return true; }
        if (value is string s) { writer.WriteValue(s); return true; }
        if (value is bool b) { writer.WriteValue(b); return true; }
        if (value is char c) { writer.WriteValue(c.ToString()); return true; }
        if (value is IDictionary dict)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in dict)
            {
                writer.WritePropertyName(entry.Key.ToString());
                if (!WriteValue(writer, entry.Value)) return false;
            }
            writer.WriteEndObject();
            return true;
        }
        if (value is IEnumerable items)
        {
            writer.WriteStartArray();
            foreach (object item in items)
                if (!WriteValue(writer, item)) return false;
            writer.WriteEndArray();
            return true;
        }
        if (value is IConvertible number && !(value is DateTime))
        {
            writer.WriteValue(Convert.ToDouble(number, CultureInfo.InvariantCulture));
            return true;
        }
        return false;
    }
}
