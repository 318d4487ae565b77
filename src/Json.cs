/*
 * Converts JSON text into fsData trees by reading it with Newtonsoft's JToken and walking the
 * tokens in ToData, and turns values back into text. Typed parsing and most generation go straight
 * through JsonConvert. Only a Dictionary<string, fsData> is written by fsData's own ToString,
 * which is how NetworkClient builds its request lines.
 */
using System.Collections.Generic;
using System.IO;
using FullSerializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zi
{
    /// <summary>
    /// JSON text to and from fsData values and plain classes.
    /// </summary>
    public static class Json
    {
        public static fsData Parse(string json)
        {
            // The reader is disposed by the using. Text that isn't valid JSON throws from
            // JToken.ReadFrom and reaches the caller, as in NetworkClient.Receive, which catches
            // it.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                // Strings stay strings (no dates) and fractions are read as doubles.
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                return ToData(JToken.ReadFrom(reader));
            }
        }

        /// <summary>
        /// Goes straight to JsonConvert with its default settings and never builds an fsData.
        /// </summary>
        public static T Parse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string Generate<T>(T value)
        {
            object boxed = value;
            // JsonConvert knows nothing of fsData, so a dictionary of them is written by
            // fsData.ToString instead.
            if (boxed is Dictionary<string, fsData>)
            {
                return new fsData((Dictionary<string, fsData>)boxed).ToString();
            }
            return JsonConvert.SerializeObject(value);
        }

        static fsData ToData(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, fsData> dic = new Dictionary<string, fsData>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        dic[property.Name] = ToData(property.Value);
                    }
                    return new fsData(dic);
                case JTokenType.Array:
                    List<fsData> list = new List<fsData>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(ToData(item));
                    }
                    return new fsData(list);
                case JTokenType.Integer:
                    // Integers stay long and fractions stay double, so a value read here answers
                    // IsInt64 for 3 but not for 3.0.
                    return new fsData((long)token);
                case JTokenType.Float:
                    return new fsData((double)token);
                case JTokenType.Boolean:
                    return new fsData((bool)token);
                case JTokenType.String:
                    return new fsData((string)token);
                default:
                    // Null, and any token kind not handled above, gives the null fsData.
                    return new fsData();
            }
        }
    }
}
