// Stand-in for the fastJSON library that the SDK embeds; it hands the work on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalneVan.fastJSON
{
    public class JSON
    {
        public static readonly JSON Instance = new JSON();

        /// <summary>
        /// An object comes back as a dictionary, an array as a list, a value as itself.
        /// </summary>
        public object Parse(string json)
        {
            return ToPlain(JToken.Parse(json));
        }

        public string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private static object ToPlain(JToken token)
        {
            var obj = token as JObject;
            if (obj != null) return obj.Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
            var array = token as JArray;
            if (array != null) return array.Select(ToPlain).ToList();
            return ((JValue) token).Value;
        }
    }
}
