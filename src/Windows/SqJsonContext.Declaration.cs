using System.Text.Json.Serialization;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Windows;

[JsonSerializable(typeof(EditorSettings))]
public partial class SqJsonContext : JsonSerializerContext;
