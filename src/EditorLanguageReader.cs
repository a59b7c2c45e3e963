/*
 * Holds a flat table of localized phrases and a System.Text.Json converter that fills it from one
 * JSON object of string values. Lookups never throw: a missing key comes back marked, so gaps in a
 * language file show up in the interface instead of breaking it. The converter only reads; writing
 * is rejected.
 */
using System.Text.Json.Serialization;
using System.Text.Json;

namespace SpriteEditor
{
    /// <summary>
    /// 言語リードクラス
    /// </summary>
    internal class EditorLanguageReader
    {
        private Dictionary<string, string> dictionary;

        public EditorLanguageReader() 
        {
            dictionary = new Dictionary<string, string>();
        }
        public EditorLanguageReader(Dictionary<string, string> dictionary) 
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// 指定したキーの語句を返す
        /// </summary>
        public string Get(string key)
        {
            if(dictionary.ContainsKey(key)) return dictionary[key];
            // Example: Get("save") with no such entry returns "#save".
            return "#" + key;
        }

        /// <summary>
        /// 指定したキーを持っているかを判別する
        /// </summary>
        public bool Contains(string key)
        {
            return dictionary.ContainsKey(key);
        }
    }

    /// <summary>
    /// JSONReaderを辞書型に変換するコンバーター
    /// </summary>
    internal class JsonConverterLanguageReader : JsonConverter<EditorLanguageReader>
    {
        public override EditorLanguageReader Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Reads tokens after the opening brace until the object's closing brace, collecting
            // each name and the value that follows it.
            while (reader.Read())
            {
                if(reader.TokenType == JsonTokenType.EndObject) break;

                if (reader.TokenType == JsonTokenType.PropertyName)
                {
                    string propertyName = reader.GetString()!;

                    // Moves onto the value; it must be a JSON string, since GetString throws for
                    // numbers, booleans or objects.
                    reader.Read();
                    // A property name repeated within one object makes Add throw, failing the
                    // whole deserialization.
                    dic.Add(propertyName.ToString(), reader.GetString()!);
                }
            }
            return new EditorLanguageReader(dic);
        }

        public override void Write(Utf8JsonWriter writer, EditorLanguageReader value, JsonSerializerOptions options)
        {
            // Language data is only ever read, so serializing a reader is refused.
            throw new NotSupportedException();
        }
    }
}
