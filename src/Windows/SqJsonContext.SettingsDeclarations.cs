using System.Drawing.Drawing2D;
using System.Text.Json.Serialization;

//Changing any existing properties' names or types WILL break previous settings for people.
//Try not to change these at all, and only add new options, and remember to add it to the JsonSerializable!
namespace SpriteEditor.Windows
{
    [JsonSerializable(typeof(SpriteEditor.Domain.Settings.EditorSettings))]
    [JsonSerializable(typeof(SpriteEditor.Domain.Settings.EditorSettingsSpriteAnimation))]
    [JsonSerializable(typeof(SpriteEditor.Domain.Settings.EditorSettingsToolOptions))]
    [JsonSerializable(typeof(EditorSettingsLayout))]
    public partial class SqJsonContext : JsonSerializerContext
    {
    }
}
