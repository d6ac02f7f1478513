/*
 * A List<T> that reads and writes itself as JSON through JsonUtility, so T must be serializable by
 * DataContractJsonSerializer. The static methods build new lists, and the instance methods
 * serialize this one.
 */
using System.Collections.Generic;

namespace Common
{
    public class JsonSerializableList<T> : List<T>
    {
        public static JsonSerializableList<T> DeserializeJson(string json)
        {
            return JsonUtility.JsonDeserialize<JsonSerializableList<T>>(json);
        }

        public string JsonSerialize()
        {
            return JsonUtility.JsonSerialize<JsonSerializableList<T>>(this);
        }

        public static JsonSerializableList<T> ReadJsonFile(string fileName)
        {
            return JsonUtility.JsonFileRead<JsonSerializableList<T>>(fileName);
        }

        public void WriteJsonFile(string fileName)
        {
            JsonUtility.JsonFileWrite<JsonSerializableList<T>>(this, fileName);
        }
    }
}
