/*
 * Builds two lookup tables once, in the static constructor, between each Actions value and its
 * declared name, then answers lookups in either direction with a fallback instead of an exception.
 */
namespace SpriteEditor
{
    /// <summary>
    /// Actionsの文字列名
    /// </summary>
    internal class ActionNames
    {
        /// <summary>
        /// ツールのString管理辞書
        /// </summary>
        static Dictionary<Actions, string> act2str;
        /// <summary>
        /// Reverse table keyed by the exact enum name, so lookups are case-sensitive.
        /// </summary>
        static Dictionary<string, Actions> str2act;
        /// <summary>
        /// 初期化
        /// </summary>
        static ActionNames()
        {
            act2str = new Dictionary<Actions, string>();
            str2act = new Dictionary<string, Actions>();
            // GetValues and GetNames both list members in the same value order, so Zip pairs each
            // value with its own name.
            foreach ((Actions action, string name) in Enum.GetValues(typeof(Actions)).Cast<Actions>().Zip(Enum.GetNames(typeof(Actions))))
            {
                // If two members shared one value, Add would throw here on the repeated key.
                act2str.Add(action, name);
                str2act.Add(name, action);
            }
        }
        /// <summary>
        /// 文字列名の取得
        /// </summary>
        public static string GetString(Actions action)
        {
            if (act2str.ContainsKey(action)) { return act2str[action]; }
            // Unknown values map to the literal "none" rather than throwing.
            return "none";
        }
        /// <summary>
        /// 文字列名からActionの取得
        /// </summary>
        public static Actions GetAction(string name)
        {
            if (str2act.ContainsKey(name)) { return str2act[name]; }
            return Actions.none;
        }

        /// <summary>
        /// ツールリストを返す
        /// </summary>
        public static IEnumerable<Actions> GetAllActions()
        {
            return act2str.Keys;
        }

        /// <summary>
        /// ツールリストを返す
        /// </summary>
        public static IEnumerable<Actions> GetAllStrings()
        {
            return act2str.Keys;
        }
    }
}
