/*
 * Shows a Direct3D 11 texture through WPF's D3DImage. SetBackBuffer requires a texture created
 * with the Shared option. It has DX9DeviceManager build a shared Direct3D 9 texture from it and
 * gives that texture's level-0 surface to WPF as the back buffer; passing null detaches the back
 * buffer instead. Invalidate marks the whole image dirty and does nothing until a non-null texture
 * has been set. Each instance's lifetime runs from DX9DeviceManager.Create in the constructor to
 * DX9DeviceManager.Free in Dispose.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using SlimDX;
using SlimDX.Direct3D11;
using TX = GURU2.Program;

namespace GURU2.DirectX
{
    internal class ManagedDX9Image : D3DImage, IDisposable
    {
        bool BackBufferSet = false;

        public ManagedDX9Image()
        {
            DX9DeviceManager.Create();
        }

        public void Invalidate()
        {
            if (DX9DeviceManager.SharedTexture != null && BackBufferSet)
            {
                // D3DImage only accepts dirty rectangles between Lock and Unlock; this one spans
                // the full pixel size.
                Lock();
                AddDirtyRect(new Int32Rect(0, 0, this.PixelWidth, this.PixelHeight));
                Unlock();
            }
        }

        public void SetBackBuffer(Texture2D texture)
        {
            // DisposeSharedTexture is called first in both branches, even when the new texture is
            // then rejected.
            DX9DeviceManager.DisposeSharedTexture();

            if (texture == null)
            {
                try
                {
                    Lock();
                    this.SetBackBuffer(D3DResourceType.IDirect3DSurface9, System.IntPtr.Zero);
                    Unlock();
                }
                catch (Exception e)
                {
                    // Failures to swap the back buffer are caught and passed to TX.Print rather
                    // than thrown.
                    TX.Print(Color.Red, "D3D9", e.Message + ": " + e.StackTrace);
                }
                finally { }
            }
            else
            {
                if (!IsShared(texture))
                {
                    throw new AccessViolationException();
                }

                DX9DeviceManager.CreateSharedTexture(texture);

                using (var surface = DX9DeviceManager.SharedTexture.GetSurfaceLevel(0))
                {
                    try
                    {
                        Lock();
                        SetBackBuffer(D3DResourceType.IDirect3DSurface9, surface.ComPointer);
                        Unlock();
                    }
                    catch (Exception e)
                    {
                        TX.Print(Color.Red, "D3D9", e.Message + ": " + e.StackTrace);
                    }
                    finally { }
                }

                this.BackBufferSet = true;
            }
        }

        public void Dispose()
        {
            SetBackBuffer(null);
            DX9DeviceManager.Free();
        }

        static bool IsShared(Texture2D texture)
        {
            return (texture.Description.OptionFlags & ResourceOptionFlags.Shared) != 0;
        }
    }
}
