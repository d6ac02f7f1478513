/*
 * Reads JSON text into a tree of JsonList and JsonItem and writes such a tree back to text.
 * ParseJsonSub scans one character at a time from an opening bracket, collecting text until a
 * comma or the matching closing bracket. It calls itself for each nested container, passing pos by
 * reference, so the caller resumes just past the nested closing bracket. Numbers, true, false and
 * null are kept as their raw text with type Numeric. Serialize and WriteJsonSub walk the same
 * tree, choosing brackets and escaping text through escapeString.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// One value node. Name is the object key and stays empty for array elements. Value holds raw
    /// text, an unescaped string or a nested JsonList.
    /// </summary>
    public class JsonItem
    {
        public string Name = "";
        public object Value = "";
        public JsonItemType Type = JsonItemType.Null;

        /// <summary>
        /// Value must be a JsonList or the cast throws, and the lookup goes through JsonList's
        /// trimmed-name index. The result is a fresh item without a Name. A nested list comes back
        /// typed Object even if it was an array, and any other value comes back typed String, raw
        /// Numeric text included.
        /// </summary>
        public JsonItem this[string index]
        {
            get
            {
                object target = ((JsonList)this.Value)[index].Value;
                if (target.GetType() == typeof(JsonList))
                {
                    return new JsonItem()
                    {
                        Type = JsonItemType.Object,
                        Value = target
                    };
                }
                return new JsonItem() { Value = target, Type = JsonItemType.String };
            }
        }
    }

    /// <summary>
    /// An ordered list of items plus a name-to-position index, so object members can be found by
    /// key without a scan.
    /// </summary>
    public class JsonList : List<JsonItem>
    {
        /// <summary>
        /// Only Add fills this map. Items put in through base List methods such as Insert or
        /// AddRange, or through a List&lt;JsonItem&gt; reference, are not indexed.
        /// </summary>
        Dictionary<string, int> _objectIndex = new Dictionary<string, int>();

        /// <summary>
        /// This hides List.Add and stores Count-1 after appending. Parsed keys can carry whitespace
        /// from before their opening quote, so the name is trimmed for the index. A second item
        /// whose trimmed name matches an earlier one makes Dictionary.Add throw after base.Add has
        /// already appended it.
        /// </summary>
        new public void Add(JsonItem value)
        {
            base.Add(value);
            if (value.Name != "")
            {
                this._objectIndex.Add(value.Name.Trim(), this.Count - 1);
            }
        }

        public bool ContainsKey(string index)
        {
            return this._objectIndex.ContainsKey(index);
        }

        new public JsonItem this[string index]
        {
            get
            {
                // A missing key throws KeyNotFoundException from the dictionary. The key must be
                // given without surrounding whitespace.
                return base[this._objectIndex[index]];
            }
        }

        public override string ToString()
        {
            return Json.Serialize(this);
        }
    }

    public class Json
    {
        /// <summary>
        /// This is a linear scan that compares Name exactly and untrimmed, returning the first
        /// match or null. Unlike the string indexer, it will not find a key that was parsed with
        /// leading whitespace.
        /// </summary>
        public static JsonItem GetObjectItem(JsonList jil, string index)
        {
            foreach (JsonItem ji in jil)
            {
                if (ji.Name == index)
                {
                    return ji;
                }
            }
            return null;
        }

        #region デシリアライズ

        public static JsonList ParseTwitterJsonFile(string fileName)
        {
            // The file is opened read-only and the stream is disposed once parsing returns.
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return (ParseTwitterJson(fs));
            }
        }

        public static JsonList ParseTwitterJson(string json)
        {
            return (parseTwitterJson(json));
        }

        public static JsonList ParseTwitterJson(Stream data)
        {
            // The stream must support Length. Its bytes are decoded as UTF-8, without a leading BOM.
            var buffer = new byte[data.Length];
            data.Read(buffer, 0, buffer.Length);
            return (parseTwitterJson(Encoding.UTF8.GetString(buffer).TrimStart('\uFEFF')));
        }

        /// <summary>
        /// Twitterから返されたJSONだけをパースできます。
        /// </summary>
        /// <param name="data">解析するべきJSONデータ文字列</param>
        /// <returns></returns>
        private static JsonList parseTwitterJson(string data)
        {
            // Only these exact strings are caught here; ParseJsonSub gives the same empty list for
            // any other empty container.
            if (data == "{}" || data == "[]")
            {
                return new JsonList();
            }
            // Scanning starts at index 0, so the text must begin with [ or {. With leading
            // whitespace no end marker is set, the scan runs to the end of the data and the result
            // is typed String.
            int i = 0;
            return (JsonList)ParseJsonSub(data, ref i).Value;
        }

        /// <summary>
        /// Twitterから返されたJSONをパースする際に内部で再帰して使われる
        /// </summary>
        /// <param name="data">解析するべきJSONデータ文字列</param>
        /// <param name="pos">解析開始位置</param>
        /// <returns></returns>
        private static JsonItem ParseJsonSub(string data, ref int pos)
        {
            string endMarker = "";
            // Any other first character leaves endMarker empty, so only the end of the data stops
            // the loop. Substring throws if pos is already past the end.
            switch (data.Substring(pos, 1))
            {
                case "[":
                    endMarker = "]";
                    break;
                case "{":
                    endMarker = "}";
                    break;
            }
            pos++;
            bool inString = false;
            bool inEscape = false;
            bool skipflg = false;
            JsonItem currentItem = new JsonItem();
            JsonList currentJsonList = new JsonList();
            // Holds either the text collected so far or a nested JsonList returned by recursion.
            object current = "";
            string objectKey = "";
            // Numeric is the starting type and means unquoted raw text until a quote or bracket
            // changes it.
            JsonItemType jiType = JsonItemType.Numeric;

            // skipflg is set only together with break, so the loop ends on the end marker or at
            // the end of the data.
            while (pos < data.Length && !skipflg)
            {
                string delimChar = data.Substring(pos, 1);
                if (!inString && !inEscape)
                {
                    // The end marker is tested before pos++, so pos is left on the closing
                    // bracket. The calling level's own pos++ then steps past it.
                    if (delimChar == endMarker)
                    {
                        skipflg = true;
                        break;
                    }
                    switch (delimChar)
                    {
                        case ":":
                            // The collected text is the key. Its quotes are already gone because
                            // quote characters are never appended. The type is reset so the value
                            // starts out as raw text.
                            objectKey = Regex.Unescape((string)current);
                            jiType = JsonItemType.Numeric;
                            current = "";
                            break;
                        case "\\":
                            inEscape = true;
                            break;
                        case "[":
                            // Recursion returns with pos on the nested closing bracket, and
                            // current becomes the nested JsonList. The default branch then refuses
                            // to append to it.
                            current = ParseJsonSub(data, ref pos).Value;
                            jiType = JsonItemType.Array;
                            break;
                        case "{":
                            current = ParseJsonSub(data, ref pos).Value;
                            jiType = JsonItemType.Object;
                            break;
                        case "\"":
                            jiType = JsonItemType.String;
                            inString = true;
                            break;
                        case ",":
                            if (jiType == JsonItemType.String)
                            {
                                try
                                {
                                    current = Regex.Unescape((string)current);
                                    currentItem.Value = current;
                                }
                                catch
                                {
                                    currentItem.Value = current;
                                }
                            }
                            else
                            {
                                currentItem.Value = current;
                            }
                            currentItem.Name = objectKey;
                            currentItem.Type = jiType;
                            // The finished item is appended, and a fresh item and empty buffer
                            // start the next element. objectKey is left as it is until the next
                            // colon replaces it.
                            currentJsonList.Add(currentItem);
                            currentItem = null;
                            currentItem = new JsonItem();
                            current = "";
                            break;
                        default:
                            // Whitespace after a nested container must not turn it into text.
                            if (!(current is JsonList))
                            {
                                // Whitespace, digits and the letters of true, false and null all
                                // collect here as raw text.
                                current = (current ?? "").ToString() + delimChar;
                            }
                            break;
                    }
                }
                else if (inEscape)
                {
                    // Inside a string, \" reduces to the bare quote. Other escapes, \\ included, keep
                    // their backslash for the Regex.Unescape pass.
                    if (delimChar =="\"")
                    {
                        current = (current ?? "").ToString() + delimChar;
                    }
                    else
                    {
                        current = (current ?? "").ToString() + "\\" + delimChar;
                    }
                    inEscape = false;
                }
                else
                {
                    // Inside a string every character except backslash and quote is kept verbatim.
                    // A quote ends the string, but the item is finished only at the next comma or
                    // end marker.
                    switch (delimChar)
                    {
                        case "\\":
                            inEscape = true;
                            break;
                        case "\"":
                            inString = false;
                            break;
                        default:
                            current = (current ?? "").ToString() + delimChar;
                            break;
                    }
                }
                // This is the only place pos advances within this level. Nested levels advance it
                // through the shared ref.
                pos++;
            }

            // The pending item is appended unless the container was empty: [] or { } yields an
            // empty list, and [1,2] yields two items.
            if (jiType == JsonItemType.String)
            {
                // Unlike the comma case there is no try here, so a sequence Regex.Unescape rejects
                // in a container's last string throws out of the parse.
                currentItem.Value = Regex.Unescape((string)current);
            }
            else
            {
                currentItem.Value = current;
            }
            currentItem.Name = objectKey;
            currentItem.Type = jiType;
            if (jiType != JsonItemType.Numeric || current.ToString().Trim() != "")
            {
                currentJsonList.Add(currentItem);
            }
            currentItem = null;
            currentItem = new JsonItem();
            current = "";

            var retItem = new JsonItem();
            retItem.Value = currentJsonList;
            // The container's own type comes from the bracket it started with.
            if (endMarker == "}")
            {
                retItem.Type = JsonItemType.Object;
            }
            else if (endMarker == "]")
            {
                retItem.Type = JsonItemType.Array;
            }
            else
            {
                retItem.Type = JsonItemType.String;
            }
            return retItem;
        }

        #endregion

        #region シリアライズ

        /// <summary>
        /// Object or array form is chosen only by whether the first item has a Name. An empty list
        /// writes nothing at all, not {} or [].
        /// </summary>
        public static string Serialize(JsonList data)
        {
            bool isTop = true;
            StringWriter sw = new StringWriter();
            string endOp = "";

            if (data.Count > 0)
            {
                if (data[0].Name != "")
                {
                    sw.Write("{");
                    endOp = "}";
                }
                else
                {
                    sw.Write("[");
                    endOp = "]";
                }
            }

            foreach (JsonItem target in data)
            {
                // A comma goes before every item except the first.
                if (!isTop)
                {
                    sw.Write(",");
                }
                else
                {
                    isTop = false;
                }
                // Nested containers write their key here, and WriteJsonSub supplies the brackets
                // and contents.
                if (target.Type == JsonItemType.Object)
                {
                    if (target.Name != "")
                    {
                        sw.Write("\"" + escapeString(target.Name) + "\":");
                    }
                    WriteJsonSub(ref sw, target);
                }
                else if (target.Type == JsonItemType.Array)
                {
                    if (target.Name != "")
                    {
                        sw.Write("\"" + escapeString(target.Name) + "\":");
                    }
                    WriteJsonSub(ref sw, target);
                }
                else if (target.Type == JsonItemType.String)
                {
                    // String values are quoted and escaped, and a non-string Value becomes ""
                    // through the as-cast.
                    sw.Write((target.Name != "" ? "\"" + escapeString(target.Name) + "\":" : "") + "\"" + escapeString(target.Value as string) + "\"");
                }
                else
                {
                    // Non-string values become empty text through the as-cast and escapeString's
                    // null handling. Array elements have no name and are written bare.
                    sw.Write((target.Name != "" ? "\"" + escapeString(target.Name) + "\":" : "") + escapeString(target.Value as string));
                }
            }

            if (data.Count > 0)
            {
                sw.Write(endOp);
            }

            string retv = sw.ToString();
            sw.Close();
            return retv;
        }

        /// <summary>
        /// StreamWriter(path) creates or overwrites the file, writing UTF-8 without a BOM.
        /// </summary>
        public static void WriteJson(string fileName, JsonList data)
        {
            using (System.IO.StreamWriter sw = new StreamWriter(fileName))
            {
                sw.Write(Serialize(data));
                sw.Close();
            }
        }

        /// <summary>
        /// Unlike Serialize, this takes brackets from the item's Type, so an empty nested list
        /// still writes [] or {}. Value must be a JsonList, or the foreach throws on the null from
        /// the as-cast.
        /// </summary>
        private static void WriteJsonSub(ref StringWriter sw, JsonItem target)
        {
            if (target.Type == JsonItemType.Array)
            {
                sw.Write("[");
            }
            else if (target.Type == JsonItemType.Object)
            {
                sw.Write("{");
            }
            bool isTop = true;
            foreach (JsonItem t in (target.Value as JsonList))
            {
                if (!isTop)
                {
                    sw.Write(",");
                }
                else
                {
                    isTop = false;
                }
                // Nested items recurse with the same writer, so all output lands in one buffer in
                // document order.
                if (t.Type == JsonItemType.Object)
                {
                    if (t.Name != "")
                    {
                        sw.Write("\"" + escapeString(t.Name) + "\":");
                    }
                    WriteJsonSub(ref sw, t);
                }
                else if (t.Type == JsonItemType.Array)
                {
                    if (t.Name != "")
                    {
                        sw.Write("\"" + escapeString(t.Name) + "\":");
                    }
                    WriteJsonSub(ref sw, t);
                }
                else if (t.Name != "")
                {
                    // A named scalar is quoted only when its type is String. Numeric raw text is
                    // written bare, whitespace included.
                    sw.Write("\"" + escapeString(t.Name) + "\":" + (t.Type == JsonItemType.String ? "\"" + escapeString(t.Value as string) + "\"" : escapeString(t.Value as string)));
                }
                else
                {
                    sw.Write(t.Type == JsonItemType.String ? "\"" + escapeString(t.Value as string) + "\"" : escapeString(t.Value as string));
                }
            }
            if (target.Type == JsonItemType.Array)
            {
                sw.Write("]");
            }
            else if (target.Type == JsonItemType.Object)
            {
                sw.Write("}");
            }
        }
        #endregion

        private static string escapeString(string value)
        {
            if (value == null)
            {
                return "";
            }

            // Backslash, quote, slash, line breaks, tab, < and > are escaped. For example, a"/b
            // becomes a\"\/b.
            return value.Replace(@"\", @"\\").Replace(@"""", @"\""").Replace("/", @"\/").Replace("\n", @"\n").Replace("\r", @"\r").Replace("\t", @"\t").Replace("<", @"\u003C").Replace(">", @"\u003E");
        }
    }
}
