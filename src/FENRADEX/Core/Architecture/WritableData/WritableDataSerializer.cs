/*
 * Turns writable data into JSON and back, with the fields that Unity would serialize.
 */
using Newtonsoft.Json;

namespace FENRADEX.Core.Architecture.WritableData
{
    public static class WritableDataSerializer
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldContractResolver(),
            // Lists that a field starts with are replaced, not added to.
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented
        };

        public static string ToJson(object data)
        {
            return JsonConvert.SerializeObject(data, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
