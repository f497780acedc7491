/*
 * Lets Json.NET read and write Firestore Timestamp values as ISO 8601 UTC date strings.
 */
using Google.Cloud.Firestore;
using Newtonsoft.Json;
using System;

namespace ZalbeRel.DataSync
{
    public class TimestampJSONConverter : JsonConverter<Timestamp>
    {
        public override Timestamp ReadJson(JsonReader reader, Type objectType, Timestamp existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The DateTime is converted to UTC first, because Timestamp.FromDateTime only accepts
            // UTC values.
            return Timestamp.FromDateTime(serializer.Deserialize<DateTime>(reader).ToUniversalTime());
        }

        public override void WriteJson(JsonWriter writer, Timestamp value, JsonSerializer serializer)
        {
            // JsonConvert.ToString returns the quoted date, so the raw write still produces a JSON
            // string.
            writer.WriteRawValue(JsonConvert.ToString(value.ToDateTime(), DateFormatHandling.IsoDateFormat, DateTimeZoneHandling.Utc));
        }
    }
}
