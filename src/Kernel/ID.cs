/*
 * Builds and splits object names of the form Type~Guid: getNewId joins type and id with '~', and
 * getIdInfo splits on every '~', keeping part 0 as Type and part 1, when present, as Guid.
 */
using System;
using System.Collections.Generic;

namespace Kernel
{
    // идентификаторы объектов сцены: "Type~Guid"
    public static class ID
    {
        public const char separator = '~';
        public static Guid dummyGuid;

        public static void createObj()
        {
            dummyGuid = Guid.Empty;
        }

        public static string getNewId(string type, string id)
        {
            return type + separator + id;
        }

        /// <summary>
        /// getIdInfo("Figure") has no Guid key, and in "a~b~c" the part "c" is dropped.
        /// </summary>
        public static Dictionary<string, string> getIdInfo(string name)
        {
            var idInfo = new Dictionary<string, string>();
            string[] parts = name.Split(separator);
            idInfo["Type"] = parts[0];
            if (parts.Length > 1) { idInfo["Guid"] = parts[1]; }
            return idInfo;
        }
    }
}
