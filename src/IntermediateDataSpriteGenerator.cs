

/*
 * Builds one intermediate sprite record by looking up the given ID's root layer binding and
 * location in the canvas sprite frames.
 */
namespace SpriteEditor
{
    class IntermediateDataSpriteGenerator
    {
        public static IntermediateDataSprite Generate(ICanvas canvas, int spriteID)
        {


            return new IntermediateDataSprite()
            {
                ID = spriteID,
                RootLayerID = canvas.SpriteFrames.GetSpriteBindingRootLayerIdByID(spriteID),
                Location = canvas.SpriteFrames.GetSpriteLocationByID(spriteID)
            };
        }
    }
}
