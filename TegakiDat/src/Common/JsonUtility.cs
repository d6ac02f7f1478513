/*
 * Wraps DataContractJsonSerializer to turn objects into JSON strings or files and back, with UTF-8
 * as the text encoding. The file methods only add I/O around JsonSerialize and JsonDeserialize.
 * JsonDeserialize rewrites the text before handing it to the serializer.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    public class JsonUtility
    {
        public static string JsonSerialize<T>(T objectData)
        {
            // Uses the runtime type, not T, so derived members are written. A null argument
            // throws here.
            var serializer = new DataContractJsonSerializer(objectData.GetType());
            var memStream = new MemoryStream();
            serializer.WriteObject(memStream, objectData);

            // DataContractJsonSerializer writes UTF-8 by default, so the bytes are decoded the
            // same way.
            string retv = Encoding.UTF8.GetString(memStream.ToArray());
            memStream.Close();
            memStream.Dispose();
            return retv;
        }

        public static T JsonDeserialize<T>(string s)
        {
            // Every CR and LF is removed, including any inside string values.
            string result = s.Replace("\r", "").Replace("\n", "");

            // A backslash right before "," that follows any other character becomes four
            // backslashes, so the quote then closes the string. For example, x\"," becomes
            // x\\\\",".
            result = Regex.Replace(result, @"([^\\])\\"",""", @"$1\\\\"",""");

            var serializer = new DataContractJsonSerializer(typeof(T));
            var memStream = new MemoryStream(Encoding.UTF8.GetBytes(result));
            var retv = (T)serializer.ReadObject(memStream);
            memStream.Close();
            memStream.Dispose();
            return retv;
        }

        public static void JsonFileWrite<T>(T objectData, string fileName)
        {
            var outStr = JsonSerialize<T>(objectData);
            using (var writer = new StreamWriter(fileName))
            {
                writer.Write(outStr);
                writer.Flush();
                writer.Close();
            }
        }

        public static T JsonFileRead<T>(string fileName)
        {
            // The whole file is read as UTF-8 text before deserializing, so its size is bounded by
            // memory.
            var reader = new StreamReader(fileName, Encoding.UTF8);
            var jsonData = reader.ReadToEnd();
            reader.Close();
            reader.Dispose();

            return JsonDeserialize<T>(jsonData);
        }
    }
}
