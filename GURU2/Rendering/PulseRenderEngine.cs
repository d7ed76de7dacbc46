/*
 * Draws buffered IQ bursts as oscilloscope line traces into a multisampled target, resolves it to
 * a shared texture, and measures the GPU time of that work. Render holds a lock on Renderer.device
 * and returns null without drawing unless the canvas is invalid and a render view exists.
 * Otherwise it brackets the frame with a disjoint query and two timestamp queries and returns
 * them. Burst data and the counters the shader uses are read from IQProcessor under its
 * BurstRenderLock.
 */
using System.Collections.Concurrent;
using System.Drawing;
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

using System.Numerics;
using System.Windows.Forms;
using static System.Resources.ResXFileRef;
using System.CodeDom;
using System.Windows.Ink;
using Application = System.Windows.Application;
using GURU.Core.ALPACAS;
using Color = System.Windows.Media.Color;
using Grid = System.Windows.Controls.Grid;
using Image = System.Windows.Controls.Image;
using Microsoft.VisualBasic.Devices;

namespace GURU2.Rendering
{
    public class PulseRenderEngine : RenderEngine
    {
        private BlendState bs_pre = null;
        private FrameQuerySet LastFrameQuery = null;


        public PulseRenderEngine(D3DControl control, SlimDX.Direct3D11.Device d)
        {
            Device = d;
            Control = control;

            // Colour is alpha-blended over the destination while alpha values add with weight one;
            // the state is built once and rebound by SetupBlend each frame.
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
                if (!CanvasInvalid)
                    return null;
                if (Control.RenderView == null)
                    return null;

                // New queries are created every frame, and the disjoint query stays open across
                // both timestamps. A caller can take TSPost − TSPre as GPU ticks when the disjoint
                // result marks them valid, and it also gives their frequency.
                QueryDescription querydisjointdesc = new QueryDescription(QueryType.TimestampDisjoint, QueryFlags.None);
                Query qdisjoint = new Query(Device, querydisjointdesc);

                QueryDescription querydesc = new QueryDescription(QueryType.Timestamp, QueryFlags.None);
                Query TSPre = new Query(Device, querydesc);
                Query TSPost = new Query(Device, querydesc);

                Device.ImmediateContext.Begin(qdisjoint);
                // TSPre ends before the targets are bound and cleared, so clearing, drawing and
                // the resolve all fall inside the measured span.
                Device.ImmediateContext.End(TSPre);

                Device.ImmediateContext.OutputMerger.SetTargets(Control.DepthView, Control.MSAAView);
                Device.ImmediateContext.ClearDepthStencilView(Control.DepthView, DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1.0f, 0);
                Device.ImmediateContext.Rasterizer.SetViewports(new Viewport(0.0f, 0.0f, TextureWidth, TextureHeight, 0.0f, 1.0f));


                Device.ImmediateContext.ClearRenderTargetView(Control.MSAAView, new Color4(1, 0.1f, 0.1f, 0.1f));
                SetupBlend(false);



                //----------- DRAW PULSES ----------
                lock (IQProcessor.BurstRenderLock)
                {

                    // With no vertex buffer the frame holds only the clear colour, yet the queries
                    // are still ended and returned.
                    if (IQProcessor.Burst_VertexBuffer != null)
                    {

                        // The magnitude range is fixed at −50 to 10 rather than taken from a tool,
                        // and the remaining values copy IQProcessor's current counters into shader
                        // variables.
                        Renderer.PLT_MinMag.Set(-50f);
                        Renderer.PLT_MaxMag.Set(10f);
                        Renderer.PLT_Samples.Set((float)IQProcessor.BurstSamples);
                        Renderer.PLT_LatestBurst0.Set(IQProcessor.BufferSequenceNumber0);
                        Renderer.PLT_LatestBurst1.Set(IQProcessor.BufferSequenceNumber1);
                        Renderer.PLT_BurstCount.Set((float)IQProcessor.BufferBurstCount);
                        Renderer.PLT_FirstBurst.Set(IQProcessor.BufferFirstBurst);
                        Device.ImmediateContext.InputAssembler.InputLayout = Renderer.PLT_PulseInputLayout;
                        Device.ImmediateContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.LineList;

                        Device.ImmediateContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(IQProcessor.Burst_VertexBuffer, 16, 0));
                        // A line list uses two vertices per segment and the count spans the whole
                        // capacity: 8 bursts × 1,024 samples × 2 = 16,384 vertices, whether or not
                        // every slot holds a burst.
                        Renderer.ExecuteTechnique(Renderer.PLT_RenderLinesOscilloscope, IQProcessor.BufferBurstCapacity * IQProcessor.BurstSamples * 2);
                    }
                    
                }
                // ----------------------------------------------


                Device.ImmediateContext.ResolveSubresource(Control.MSAATexture, 0, Control.SharedTexture, 0, Format.B8G8R8A8_UNorm);

                // TSPost comes after the resolve and before the disjoint query closes; the set is
                // also kept in LastFrameQuery.
                Device.ImmediateContext.End(TSPost);
                Device.ImmediateContext.End(qdisjoint);

                LastFrameQuery = new FrameQuerySet(null, qdisjoint, TSPre, TSPost);
                Device.ImmediateContext.Flush();
                return LastFrameQuery;

            }
        }

        /// <summary>
        /// AlignState is not read.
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
