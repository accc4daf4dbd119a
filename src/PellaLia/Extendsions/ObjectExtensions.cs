/*
 * Adds a ToJson extension to any object. It serializes with Json.NET and camel-case property
 * names, so Title is written as title.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace PellaLia.Extendsions
{
    public static class ObjectExtensions
    {
        public static string ToJson(this object value)
        {
            // New settings are built on every call.
            var jsonSetting = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.SerializeObject(value, jsonSetting);
        }
    }
}
