// Stand-in for JsonFx's JsonReader (the Facebook profile DTO is read with it); it hands on to
// Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public partial class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
