// Stand-in for SlimDX.Direct3D9: the shared texture that a D3DImage would show; it has no device behind it
// and its surface pointer is null, so the image shows nothing.
using System;

namespace SlimDX.Direct3D9
{
    public class Texture : ComObject
    {
        public Texture(int width, int height) { Width = width; Height = height; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Surface GetSurfaceLevel(int level) { return new Surface(); }
    }

    public class Surface : ComObject { }
}
