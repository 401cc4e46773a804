/*
 * Extension methods that move between objects, JSON text, JSON nodes and DataTables. The typed
 * serialize and deserialize helpers share one static options object unless the caller passes their
 * own. ToTable goes through Newtonsoft.Json, so the shared options have no effect on it. The node
 * helpers turn null text into an empty object or array instead of returning null.
 */
using System.Collections.Generic;
using System.Data;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Unicode;
namespace Jalrano.AdminApplication.Json
{
    public static class JsonExtend
    {
        /// <summary>
        /// Shared default settings: camelCase property names, indented output, null properties
        /// omitted on write, trailing commas accepted, numbers read from quoted strings and also
        /// written as strings, and dates handled by DateTimeJsonConverter.
        /// </summary>
        public  static JsonSerializerOptions JsonSerializerOptions = new JsonSerializerOptions
        {
            AllowTrailingCommas = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.WriteAsString,
            Converters = {new DateTimeJsonConverter() },

        };
        /// <summary>
        /// 对象转Json
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns></returns>
        public static string ToJson(this object obj, JsonSerializerOptions options = null)
        {
            // A null options argument falls back to the shared settings, so output is camelCase
            // and numbers come out as strings.
            if (options == null)
            {
                return JsonSerializer.Serialize(obj, JsonSerializerOptions);
            }
            else
            {
                return JsonSerializer.Serialize(obj, options);
            }

        }
        /// <summary>
        /// 字符串转对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static T ToObject<T>(this string Json, JsonSerializerOptions options = null)
        {
            if (options == null)
            {
                return JsonSerializer.Deserialize<T>(Json, JsonSerializerOptions);
            }
            else
            {
                return JsonSerializer.Deserialize<T>(Json, options);
            }
        }
        /// <summary>
        /// 字符串转对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static List<T> ToList<T>(this string Json, JsonSerializerOptions options = null)
        {
            if (options == null)
            {
                // The text must hold a JSON array; each element is deserialized as T.
                return JsonSerializer.Deserialize<List<T>>(Json, JsonSerializerOptions);
            }
            else
            {
                return JsonSerializer.Deserialize<List<T>>(Json, options);
            }
        }
        /// <summary>
        /// 字符串转DataTable
        /// </summary>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static DataTable ToTable(this string Json)
        {
            if (Json != null)
            {
                // Uses Newtonsoft.Json, so the shared System.Text.Json options do not apply here.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(Json);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 字符串转JsonNode
        /// </summary>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static System.Text.Json.Nodes.JsonNode ToJObject(this string Json)
        {
            if (Json != null)
            {
                return System.Text.Json.Nodes.JsonNode.Parse(Json);
            }
            else
            {
                // Null text yields an empty JSON object instead of null, so callers can index it
                // directly.
                return System.Text.Json.Nodes.JsonNode.Parse("{}");
            }
        }
        /// <summary>
        /// 字符串转JsonArray
        /// </summary>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static JsonArray ToJArray(this string Json)
        {
            // Null text yields an empty array; text that parses to a non-array node fails the cast
            // with InvalidCastException.
            return (JsonArray)(Json == null ? System.Text.Json.Nodes.JsonNode.Parse("[]") : System.Text.Json.Nodes.JsonNode.Parse(Json));
        }
    }
}
