/*
 * Describes two settings types to System.Text.Json through typed delegates instead of reflection.
 * The first is an editor-session record with eighteen Int32, Boolean and string members. The
 * second is a shortcut record that holds two enum-keyed dictionaries. For each type, a property
 * initializer builds an array of property metadata with static getters and setters, which the
 * library uses to read JSON into instances, while a serialize handler writes the object straight
 * to a Utf8JsonWriter in a fixed member order. The shortcut type is reached through a cached
 * JsonTypeInfo property whose factory wires the constructor, the property initializer and the
 * handler together.
 */
using System;
using System.CodeDom.Compiler;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;
using System.Windows.Forms;
using SpriteEditor.Domain.Settings;

#nullable disable

namespace SpriteEditor.Windows
{
    public partial class SqJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the metadata for the EditorSettingsSession members. For each member it fills a
        /// JsonPropertyInfoValues record and hands it to JsonMetadataServices.CreatePropertyInfo
        /// with the options the type is being resolved against. Each getter and setter casts the
        /// untyped object to EditorSettingsSession, so passing any other type throws
        /// InvalidCastException. A new array with new JsonPropertyInfo objects is built on every
        /// call.
        /// </summary>
        private static JsonPropertyInfo[] EditorSettingsSessionPropInit(JsonSerializerOptions options)
        {
            // The length must equal the number of entries filled below. To add a member, raise
            // this count, fill the next index and add a matching write in
            // EditorSettingsSessionSerializeHandler. A count that is too small throws
            // IndexOutOfRangeException, and one that is too large leaves trailing null slots.
            var properties = new JsonPropertyInfo[18];

            // A null Converter and NumberHandling mean no member-level override, so the Int32
            // converter and number handling come from the options. With JsonPropertyName null, the
            // JSON name is taken from PropertyName, so the C# member name is the key unless a
            // naming policy in the options changes it.
            var info0 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasW,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasW = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasW",
                JsonPropertyName = null
            };

            // The index sets where this member sits in the returned array, and entries are placed
            // in ascending index order with no gaps.
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasH,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasH = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasH",
                JsonPropertyName = null
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            // GridVisible is the only Boolean member; every other non-string member of the session
            // is Int32.
            var info2 = new JsonPropertyInfoValues<System.Boolean>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridVisible,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridVisible = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GridVisible",
                JsonPropertyName = null
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            var info3 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridW,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridW = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GridW",
                JsonPropertyName = null
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            var info4 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridH,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridH = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GridH",
                JsonPropertyName = null
            };

            properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);

            // String members can be null: the getter may return null and the setter receives null
            // when the JSON value is null. The Int32 members cannot hold null, so a JSON null for
            // one of them makes deserialization throw a JsonException.
            var info5 = new JsonPropertyInfoValues<System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedDirectoryPath,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedDirectoryPath = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LastSavedDirectoryPath",
                JsonPropertyName = null
            };

            properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);

            // LastSavedImgSeqSeparator is a string rather than a char, so a separator of any
            // length, including empty, is stored and read back unchanged.
            var info6 = new JsonPropertyInfoValues<System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedImgSeqSeparator,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedImgSeqSeparator = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LastSavedImgSeqSeparator",
                JsonPropertyName = null
            };

            properties[6] = JsonMetadataServices.CreatePropertyInfo(options, info6);

            // LastSavedImgSeqZeroPadding and LastSavedImgSeqStartIndex, the next entry, are plain
            // Int32 values with no range check here, so negative or zero values round-trip as
            // written.
            var info7 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedImgSeqZeroPadding,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedImgSeqZeroPadding = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LastSavedImgSeqZeroPadding",
                JsonPropertyName = null
            };

            properties[7] = JsonMetadataServices.CreatePropertyInfo(options, info7);

            var info8 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedImgSeqStartIndex,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LastSavedImgSeqStartIndex = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LastSavedImgSeqStartIndex",
                JsonPropertyName = null
            };

            properties[8] = JsonMetadataServices.CreatePropertyInfo(options, info8);

            // CanvasResizeX, CanvasResizeY and CanvasResizeAnchor occupy indices 9 to 11. The grid
            // resize pair follows at 12 and 13.
            var info9 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasResizeX,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasResizeX = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasResizeX",
                JsonPropertyName = null
            };

            properties[9] = JsonMetadataServices.CreatePropertyInfo(options, info9);

            var info10 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasResizeY,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasResizeY = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasResizeY",
                JsonPropertyName = null
            };

            properties[10] = JsonMetadataServices.CreatePropertyInfo(options, info10);

            // CanvasResizeAnchor is stored as free text rather than an enum, so any string value,
            // including one the editor does not recognise, is read and written without validation
            // here.
            var info11 = new JsonPropertyInfoValues<System.String>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasResizeAnchor,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).CanvasResizeAnchor = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasResizeAnchor",
                JsonPropertyName = null
            };

            properties[11] = JsonMetadataServices.CreatePropertyInfo(options, info11);

            var info12 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridResizeX,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridResizeX = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GridResizeX",
                JsonPropertyName = null
            };

            properties[12] = JsonMetadataServices.CreatePropertyInfo(options, info12);

            var info13 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridResizeY,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).GridResizeY = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GridResizeY",
                JsonPropertyName = null
            };

            properties[13] = JsonMetadataServices.CreatePropertyInfo(options, info13);

            // ShiftColorX and ShiftColorY sit at indices 14 and 15, and the LayoutSettings pair
            // takes the final two slots.
            var info14 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).ShiftColorX,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).ShiftColorX = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ShiftColorX",
                JsonPropertyName = null
            };

            properties[14] = JsonMetadataServices.CreatePropertyInfo(options, info14);

            var info15 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).ShiftColorY,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).ShiftColorY = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ShiftColorY",
                JsonPropertyName = null
            };

            properties[15] = JsonMetadataServices.CreatePropertyInfo(options, info15);

            var info16 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LayoutSettingsX,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LayoutSettingsX = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LayoutSettingsX",
                JsonPropertyName = null
            };

            properties[16] = JsonMetadataServices.CreatePropertyInfo(options, info16);

            var info17 = new JsonPropertyInfoValues<System.Int32>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsSession),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LayoutSettingsY,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsSession)obj).LayoutSettingsY = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LayoutSettingsY",
                JsonPropertyName = null
            };

            // Index 17 is the last slot, one below the array length of 18.
            properties[17] = JsonMetadataServices.CreatePropertyInfo(options, info17);

            return properties;
        }

        /// <summary>
        /// Writes an EditorSettingsSession in one pass without consulting the property metadata,
        /// using the PropName_ values as the member names. Because it bypasses the metadata, any
        /// change to the members, their names or their order must be made here as well as in
        /// EditorSettingsSessionPropInit. Otherwise the two write paths produce different JSON.
        /// </summary>
        private void EditorSettingsSessionSerializeHandler(Utf8JsonWriter writer, EditorSettingsSession value)
        {
            // A null session is written as the JSON literal null rather than an empty object. The
            // return comes before WriteStartObject, which keeps the writer's nesting balanced.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            // Each Int32 is written as a bare JSON number, so a CanvasW of 64 goes out as 64, not
            // as the string "64". The order here mirrors indices 0 to 17 of the metadata array.
            writer.WriteNumber(PropName_CanvasW, value.CanvasW);
            writer.WriteNumber(PropName_CanvasH, value.CanvasH);
            // Written as the JSON literal true or false.
            writer.WriteBoolean(PropName_GridVisible, value.GridVisible);
            writer.WriteNumber(PropName_GridW, value.GridW);
            writer.WriteNumber(PropName_GridH, value.GridH);
            // WriteString writes the JSON literal null when the string is null, so an unset path
            // is kept as null rather than dropped or turned into an empty string.
            writer.WriteString(PropName_LastSavedDirectoryPath, value.LastSavedDirectoryPath);
            writer.WriteString(PropName_LastSavedImgSeqSeparator, value.LastSavedImgSeqSeparator);
            writer.WriteNumber(PropName_LastSavedImgSeqZeroPadding, value.LastSavedImgSeqZeroPadding);
            writer.WriteNumber(PropName_LastSavedImgSeqStartIndex, value.LastSavedImgSeqStartIndex);
            writer.WriteNumber(PropName_CanvasResizeX, value.CanvasResizeX);
            writer.WriteNumber(PropName_CanvasResizeY, value.CanvasResizeY);
            // The anchor is written as text exactly as held, with no mapping to or from any enum.
            writer.WriteString(PropName_CanvasResizeAnchor, value.CanvasResizeAnchor);
            writer.WriteNumber(PropName_GridResizeX, value.GridResizeX);
            writer.WriteNumber(PropName_GridResizeY, value.GridResizeY);
            writer.WriteNumber(PropName_ShiftColorX, value.ShiftColorX);
            writer.WriteNumber(PropName_ShiftColorY, value.ShiftColorY);
            writer.WriteNumber(PropName_LayoutSettingsX, value.LayoutSettingsX);
            // Last member, matching index 17 of the metadata array.
            writer.WriteNumber(PropName_LayoutSettingsY, value.LayoutSettingsY);

            // Closes the object opened above. The only early return happens before
            // WriteStartObject, so start and end always pair.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Resolves the shortcut type through Options on first access and stores it in
        /// _EditorSettingsShortcut, so later reads return the same instance without another lookup.
        /// The cast holds because the info is requested for exactly EditorSettingsShortcut. The ??=
        /// takes no lock, so two threads reading it at the same moment may each do the lookup, and
        /// the last assignment is kept.
        /// </summary>
        public JsonTypeInfo<EditorSettingsShortcut> EditorSettingsShortcut => _EditorSettingsShortcut ??= (JsonTypeInfo<EditorSettingsShortcut>)Options.GetTypeInfo(typeof(EditorSettingsShortcut));

        /// <summary>
        /// Produces the type info for EditorSettingsShortcut. When
        /// TryGetTypeInfoForRuntimeCustomConverter returns true, its jsonTypeInfo is used as is,
        /// and no object metadata is built here.
        /// </summary>
        private JsonTypeInfo<SpriteEditor.Domain.Settings.EditorSettingsShortcut> Create_EditorSettingsShortcut(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<SpriteEditor.Domain.Settings.EditorSettingsShortcut>(options, out JsonTypeInfo<SpriteEditor.Domain.Settings.EditorSettingsShortcut> jsonTypeInfo))
            {
                // Describes how to create and fill the object. Reading uses a parameterless
                // constructor, with no parameterized constructor and no constructor-parameter
                // metadata. Writing uses EditorSettingsShortcutSerializeHandler.
                var objectInfo = new JsonObjectInfoValues<SpriteEditor.Domain.Settings.EditorSettingsShortcut>
                {
                    ObjectCreator = static () => new SpriteEditor.Domain.Settings.EditorSettingsShortcut(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => EditorSettingsShortcutPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = EditorSettingsShortcutSerializeHandler
                };

                // Combines the object values with the options into the typed JsonTypeInfo.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<SpriteEditor.Domain.Settings.EditorSettingsShortcut>(options, objectInfo);
                // Null means the type sets no number handling of its own, leaving the options'
                // setting in force.
                jsonTypeInfo.NumberHandling = null;
            }

            // Assigned on both branches, including the custom-converter one, so every info
            // returned here records this context as its resolver.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Builds metadata for the two dictionary members of EditorSettingsShortcut in the same
        /// pattern as the session members. How the dictionaries' keys and values are formatted
        /// comes from the type info the options resolve for each dictionary type.
        /// </summary>
        private static JsonPropertyInfo[] EditorSettingsShortcutPropInit(JsonSerializerOptions options)
        {
            // Two entries: Commands at index 0 and Tools at index 1.
            var properties = new JsonPropertyInfo[2];

            // Commands maps a Windows Forms Keys value to a string, so each key has at most one
            // command string. The setter assigns a whole dictionary, so under the default replace
            // handling a read swaps in the dictionary built from JSON instead of merging into an
            // existing one.
            var info0 = new JsonPropertyInfoValues<System.Collections.Generic.Dictionary<Keys, System.String>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsShortcut),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsShortcut)obj).Commands,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsShortcut)obj).Commands = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Commands",
                JsonPropertyName = null
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            // Tools maps the other way, from a Tools value to a Keys value. Each tool has at most
            // one key here, while one key may appear against several tools.
            var info1 = new JsonPropertyInfoValues<System.Collections.Generic.Dictionary<Tools, Keys>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(SpriteEditor.Domain.Settings.EditorSettingsShortcut),
                Converter = null,
                Getter = static obj => ((SpriteEditor.Domain.Settings.EditorSettingsShortcut)obj).Tools,
                Setter = static (obj, value) => ((SpriteEditor.Domain.Settings.EditorSettingsShortcut)obj).Tools = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Tools",
                JsonPropertyName = null
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            return properties;
        }

        /// <summary>
        /// Writes a shortcut object by naming each member and then handing the dictionary to
        /// JsonSerializer with the DictionaryKeysString or DictionaryToolsKeys type info. The
        /// formatting of keys and values follows those infos rather than anything written in this
        /// method.
        /// </summary>
        private void EditorSettingsShortcutSerializeHandler(Utf8JsonWriter writer, SpriteEditor.Domain.Settings.EditorSettingsShortcut value)
        {
            // Same null rule as the session handler: a null shortcut becomes the JSON literal null
            // and no object is opened.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();

            // The name and the Serialize call must stay paired and in this order. The name opens
            // the member, and the value written by the next call completes it.
            writer.WritePropertyName(PropName_Commands);
            // A null Commands dictionary is written as the JSON literal null through this call,
            // since there is no null check before it.
            JsonSerializer.Serialize(writer, value.Commands, DictionaryKeysString);
            writer.WritePropertyName(PropName_Tools);
            // Tools uses its own type info because its key and value types differ from those of
            // Commands.
            JsonSerializer.Serialize(writer, value.Tools, DictionaryToolsKeys);

            // Closes the object after both members, so Commands always precedes Tools in the
            // output.
            writer.WriteEndObject();
        }
    }
}
