/*
 * Describes four settings types (main, main window, palette and session) to System.Text.Json so
 * they can be read and written without reflection. Each public JsonTypeInfo property resolves its
 * type once through Options.GetTypeInfo and keeps the result in a backing field for later calls.
 * The Create_ methods first ask for a type info built around a custom converter. Only when none is
 * found do they assemble object metadata from a parameterless creator, a property initializer and
 * a direct serialize handler. The property initializers and the serialize handlers list the same
 * members in the same order, so a member added to one must be added to the other.
 */
namespace SpriteEditor.Windows;

using SpriteEditor.Domain.Settings;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

#pragma warning disable CS8669
#pragma warning disable CS8714
#pragma warning disable IDE0073
#pragma warning disable IDE1006

public partial class SqJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    /// <summary>
    /// Builds one descriptor per EditorSettingsMain member, each pairing a JSON name with a typed
    /// getter and setter. A reader uses these to fill a new instance by name. The options passed in
    /// are the ones that were captured when the type info was built.
    /// </summary>
    private static JsonPropertyInfo[] EditorSettingsMainPropInit(JsonSerializerOptions options)
    {
        // Version is bound by its CLR name, because JsonPropertyName is null. The name still goes
        // through any naming policy set on the options. The ! in the setter only quiets
        // nullability analysis, so a JSON null is stored as null.
        var info0 = new JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMain),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMain)obj).Version,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMain)obj).Version = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Version",
            JsonPropertyName = null
        };

        // Language follows the same pattern: a string member named by its CLR name, with no
        // converter of its own and no ignore condition.
        var info1 = new JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMain),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMain)obj).Language,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMain)obj).Language = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Language",
            JsonPropertyName = null
        };

        // Theme is the third string member. It has no custom converter, so the options' string
        // handling applies.
        var info2 = new JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMain),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMain)obj).Theme,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMain)obj).Theme = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Theme",
            JsonPropertyName = null
        };

        // The array order sets the order of the properties in the metadata: Version, Language,
        // then Theme.
        return [
            JsonMetadataServices.CreatePropertyInfo<string?>(options, info0),
            JsonMetadataServices.CreatePropertyInfo<string?>(options, info1),
            JsonMetadataServices.CreatePropertyInfo<string?>(options, info2),
        ];
    }
    /// <summary>
    /// Writes an EditorSettingsMain straight to the writer as a flat object of three string
    /// members, without going through the property descriptors.
    /// </summary>
    private void EditorSettingsMainSerializeHandler(Utf8JsonWriter writer, global::SpriteEditor.Domain.Settings.EditorSettingsMain? value)
    {
        // A null instance becomes a JSON null literal rather than an empty object.
        if (value == null)
        {
            writer.WriteNullValue();
            return;
        }

        // The members are written in the same order as the descriptors in
        // EditorSettingsMainPropInit. The names come from the PropName_ fields, which are encoded
        // once and reused.
        writer.WriteStartObject();
        // If Version is null, WriteString writes a JSON null value under the name, so the member
        // still appears in the output.
        writer.WriteString(PropName_Version, value.Version);
        writer.WriteString(PropName_Language, value.Language);
        writer.WriteString(PropName_Theme, value.Theme);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Resolves the main window's type info once and caches it with ??=. Later reads return the
    /// cached instance without asking the options again.
    /// </summary>
    public JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow> EditorSettingsMainWindow => _EditorSettingsMainWindow ??= (JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow>)Options.GetTypeInfo(typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow));

    /// <summary>
    /// Returns the main window's type info for the given options. Either path ends by marking this
    /// context as the originating resolver.
    /// </summary>
    private JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow> Create_EditorSettingsMainWindow(JsonSerializerOptions options)
    {
        // When this call yields a type info, that result is used unchanged. The object metadata
        // below is then never built.
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow>(options, out JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow> jsonTypeInfo))
        {
            // Bundles how to create, describe and write the type. No constructor parameters are
            // declared, so reading always goes through the parameterless creator and then the
            // setters.
            var objectInfo = new JsonObjectInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow>
            {
                ObjectCreator = static () => new global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => EditorSettingsMainWindowPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                SerializeHandler = EditorSettingsMainWindowSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow>(options, objectInfo);
            // Null means this type sets no number handling of its own and follows the options'
            // setting.
            jsonTypeInfo.NumberHandling = null;
        }

        // This is set on both the custom-converter result and the built result, so either one
        // reports this context as its source.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
    /// <summary>
    /// Describes the five main window members: four int values for position and size, and one bool
    /// flag.
    /// </summary>
    private static JsonPropertyInfo[] EditorSettingsMainWindowPropInit(JsonSerializerOptions options)
    {
        // X is a plain int. Because NumberHandling is null, it is read and written as a JSON
        // number unless the options say otherwise.
        var info0 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).X,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).X = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "X",
            JsonPropertyName = null
        };

        // Y uses the same int binding as X, with no converter and no rename.
        var info1 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Y,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Y = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Y",
            JsonPropertyName = null
        };

        // Width is stored as written. Nothing here clamps it or rejects zero or negative values.
        var info2 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Width,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Width = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Width",
            JsonPropertyName = null
        };

        // Height is bound in the same way as Width and is not range checked either.
        var info3 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Height,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Height = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Height",
            JsonPropertyName = null
        };

        // Maximized is the one bool member, so it is declared with JsonPropertyInfoValues<bool>
        // rather than <int>.
        var info4 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Maximized,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow)obj).Maximized = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Maximized",
            JsonPropertyName = null
        };

        // The generic argument of each CreatePropertyInfo call must match the one on its values
        // object. The fifth entry is bool for that reason.
        return [
            JsonMetadataServices.CreatePropertyInfo<int>(options, info0),
            JsonMetadataServices.CreatePropertyInfo<int>(options, info1),
            JsonMetadataServices.CreatePropertyInfo<int>(options, info2),
            JsonMetadataServices.CreatePropertyInfo<int>(options, info3),
            JsonMetadataServices.CreatePropertyInfo<bool>(options, info4),
        ];
    }
    /// <summary>
    /// Writes the main window as one object. For X=10, Y=20, Width=800, Height=600 and
    /// Maximized=false, it emits the numbers 10, 20, 800 and 600 and then false, in that order.
    /// </summary>
    private void EditorSettingsMainWindowSerializeHandler(Utf8JsonWriter writer, global::SpriteEditor.Domain.Settings.EditorSettingsMainWindow? value)
    {
        if (value == null)
        {
            // A null window writes null in place of the object, so the caller's surrounding JSON
            // stays well formed.
            writer.WriteNullValue();
            return;
        }

        // Each WriteNumber or WriteBoolean call must sit between WriteStartObject and
        // WriteEndObject. The writer rejects named values outside an object.
        writer.WriteStartObject();
        writer.WriteNumber(PropName_X, value.X);
        writer.WriteNumber(PropName_Y, value.Y);
        writer.WriteNumber(PropName_Width, value.Width);
        writer.WriteNumber(PropName_Height, value.Height);
        // Maximized is written as a JSON true or false literal, not as a number.
        writer.WriteBoolean(PropName_Maximized, value.Maximized);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Resolves and caches the palette's type info, following the same pattern as the main window
    /// property.
    /// </summary>
    public JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsPalette> EditorSettingsPalette => _EditorSettingsPalette ??= (JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsPalette>)Options.GetTypeInfo(typeof(global::SpriteEditor.Domain.Settings.EditorSettingsPalette));

    /// <summary>
    /// Builds the palette's type info, falling back to object metadata when no custom converter
    /// applies. The steps match Create_EditorSettingsMainWindow.
    /// </summary>
    private JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsPalette> Create_EditorSettingsPalette(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::SpriteEditor.Domain.Settings.EditorSettingsPalette>(options, out JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsPalette> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsPalette>
            {
                // A palette is created empty and then filled by the setters. Members missing from
                // the JSON keep whatever the constructor assigned.
                ObjectCreator = static () => new global::SpriteEditor.Domain.Settings.EditorSettingsPalette(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => EditorSettingsPalettePropInit(options),
                ConstructorParameterMetadataInitializer = null,
                SerializeHandler = EditorSettingsPaletteSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::SpriteEditor.Domain.Settings.EditorSettingsPalette>(options, objectInfo);
            // Leaves the palette's number handling to the options, as for the main window.
            jsonTypeInfo.NumberHandling = null;
        }

        // Marks this context as the palette's source even when a custom converter produced the
        // type info.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
    /// <summary>
    /// Describes the palette's two string members and two int members. The array below keeps them
    /// in declaration order.
    /// </summary>
    private static JsonPropertyInfo[] EditorSettingsPalettePropInit(JsonSerializerOptions options)
    {
        // BgPatternA is a string read and written as given. Nothing here checks its format.
        var info0 = new JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsPalette),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).BgPatternA,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).BgPatternA = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "BgPatternA",
            JsonPropertyName = null
        };

        // BgPatternB pairs with BgPatternA and uses identical string handling.
        var info1 = new JsonPropertyInfoValues<string?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsPalette),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).BgPatternB,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).BgPatternB = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "BgPatternB",
            JsonPropertyName = null
        };

        // ChipW is an int with no range rule here, so any JSON integer that fits in an int is
        // accepted.
        var info2 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsPalette),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).ChipW,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).ChipW = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ChipW",
            JsonPropertyName = null
        };

        // ChipH is bound in the same way as ChipW.
        var info3 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsPalette),
            Converter = null,
            Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).ChipH,
            Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsPalette)obj).ChipH = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ChipH",
            JsonPropertyName = null
        };

        // The two string entries come first and the two int entries follow, which matches the
        // order used by the serialize handler.
        return [
            JsonMetadataServices.CreatePropertyInfo<string?>(options, info0),
            JsonMetadataServices.CreatePropertyInfo<string?>(options, info1),
            JsonMetadataServices.CreatePropertyInfo<int>(options, info2),
            JsonMetadataServices.CreatePropertyInfo<int>(options, info3),
        ];
    }
    /// <summary>
    /// Writes the palette as one object: the two pattern strings first, then the two chip sizes.
    /// </summary>
    private void EditorSettingsPaletteSerializeHandler(Utf8JsonWriter writer, global::SpriteEditor.Domain.Settings.EditorSettingsPalette? value)
    {
        if (value == null)
        {
            // A null palette writes a JSON null literal in place of the object.
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        // A null pattern string is written as a JSON null value under its name, not left out.
        writer.WriteString(PropName_BgPatternA, value.BgPatternA);
        writer.WriteString(PropName_BgPatternB, value.BgPatternB);
        // The chip sizes are written as JSON numbers in the same order as the descriptors: width
        // first, then height.
        writer.WriteNumber(PropName_ChipW, value.ChipW);
        writer.WriteNumber(PropName_ChipH, value.ChipH);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Resolves and caches the session's type info on first access, in the same way as the other
    /// settings properties.
    /// </summary>
    public JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsSession> EditorSettingsSession => _EditorSettingsSession ??= (JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsSession>)Options.GetTypeInfo(typeof(global::SpriteEditor.Domain.Settings.EditorSettingsSession));

    /// <summary>
    /// Builds the session's type info. Apart from the type it follows the same steps as the palette
    /// and main window versions.
    /// </summary>
    private JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsSession> Create_EditorSettingsSession(JsonSerializerOptions options)
    {
        if (!TryGetTypeInfoForRuntimeCustomConverter<global::SpriteEditor.Domain.Settings.EditorSettingsSession>(options, out JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsSession> jsonTypeInfo))
        {
            var objectInfo = new JsonObjectInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsSession>
            {
                // A session is made with its parameterless constructor and then filled through its
                // property setters.
                ObjectCreator = static () => new global::SpriteEditor.Domain.Settings.EditorSettingsSession(),
                ObjectWithParameterizedConstructorCreator = null,
                PropertyMetadataInitializer = _ => EditorSettingsSessionPropInit(options),
                ConstructorParameterMetadataInitializer = null,
                SerializeHandler = EditorSettingsSessionSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::SpriteEditor.Domain.Settings.EditorSettingsSession>(options, objectInfo);
            // Number handling for the session is also left to the options.
            jsonTypeInfo.NumberHandling = null;
        }

        // Marks this context as the session's source whichever path produced the type info.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }
}
