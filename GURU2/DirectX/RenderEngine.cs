using System;
using GURU2.Rendering;

namespace GURU2.DirectX
{
    /// <summary>
    /// Draws one D3D control's frames. CanvasInvalid asks for the next frame; the texture size is
    /// the control's size in device pixels.
    /// </summary>
    public abstract class RenderEngine : IDisposable
    {
        public SlimDX.Direct3D11.Device Device;
        public D3DControl Control;
        public bool CanvasInvalid = true;
        public int TextureWidth = 1;
        public int TextureHeight = 1;

        /// <summary>
        /// Draws a frame when the canvas is invalid; returns the frame's timing queries, or null.
        /// </summary>
        public abstract FrameQuerySet Render();

        /// <summary>
        /// Takes a new size (ignored when not positive) and asks for a redraw.
        /// </summary>
        public void Reinitialize(int Width, int Height)
        {
            if (Width > 0) TextureWidth = Width;
            if (Height > 0) TextureHeight = Height;
            CanvasInvalid = true;
        }

        protected virtual void DisposeManaged() { }

        public void Dispose()
        {
            DisposeManaged();
        }
    }
}
