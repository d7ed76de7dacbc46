/*
 * Draws solar power traces into a multisampled render target and resolves them into a shared
 * texture for a D3D control. The constructor builds one alpha-blend state, and every Render call
 * binds it. Render holds a lock on Renderer.device and does nothing unless the canvas is invalid
 * and a render view exists. It draws only while the solar tool is selected, reading that tool's
 * data under its SolarLock. It issues no GPU timing queries, so it always returns null.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using SlimDX;
using SlimDX.D3DCompiler;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using GURU2.Data;
using GURU2.DirectX;
using GURU2.Tools;
using Cudafy.Host;

namespace GURU2.Rendering
{
	public class PlotRenderEngine: RenderEngine
	{
        private BlendState bs_pre = null;

		public PlotRenderEngine(D3DControl control, SlimDX.Direct3D11.Device d)
		{
			Device = d;
			Control = control;

            // Colour blends as src × srcAlpha + dst × (1 − srcAlpha), while the alpha channel adds
            // source and destination alpha with weight one each; only render target 0 is
            // configured.
            BlendStateDescription BSD = new BlendStateDescription();
            BSD.IndependentBlendEnable = true;
            BSD.RenderTargets[0].BlendEnable = true;
            BSD.RenderTargets[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
            BSD.RenderTargets[0].SourceBlend = BlendOption.SourceAlpha;
            BSD.RenderTargets[0].DestinationBlend = BlendOption.InverseSourceAlpha;
            BSD.RenderTargets[0].BlendOperation = BlendOperation.Add;
            BSD.RenderTargets[0].BlendOperationAlpha = BlendOperation.Add;
            BSD.RenderTargets[0].SourceBlendAlpha = BlendOption.One;
            BSD.RenderTargets[0].DestinationBlendAlpha = BlendOption.One;
            BSD.AlphaToCoverageEnable = false;
            bs_pre = BlendState.FromDescription(Renderer.device, BSD);
        }


        public DpiScale GetDPIScale()
        {
            return VisualTreeHelper.GetDpi(Control);
        }

        public override FrameQuerySet Render()
        {
            lock (Renderer.device)
            {
                // Nothing is drawn on these early returns, so the shared texture keeps what the
                // last completed frame wrote.
                if (!CanvasInvalid)
                    return null;
                if (Control.RenderView == null)
                    return null;

                



                Device.ImmediateContext.OutputMerger.SetTargets(Control.DepthView, Control.MSAAView);
                Device.ImmediateContext.ClearDepthStencilView(Control.DepthView, DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1.0f, 0);
                Device.ImmediateContext.Rasterizer.SetViewports(new Viewport(0.0f, 0.0f, TextureWidth, TextureHeight, 0.0f, 1.0f));

                
                Device.ImmediateContext.ClearRenderTargetView(Control.MSAAView, new Color4(1, 0, 0, 0));
                SetupBlend(false);




                //----------- DRAW SOLAR POWER TRACES ----------
                SolarTool st = SolarTool.Get() as SolarTool;

                // Compared against the instance SolarTool.Get() returns; when another tool is
                // selected the frame holds only the clear colour.
                if (Tools.Tool.SelectedTool == st)
                {
                    // Holding SolarLock keeps the power range, azimuth window, threshold and both
                    // scan buffers consistent while they are copied into shader variables and
                    // drawn.
                    lock (st.SolarLock)
                    {
                        Renderer.PLT_MinMag.Set(st.MinPower);
                        Renderer.PLT_MaxMag.Set(st.MaxPower);
                        Renderer.PLT_AzCenter.Set(st.CenterAz);
                        Renderer.PLT_HalfAzWindow.Set(st.HalfAzWindow);
                        Renderer.PLT_DetectionThreshold.Set(st.DetectionThreshold);
                        Device.ImmediateContext.InputAssembler.InputLayout = Renderer.PLT_SolarInputLayout;
                        Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.LineList;

                        if (st.CurrentScanBuffers[0] != null)
                        {
                            Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(st.CurrentScanBuffers[0], 16, 0));
                            // The draw count is clamped to what the stream holds at 16 bytes per
                            // vertex: a 1,600-byte stream fits 100 vertices, so a reported count
                            // of 120 draws 100.
                            Renderer.ExecuteTechnique(Renderer.PLT_RenderLinesSolar, (int)Math.Min(st.CurrentScanVertexCounts[0], st.CurrentScanStreams[0].Length / 16));
                        }
                        if (st.CurrentScanBuffers[1] != null)
                        {
                            Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(st.CurrentScanBuffers[1], 16, 0));
                            Renderer.ExecuteTechnique(Renderer.PLT_RenderLinesSolar, (int)Math.Min(st.CurrentScanVertexCounts[1], st.CurrentScanStreams[1].Length / 16));
                        }
                    }
                }

                // ----------------------------------------------



                Device.ImmediateContext.ResolveSubresource(Control.MSAATexture, 0, Control.SharedTexture, 0, Format.B8G8R8A8_UNorm);

                Device.ImmediateContext.Flush();

                return null;

            }
        }

        /// <summary>
        /// AlignState is not read; the same blend state is bound every time.
        /// </summary>
        private void SetupBlend(bool AlignState)
        {
            Renderer.device.ImmediateContext.OutputMerger.BlendState = bs_pre;
        }

        protected override void DisposeManaged()
        {
            base.DisposeManaged();
        }




        private delegate void EmptyDelegate();
    }
}
