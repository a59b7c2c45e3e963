using SpriteEditor.Domain.Settings;
using System.Text.Json.Serialization;

namespace SpriteEditor.Windows
{
    [JsonSerializable(typeof(EditorSettings))]
    public partial class SqJsonContext : JsonSerializerContext
    {
    }
}
