/*
 * Makes System.Text.Json write DateTime values as "yyyy-MM-dd HH:mm:ss" text, dropping fractions
 * and any offset, and read them back.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Jalrano.AdminApplication.Json
{
    /// <summary>
    /// 时间格式转换（yyyy-MM-dd HH:mm:ss）
    /// </summary>
    public class DateTimeJsonConverter : JsonConverter<DateTime>
    {
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Parsing accepts any invariant-culture date text, not just the written pattern; a
            // token that is not a string throws.
            return DateTime.Parse(reader.GetString(), CultureInfo.InvariantCulture);
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }
    }
}
