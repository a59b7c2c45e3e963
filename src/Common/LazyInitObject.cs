/*
 * Creates the wrapped object on the first Get and disposes it on Dispose if it is disposable.
 */
namespace SpriteEditor.Common
{
    using System;

    internal class LazyInitObject<T> : IDisposable
    {
        private T obj;

        public void Dispose()
        {
            (obj as IDisposable)?.Dispose();
        }

        public T Get(Func<T> init)
        {
            if (obj == null)
            {
                obj = init();
            }
            return obj;
        }
    }
}
