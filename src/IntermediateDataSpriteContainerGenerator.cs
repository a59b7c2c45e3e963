/*
 * Builds an intermediate sprite container from a canvas, copying the sprite frame size and adding
 * one entry per sprite, each produced by IntermediateDataSpriteGenerator, either for every sprite
 * or only for the selected ones.
 */
using System.Collections.Generic;

namespace SpriteEditor
{
    class IntermediateDataSpriteContainerGenerator
    {
        public static IntermediateDataSpriteContainer Generate(ICanvas canvas)
        {
            IntermediateDataSpriteContainer container = new IntermediateDataSpriteContainer();
            container.Size = canvas.SpriteFrames.Size;
            container.Sprites = new List<IntermediateDataSprite>();

            // for each sprite, generate intermediatedata and add to list
            for (int i = 0; i < canvas.SpriteFrames.Count; i++)
            {
                // Frames are walked by position, so each index is turned into the sprite ID that
                // the generator looks up.
                int spriteId = canvas.SpriteFrames.GetSpriteIdByIndex(i);
                container.Sprites.Add(IntermediateDataSpriteGenerator.Generate(canvas, spriteId)); 
            }


            return container;
        }

        public static IntermediateDataSpriteContainer GenerateSelectedOnly(ICanvas canvas)
        {
            // Entries follow the order of the returned IDs; with nothing selected the container
            // keeps its size and an empty sprite list.
            int[] selectedIds = canvas.SpriteFrameSelector.GetSelectedIDs();

            IntermediateDataSpriteContainer container = new IntermediateDataSpriteContainer();
            container.Size = canvas.SpriteFrames.Size;
            container.Sprites = new List<IntermediateDataSprite>();

            // for each sprite, generate intermediatedata and add to list
            for (int i = 0; i < selectedIds.Length; i++)
            {
                container.Sprites.Add(IntermediateDataSpriteGenerator.Generate(canvas, selectedIds[i]));
            }

            return container;
        }

    }
}
