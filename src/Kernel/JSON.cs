/*
 * Shares one Newtonsoft.Json settings object between serialize and deserialize, so createObj must
 * run first; before it, settings is null and the library defaults write no $type at all.
 * TypeNameHandling.Auto adds $type only where a value's runtime type differs from the type its
 * member declares.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Kernel
{
    // сериализация сообщений клиента и сервера; интерфейсные поля переносят свой тип ($type), только из Kernel
    public static class JSON
    {
        private static JsonSerializerSettings settings;

        private class KernelTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A $type that names any other assembly, or names none so that assemblyName is
                // null, fails the whole deserialize call with JsonSerializationException.
                if (assemblyName != typeof(JSON).Assembly.GetName().Name)
                {
                    throw new JsonSerializationException("Тип не из Kernel: " + typeName + ", " + assemblyName);
                }
                return base.BindToType(assemblyName, typeName);
            }
        }

        public static void createObj()
        {
            settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new KernelTypesBinder() };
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
