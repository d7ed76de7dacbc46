using SlimDX.Direct3D11;

namespace GURU2.DirectX
{
    /// <summary>
    /// Holds the Direct3D 9 copy of a control's shared Direct3D 11 texture, which D3DImage shows.
    /// Create and Free count the images using it.
    /// </summary>
    internal static class DX9DeviceManager
    {
        public static SlimDX.Direct3D9.Texture SharedTexture;
        static int Users = 0;

        public static void Create() { Users++; }

        public static void Free()
        {
            if (--Users <= 0) DisposeSharedTexture();
        }

        public static void CreateSharedTexture(Texture2D Texture)
        {
            DisposeSharedTexture();
            SharedTexture = new SlimDX.Direct3D9.Texture(Texture.Description.Width, Texture.Description.Height);
        }

        public static void DisposeSharedTexture()
        {
            if (SharedTexture != null) SharedTexture.Dispose();
            SharedTexture = null;
        }
    }
}
