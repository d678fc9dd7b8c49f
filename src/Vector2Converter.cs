/*
 * Writes a Vector2 to JSON as {"x":..,"y":..} and reads it back, so the save does not follow the
 * vector's computed properties.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class Vector2Converter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(Vector2);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var v = (Vector2)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(v.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v.y);
        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A JSON null reads back as Vector2.zero, not null, because a Vector2 is a value type and
        // has no null to return.
        if (reader.TokenType == JsonToken.Null)
            return Vector2.zero;
        // The whole object is loaded and only x and y are taken from it, so any other property
        // stored beside them is ignored.
        var o = JObject.Load(reader);
        return new Vector2(Read(o, "x"), Read(o, "y"));
    }

    private static float Read(JObject o, string name)
    {
        // Keys match in any case, so "X" is read like "x". A missing key gives 0: for example
        // {"x":2} reads back as (2, 0).
        var token = o.GetValue(name, StringComparison.OrdinalIgnoreCase);
        return token != null ? token.Value<float>() : 0f;
    }
}
