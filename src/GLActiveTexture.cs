/*
 * Immutable value pairing a GL texture id with its pixel size and object type, all fixed once by
 * the constructor.
 */
using OpenTK.Graphics.OpenGL;
using System.Drawing;

namespace SpriteEditor
{
    internal struct GLActiveTexture
    {
        public readonly int ID;
        public readonly Size Size;
        public readonly GLObjectType Type;

        public GLActiveTexture(int id, Size size, GLObjectType type)
        {
            ID = id;
            Size = size;
            Type = type;
        }
    }
}
