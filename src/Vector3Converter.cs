/*
 * Writes a Vector3 to JSON as {"x":..,"y":..,"z":..} and reads it back, so the save does not
 * follow the vector's computed properties.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class Vector3Converter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(Vector3);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var v = (Vector3)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(v.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v.y);
        writer.WritePropertyName("z");
        writer.WriteValue(v.z);
        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A JSON null reads back as the zero vector, because a Vector3 cannot be null.
        if (reader.TokenType == JsonToken.Null)
            return Vector3.zero;
        var o = JObject.Load(reader);
        // Only x, y and z are taken from the loaded object, and anything else in it is ignored.
        // For example {"x":1,"y":2} reads back as (1, 2, 0), since a missing key counts as 0.
        return new Vector3(Read(o, "x"), Read(o, "y"), Read(o, "z"));
    }

    private static float Read(JObject o, string name)
    {
        // The lookup ignores case, so a save written with "X", "Y" and "Z" keys reads the same.
        var token = o.GetValue(name, StringComparison.OrdinalIgnoreCase);
        return token != null ? token.Value<float>() : 0f;
    }
}
