namespace SpriteEditor
{
    /// <summary>
    /// Toolsの文字列名
    /// </summary>
    internal class ToolNames
    {
        /// <summary>
        /// ツールのString管理辞書
        /// </summary>
        static Dictionary<Tools, string> tool2str;
        static Dictionary<string, Tools> str2tool;
        /// <summary>
        /// 初期化
        /// </summary>
        static ToolNames()
        {
            tool2str = new Dictionary<Tools, string>();
            str2tool = new Dictionary<string, Tools>();
            // GetValues and GetNames both list members in the same order, so Zip pairs each value
            // with its own name.
            foreach ((Tools tool, string name) in Enum.GetValues(typeof(Tools)).Cast<Tools>().Zip(Enum.GetNames(typeof(Tools))))
            {
                // Dictionary.Add throws on a duplicate key. If two Tools members share a value,
                // this static constructor fails and the class becomes unusable.
                tool2str.Add(tool, name);
                str2tool.Add(name, tool);
            }
        }
        /// <summary>
        /// 文字列名の取得
        /// </summary>
        public static string GetString(Tools tool)
        {
            // Values with no entry map to the text "none".
            if (tool2str.ContainsKey(tool)) { return tool2str[tool]; }
            return "none";
        }

        /// <summary>
        /// 文字列名からToolの取得
        /// </summary>
        public static Tools GetTool(string name)
        {
            // Lookup is case-sensitive. An unknown name falls back to Tools.None.
            if (str2tool.ContainsKey(name)) { return str2tool[name]; }
            return Tools.None;
        }

        /// <summary>
        /// ツールリストを返す
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<Tools> GetAllTools()
        {
            return tool2str.Keys;
        }

        /// <summary>
        /// ツールリストを返す
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<Tools> GetAllStrings()
        {
            return tool2str.Keys;
        }
    }

}
