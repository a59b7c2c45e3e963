using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
namespace SpriteEditor.Windows
{
    [GeneratedCode("System.Text.Json.SourceGeneration", "8.0.12.41914")]
    [JsonSerializable(typeof(EditorSettings))]
    public partial class SqJsonContext : JsonSerializerContext
    {
        private JsonTypeInfo<bool>? _Boolean;
        private JsonTypeInfo<float>? _Single;
        private JsonTypeInfo<float[]>? _SingleArray;
        private JsonTypeInfo<EditorSettings>? _EditorSettings;
        private JsonTypeInfo<EditorSettingsCanvasEdit>? _EditorSettingsCanvasEdit;
        private JsonTypeInfo<EditorSettingsFrameAnimation>? _EditorSettingsFrameAnimation;
        private JsonTypeInfo<EditorSettingsMain>? _EditorSettingsMain;
        private JsonTypeInfo<EditorSettingsMainWindow>? _EditorSettingsMainWindow;
        private JsonTypeInfo<EditorSettingsPalette>? _EditorSettingsPalette;
        private JsonTypeInfo<EditorSettingsSession>? _EditorSettingsSession;
        private JsonTypeInfo<EditorSettingsShortcut>? _EditorSettingsShortcut;
        private JsonTypeInfo<EditorSettingsSpriteAnimation>? _EditorSettingsSpriteAnimation;
        private JsonTypeInfo<EditorSettingsToolOptions>? _EditorSettingsToolOptions;
        private JsonTypeInfo<EditorSettingsLayout>? _EditorSettingsLayout;
        private JsonTypeInfo<EditorSettingsLayoutPreset>? _EditorSettingsLayoutPreset;
        private JsonTypeInfo<EditorSettingsLayoutPresetDockedContainer>? _EditorSettingsLayoutPresetDockedContainer;
        private JsonTypeInfo<EditorSettingsLayoutPresetPanel>? _EditorSettingsLayoutPresetPanel;
        private JsonTypeInfo<SpriteThumbnailSizeType>? _SpriteThumbnailSizeType;
        private JsonTypeInfo<Tools>? _Tools;
        private JsonTypeInfo<Dictionary<Tools, Keys>>? _DictionaryToolsKeys;
        private JsonTypeInfo<Dictionary<Keys, string>>? _DictionaryKeysString;
        private JsonTypeInfo<List<EditorSettingsLayoutPresetDockedContainer>>? _ListEditorSettingsLayoutPresetDockedContainer;
        private JsonTypeInfo<List<string>>? _ListString;
        private JsonTypeInfo<Keys>? _Keys;
        private JsonTypeInfo<int>? _Int32;
        private JsonTypeInfo<int[]>? _Int32Array;
        private JsonTypeInfo<string>? _String;

        public JsonTypeInfo<bool> Boolean
        {
            get => _Boolean ??= (JsonTypeInfo<bool>)Options.GetTypeInfo(typeof(bool));
        }
        private JsonTypeInfo<bool> Create_Boolean(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<bool>(options, out JsonTypeInfo<bool> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<bool>(options, JsonMetadataServices.BooleanConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        public JsonTypeInfo<float> Single
        {
            get => _Single ??= (JsonTypeInfo<float>)Options.GetTypeInfo(typeof(float));
        }
        private JsonTypeInfo<float> Create_Single(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<float>(options, out JsonTypeInfo<float> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<float>(options, JsonMetadataServices.SingleConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        public JsonTypeInfo<float[]> SingleArray
        {
            get => _SingleArray ??= (JsonTypeInfo<float[]>)Options.GetTypeInfo(typeof(float[]));
        }
        private JsonTypeInfo<float[]> Create_SingleArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<float[]>(options, out JsonTypeInfo<float[]> jsonTypeInfo))
            {
                JsonCollectionInfoValues<float[]> jsonCollectionInfoValues = new JsonCollectionInfoValues<float[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = SingleArraySerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<float>(options, jsonCollectionInfoValues);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void SingleArraySerializeHandler(Utf8JsonWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteNumberValue(value[i]);
            }
            writer.WriteEndArray();
        }
        public JsonTypeInfo<EditorSettings> EditorSettings
        {
            get => _EditorSettings ??= (JsonTypeInfo<EditorSettings>)Options.GetTypeInfo(typeof(EditorSettings));
        }
        private JsonTypeInfo<EditorSettings> Create_EditorSettings(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<EditorSettings>(options, out JsonTypeInfo<EditorSettings> jsonTypeInfo))
            {
                JsonObjectInfoValues<EditorSettings> objectInfo = new JsonObjectInfoValues<EditorSettings>
                {
                    ObjectCreator = () => new EditorSettings(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = (JsonSerializerContext _) => EditorSettingsPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = EditorSettingsSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static JsonPropertyInfo[] EditorSettingsPropInit(JsonSerializerOptions options)
        {
            JsonPropertyInfo[] array = new JsonPropertyInfo[11];
            JsonPropertyInfoValues<EditorSettingsMain> propertyInfo = new JsonPropertyInfoValues<EditorSettingsMain>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).Main,
                Setter = delegate (object obj, EditorSettingsMain value)
                {
                    ((EditorSettings)obj).Main = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Main",
                JsonPropertyName = null
            };
            array[0] =( JsonMetadataServices.CreatePropertyInfo(options, propertyInfo));
            JsonPropertyInfoValues<EditorSettingsSession> propertyInfo2 = new JsonPropertyInfoValues<EditorSettingsSession>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).Session,
                Setter = delegate (object obj, EditorSettingsSession value)
                {
                    ((EditorSettings)obj).Session = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Session",
                JsonPropertyName = null
            };
            array[1] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo2));
            JsonPropertyInfoValues<List<string>> propertyInfo3 = new JsonPropertyInfoValues<List<string>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).RecentFiles,
                Setter = delegate (object obj, List<string> value)
                {
                    ((EditorSettings)obj).RecentFiles = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "RecentFiles",
                JsonPropertyName = null
            };
            array[2] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo3));
            JsonPropertyInfoValues<EditorSettingsShortcut> propertyInfo4 = new JsonPropertyInfoValues<EditorSettingsShortcut>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).Shortcuts,
                Setter = delegate (object obj, EditorSettingsShortcut value)
                {
                    ((EditorSettings)obj).Shortcuts = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Shortcuts",
                JsonPropertyName = null
            };
            array[3] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo4));
            JsonPropertyInfoValues<EditorSettingsToolOptions> propertyInfo5 = new JsonPropertyInfoValues<EditorSettingsToolOptions>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).ToolOptions,
                Setter = delegate (object obj, EditorSettingsToolOptions value)
                {
                    ((EditorSettings)obj).ToolOptions = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ToolOptions",
                JsonPropertyName = null
            };
            array[4] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo5));
            JsonPropertyInfoValues<EditorSettingsLayout> propertyInfo6 = new JsonPropertyInfoValues<EditorSettingsLayout>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).Layout,
                Setter = delegate (object obj, EditorSettingsLayout value)
                {
                    ((EditorSettings)obj).Layout = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Layout",
                JsonPropertyName = null
            };
            array[5] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo6));
            JsonPropertyInfoValues<EditorSettingsMainWindow> propertyInfo7 = new JsonPropertyInfoValues<EditorSettingsMainWindow>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).MainWindow,
                Setter = delegate (object obj, EditorSettingsMainWindow value)
                {
                    ((EditorSettings)obj).MainWindow = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MainWindow",
                JsonPropertyName = null
            };
            array[6] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo7));
            JsonPropertyInfoValues<EditorSettingsCanvasEdit> propertyInfo8 = new JsonPropertyInfoValues<EditorSettingsCanvasEdit>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).CanvasEdit,
                Setter = delegate (object obj, EditorSettingsCanvasEdit value)
                {
                    ((EditorSettings)obj).CanvasEdit = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasEdit",
                JsonPropertyName = null
            };
            array[7] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo8));
            JsonPropertyInfoValues<EditorSettingsPalette> propertyInfo9 = new JsonPropertyInfoValues<EditorSettingsPalette>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).Palette,
                Setter = delegate (object obj, EditorSettingsPalette value)
                {
                    ((EditorSettings)obj).Palette = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Palette",
                JsonPropertyName = null
            };
            array[8] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo9));
            JsonPropertyInfoValues<EditorSettingsFrameAnimation> propertyInfo10 = new JsonPropertyInfoValues<EditorSettingsFrameAnimation>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).FrameAnimation,
                Setter = delegate (object obj, EditorSettingsFrameAnimation value)
                {
                    ((EditorSettings)obj).FrameAnimation = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "FrameAnimation",
                JsonPropertyName = null
            };
            array[9] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo10));
            JsonPropertyInfoValues<EditorSettingsSpriteAnimation> propertyInfo11 = new JsonPropertyInfoValues<EditorSettingsSpriteAnimation>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(EditorSettings),
                Converter = null,
                Getter = (object obj) => ((EditorSettings)obj).SpriteAnimation,
                Setter = delegate (object obj, EditorSettingsSpriteAnimation value)
                {
                    ((EditorSettings)obj).SpriteAnimation = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SpriteAnimation",
                JsonPropertyName = null
            };
            array[10] = (JsonMetadataServices.CreatePropertyInfo(options, propertyInfo11));
            return array;
        }
        private void EditorSettingsSerializeHandler(Utf8JsonWriter writer, EditorSettings value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WritePropertyName(PropName_Main);
            EditorSettingsMainSerializeHandler(writer, value.Main);
            writer.WritePropertyName(PropName_Session);
            EditorSettingsSessionSerializeHandler(writer, value.Session);
            writer.WritePropertyName(PropName_RecentFiles);
            ListStringSerializeHandler(writer, value.RecentFiles);
            writer.WritePropertyName(PropName_Shortcuts);
            EditorSettingsShortcutSerializeHandler(writer, value.Shortcuts);
            writer.WritePropertyName(PropName_ToolOptions);
            EditorSettingsToolOptionsSerializeHandler(writer, value.ToolOptions);
            writer.WritePropertyName(PropName_Layout);
            EditorSettingsLayoutSerializeHandler(writer, value.Layout);
            writer.WritePropertyName(PropName_MainWindow);
            EditorSettingsMainWindowSerializeHandler(writer, value.MainWindow);
            writer.WritePropertyName(PropName_CanvasEdit);
            EditorSettingsCanvasEditSerializeHandler(writer, value.CanvasEdit);
            writer.WritePropertyName(PropName_Palette);
            EditorSettingsPaletteSerializeHandler(writer, value.Palette);
            writer.WritePropertyName(PropName_FrameAnimation);
            EditorSettingsFrameAnimationSerializeHandler(writer, value.FrameAnimation);
            writer.WritePropertyName(PropName_SpriteAnimation);
            EditorSettingsSpriteAnimationSerializeHandler(writer, value.SpriteAnimation);
            writer.WriteEndObject();
        }
        public JsonTypeInfo<EditorSettingsCanvasEdit> EditorSettingsCanvasEdit
        {
            get => _EditorSettingsCanvasEdit ??= (JsonTypeInfo<EditorSettingsCanvasEdit>)Options.GetTypeInfo(typeof(EditorSettingsCanvasEdit));
        }
    }
}
