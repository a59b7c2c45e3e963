#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS8600 // Converting null literal or possible null value to non-nullable type
#pragma warning disable CS8601 // Possible null reference assignment.
#pragma warning disable CS8602 // Dereference of a possibly null reference.
#pragma warning disable CS8603 // Possible null reference return.
#pragma warning disable CS8604 // Possible null reference argument for parameter
#pragma warning disable CS8605 // Unboxing a possibly null value.
#pragma warning disable CS0219 // Unused local variable 
#pragma warning disable CA1861 // Avoid constant arrays as arguments

namespace SpriteEditor.Windows
{
    public partial class SqJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Writes an EditorSettingsLayout as a JSON object holding only its Preset property, or a
        /// JSON null when the layout itself is null.
        /// </summary>
        private void EditorSettingsLayoutSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SpriteEditor.Domain.Settings.EditorSettingsLayout? value)
        {
            // A null layout must still produce a JSON token, so the writer stays valid inside a
            // parent object or array.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }


            // Property names come from the PropName_ members rather than from naming options, so
            // the output key is whatever those members hold.
            writer.WriteStartObject();
            writer.WritePropertyName(PropName_Preset);
            // A null Preset is not skipped: the preset handler's own null check writes it as
            // "Preset": null.
            EditorSettingsLayoutPresetSerializeHandler(writer, value.Preset);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Typed metadata for EditorSettingsLayoutPreset, fetched once from Options and then kept
        /// in the backing field.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset> EditorSettingsLayoutPreset
        {
            // The ??= caches the first non-null result; two threads reading it for the first time
            // may each call GetTypeInfo, and the later assignment is the one kept.
            get => _EditorSettingsLayoutPreset ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset>)Options.GetTypeInfo(typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset));
        }

        /// <summary>
        /// Builds the metadata that Options.GetTypeInfo returns for EditorSettingsLayoutPreset,
        /// using a parameterless constructor, property descriptors from
        /// EditorSettingsLayoutPresetPropInit and the direct serialize handler below.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset> Create_EditorSettingsLayoutPreset(global::System.Text.Json.JsonSerializerOptions options)
        {
            // When this check returns true, its out value is used as it is and the object metadata
            // block below is skipped entirely.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset> jsonTypeInfo))
            {
                // No parameterized constructor is given, so reading creates an empty preset and
                // then assigns each property through the setters built in PropInit.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset> objectInfo = new()
                {
                    ObjectCreator = static () => new global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => EditorSettingsLayoutPresetPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = EditorSettingsLayoutPresetSerializeHandler
                };

                // The lambda above captures options and ignores its own argument, so property
                // metadata is built against the same options passed to this method.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset>(options, objectInfo);
                // A null NumberHandling sets no per-type override, so numbers in this type follow
                // the number handling set in the options.
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both branches, so converter-based info is tagged as coming from this context
            // as well as object info.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Lists the twelve public properties of EditorSettingsLayoutPreset, each with a static
        /// getter and setter that cast the boxed object back to the preset type.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] EditorSettingsLayoutPresetPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The array length must match the number of infoN entries filled below; adding a
            // property means raising 12 and adding a slot, or CreatePropertyInfo results go past
            // the end or leave a null slot.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[12];

            // DockedContainers is a list of container objects; on read the list is built and then
            // handed to the setter whole.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer>>
            {
                // The same flags repeat for every entry: a public, non-virtual property with no
                // custom converter, ignore condition or JsonInclude. With JsonPropertyName null,
                // the name comes from PropertyName as adjusted by the options.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).DockedContainers,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).DockedContainers = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "DockedContainers",
                JsonPropertyName = null
            };

            // Turns the plain descriptor into a JsonPropertyInfo bound to these options; the array
            // index sets where the property falls in metadata-driven output.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

            // CanvasPosition is a plain int and is written with WriteNumber in the direct handler,
            // for example 2 becomes "CanvasPosition":2.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).CanvasPosition,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).CanvasPosition = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CanvasPosition",
                JsonPropertyName = null
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            // IsToolRight and the next entry are bools; the value! in their setters has no effect
            // on value types and exists only to match the shared pattern.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).IsToolRight,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).IsToolRight = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsToolRight",
                JsonPropertyName = null
            };

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

            // IsPreviewVisible follows the same bool pattern and is written with WriteBoolean in
            // the direct handler.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).IsPreviewVisible,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).IsPreviewVisible = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "IsPreviewVisible",
                JsonPropertyName = null
            };

            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);

            // Entries 4 to 11 all have the panel type and differ only in which preset property
            // their getter and setter touch: ToolMenu, ColorPicker, Palette, LayerList,
            // FrameAnimation, SpriteAnimation, SpritePlayer and Preview.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).ToolMenu,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).ToolMenu = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ToolMenu",
                JsonPropertyName = null
            };

            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);

            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).ColorPicker,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).ColorPicker = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ColorPicker",
                JsonPropertyName = null
            };

            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);

            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).Palette,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).Palette = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Palette",
                JsonPropertyName = null
            };

            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);

            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).LayerList,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).LayerList = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "LayerList",
                JsonPropertyName = null
            };

            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info7);

            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).FrameAnimation,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).FrameAnimation = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "FrameAnimation",
                JsonPropertyName = null
            };

            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info8);

            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).SpriteAnimation,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).SpriteAnimation = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SpriteAnimation",
                JsonPropertyName = null
            };

            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info9);

            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).SpritePlayer,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).SpritePlayer = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SpritePlayer",
                JsonPropertyName = null
            };

            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info10);

            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).Preview,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset)obj).Preview = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Preview",
                JsonPropertyName = null
            };

            // The last slot is index 11, so all twelve positions are filled before the array is
            // returned.
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info11);
            return properties;
        }

        /// <summary>
        /// Writes a preset directly in the same property order as PropInit: the container list,
        /// then canvas position, the two flags and the eight panels.
        /// </summary>
        private void EditorSettingsLayoutPresetSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPreset value)
        {
            // The parameter is not marked nullable, but a null preset, such as a layout whose
            // Preset is unset, still writes a JSON null.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }


            writer.WriteStartObject();
            // The list handler writes the whole array value after this name; what it emits for a
            // null list is left to that handler.
            writer.WritePropertyName(PropName_DockedContainers);
            ListEditorSettingsLayoutPresetDockedContainerSerializeHandler(writer, value.DockedContainers);
            // Numbers and booleans use the combined name-and-value overloads, so they need no
            // separate WritePropertyName call.
            writer.WriteNumber(PropName_CanvasPosition, value.CanvasPosition);
            writer.WriteBoolean(PropName_IsToolRight, value.IsToolRight);
            writer.WriteBoolean(PropName_IsPreviewVisible, value.IsPreviewVisible);
            // Every panel property goes through the same panel handler, each after its own
            // property name, so a panel object's shape is the same in all eight places.
            writer.WritePropertyName(PropName_ToolMenu);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.ToolMenu);
            writer.WritePropertyName(PropName_ColorPicker);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.ColorPicker);
            writer.WritePropertyName(PropName_Palette);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.Palette);
            writer.WritePropertyName(PropName_LayerList);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.LayerList);
            writer.WritePropertyName(PropName_FrameAnimation);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.FrameAnimation);
            writer.WritePropertyName(PropName_SpriteAnimation);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.SpriteAnimation);
            writer.WritePropertyName(PropName_SpritePlayer);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.SpritePlayer);
            writer.WritePropertyName(PropName_Preview);
            EditorSettingsLayoutPresetPanelSerializeHandler(writer, value.Preview);
            // The one WriteEndObject matches the WriteStartObject above; no early return lies
            // between them, which keeps the writer's depth balanced.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Typed metadata for EditorSettingsLayoutPresetDockedContainer, cached lazily in the same
        /// way as the preset property.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer> EditorSettingsLayoutPresetDockedContainer
        {
            get => _EditorSettingsLayoutPresetDockedContainer ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer>)Options.GetTypeInfo(typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer));
        }

        /// <summary>
        /// Same steps as the preset's Create_ method: a parameterless constructor, the one property
        /// from its PropInit, and the direct serialize handler, unless a runtime converter is found
        /// first.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer> Create_EditorSettingsLayoutPresetDockedContainer(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer> objectInfo = new()
                {
                    ObjectCreator = static () => new global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => EditorSettingsLayoutPresetDockedContainerPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = EditorSettingsLayoutPresetDockedContainerSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Describes the single property of a docked container, its Panels int array.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] EditorSettingsLayoutPresetDockedContainerPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The length is 1 because Panels is the only entry filled below.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[1];

            // Panels is an int array, so on read the whole array is built and then assigned
            // through the setter, replacing any existing array.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer),
                Converter = null,
                Getter = static obj => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer)obj).Panels,
                Setter = static (obj, value) => ((global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer)obj).Panels = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Panels",
                JsonPropertyName = null
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            return properties;
        }

        /// <summary>
        /// Writes a container as an object holding only its Panels array, or a JSON null for a null
        /// container.
        /// </summary>
        private void EditorSettingsLayoutPresetDockedContainerSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetDockedContainer value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }


            writer.WriteStartObject();
            writer.WritePropertyName(PropName_Panels);
            // The array handler writes the value for the name just written, for example Panels of
            // 1 and 3 gives "Panels":[1,3] when that handler emits a plain JSON array.
            Int32ArraySerializeHandler(writer, value.Panels);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Typed metadata for EditorSettingsLayoutPresetPanel, the type shared by all eight panel
        /// properties of a preset, cached after the first lookup.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel> EditorSettingsLayoutPresetPanel
        {
            get => _EditorSettingsLayoutPresetPanel ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>)Options.GetTypeInfo(typeof(global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel));
        }

        /// <summary>
        /// Builds panel metadata in the same way as the other Create_ methods, using
        /// EditorSettingsLayoutPresetPanelPropInit for properties and the panel serialize handler
        /// that the preset handler calls eight times.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel> Create_EditorSettingsLayoutPresetPanel(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel> objectInfo = new()
                {
                    ObjectCreator = static () => new global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => EditorSettingsLayoutPresetPanelPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = EditorSettingsLayoutPresetPanelSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SpriteEditor.Domain.Settings.EditorSettingsLayoutPresetPanel>(options, objectInfo);
                // As with the other types, no per-type number handling is set, so the options'
                // setting applies.
                jsonTypeInfo.NumberHandling = null;
            }

            // The panel info is tagged with this context whichever branch produced it, matching
            // the preset and container methods.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
