using Newtonsoft.Json;

namespace Kernel
{
    // сериализация сообщений клиента и сервера; интерфейсные поля переносят свой тип ($type)
    public static class JSON
    {
        private static JsonSerializerSettings settings;

        public static void createObj()
        {
            settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
        }

        public static string serialize(object value)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        public static T deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, settings);
        }
    }
}
