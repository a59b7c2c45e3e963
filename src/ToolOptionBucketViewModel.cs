/*
 * Gives the bucket tool's option panel its properties object and forwards both option toggles to
 * the bucket option state in UiStateManager.
 */
namespace SpriteEditor
{
    internal class ToolOptionBucketViewModel
    {
        public readonly ToolOptionBucketViewModelProperties
            Properties;

        UiStateManagerToolOptionBucket option;

        public ToolOptionBucketViewModel(
            ModelProvider models,
            ServiceProvider services
        )
        {
            option = services.UiStateManager.ToolOption.Bucket;

            Properties = new(
                models,
                services
            );
        }


        /// <summary>
        /// Both setters pass the value through unchanged; any reaction to it happens in the bucket
        /// option state.
        /// </summary>
        public void SetReferCurrentLayerOnly(bool value)
            => option.SetReferCurrentLayerOnly(value);

        public void SetOutlineFill(bool value)
            => option.SetOutlineFill(value);
    }
}
