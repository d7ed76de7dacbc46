/*
 * Hosts Direct3D 11 rendering inside a WPF control by drawing into a shared texture that a
 * ManagedDX9Image shows through x_image. On each size change it measures the control in device
 * pixels, reinitializes RenderEngine and rebuilds the shared, multisampled and depth textures with
 * their views. Loaded creates the image, points it at the shared texture and hooks
 * CompositionTarget.Rendering. From then on, each WPF frame calls OnRendering, which renders only
 * when Rerender or ForceRerender has posted a request newer than the last drawn frame.
 * RenderEngine must be assigned before the control loads or resizes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SlimDX.Direct3D11;
using SlimDX.DXGI;
using GURU2.Rendering;

namespace GURU2.DirectX
{
	/// <summary>
	/// Interaction logic for D3DControl.xaml
	/// </summary>
	public partial class D3DControl : ContentControl
	{
		/// <summary>
		/// SharedTexture is the single-sample texture the image uses as its back buffer. The
		/// multisampled texture, the depth texture and the three views are rebuilt together with it
		/// on every size change.
		/// </summary>
		public Texture2D SharedTexture { get; set; }
		public Texture2D MSAATexture { get; set; }
		public RenderTargetView RenderView { get; set; }
		public RenderTargetView MSAAView { get; set; }
		public DepthStencilView DepthView { get; set; }
		public Texture2D DepthTexture { get; set; }
		ManagedDX9Image DX9Image;
		public RenderEngine RenderEngine;
		public RenderSurface HostSurface;
		public int PixelWidth = 0;
		public int PixelHeight = 0;
		/// <summary>
		/// Stays negative infinity until the first size change stores the horizontal device scale
		/// from GetDPIScale.
		/// </summary>
		public double DPIScale = double.NegativeInfinity;
		/// <summary>
		/// RenderRequest and LastRender are tick counts. A frame is drawn only while the request is
		/// newer than the last rendered one, or while ForceRepaint is set.
		/// </summary>
		long RenderRequest = 0;
		bool ForceRepaint = false;
		/// <summary>
		/// Guards the render pass in OnRendering.
		/// </summary>
		object Locker = new object();
		FrameQuerySet LastFrameQuery = null;
		long LastRender = 0;

		public D3DControl()
		{
			Loaded += SlimDXControl_Loaded;
			SizeChanged += SlimDXControl_SizeChanged;
			Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
			InitializeComponent();
		}

		private void ShutdownD3D()
		{
			if (DX9Image != null)
			{
				DX9Image.Dispose();
				DX9Image = null;
			}
			RenderEngine = null;
        }

		/// <summary>
		/// Rebuilds every size-dependent GPU resource. The old set is disposed before the new one
		/// is created, and the image is re-pointed at the new shared texture.
		/// </summary>
		private void SlimDXControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;
			if (HostSurface != null) HostSurface.viewport.GeoVP.Refresh(RenderSize);
			// Update texture and render target
			int Width = -1, Height = -1;
			try
            {
				// PointToScreen returns device pixels, so the corner difference is the size after
				// DPI scaling. For example, 400 units wide at scale 1.5 gives 600 pixels. If the
				// control is not yet connected to a presentation source the call throws, and Width
				// and Height stay -1.
				Point NegCorner = PointToScreen(new Point(0, 0));
				Point PosCorner = PointToScreen(new Point(ActualWidth, ActualHeight));
				Width = (int)(PosCorner.X - NegCorner.X);
				Height = (int)(PosCorner.Y - NegCorner.Y);
            }
			catch { }
			// Only the horizontal scale is kept. It is also copied into Renderer so the rendering
			// code sees the same value.
			var Res = GetDPIScale(x_image);
            DPIScale = Res[0];
			Rendering.Renderer.DPIScale = DPIScale;
			// RenderEngine is used without a null check, so it must be set before the first size
			// change.
			RenderEngine.Reinitialize(Width, Height);
			var w = Width;
			var h = Height;

			// Create a shared texture
			var shaderTextureDesc = new Texture2DDescription()
			{
				BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget,
				Format = Format.B8G8R8A8_UNorm,
				Width = w,
				Height = h,
				MipLevels = 1,
				SampleDescription = new SampleDescription(1, 0),
				Usage = ResourceUsage.Default,
				OptionFlags = ResourceOptionFlags.Shared,
				CpuAccessFlags = CpuAccessFlags.None,
				ArraySize = 1
			};
			// The multisampled target uses App.Renderer_MSAA samples. The depth buffer takes the
			// same sample count because Direct3D 11 needs a bound depth buffer to match its render
			// target.
			var MSAAShaderTextureDesc = new Texture2DDescription()
			{
				BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget,
				Format = Format.B8G8R8A8_UNorm,
				Width = w,
				Height = h,
				MipLevels = 1,
				SampleDescription = new SampleDescription(App.Renderer_MSAA, 0),
				Usage = ResourceUsage.Default,
				OptionFlags = ResourceOptionFlags.Shared,
				CpuAccessFlags = CpuAccessFlags.None,
				ArraySize = 1
			};
			var DepthDesc = new Texture2DDescription()
			{
				BindFlags = BindFlags.DepthStencil,
				Format = Format.D32_Float,
				Width = w,
				Height = h,
				MipLevels = 1,
				SampleDescription = new SampleDescription(App.Renderer_MSAA, 0),
				Usage = ResourceUsage.Default,
				OptionFlags = ResourceOptionFlags.None,
				CpuAccessFlags = CpuAccessFlags.None,
				ArraySize = 1
			};

			// All six resources are created together, so a non-null SharedTexture means the whole
			// set exists and must be released before it is replaced.
			if (SharedTexture != null)
			{
				SharedTexture.Dispose();
				MSAATexture.Dispose();
				DepthTexture.Dispose();
				RenderView.Dispose();
				MSAAView.Dispose();
				DepthView.Dispose();
			}
			SharedTexture = new Texture2D(Renderer.device, shaderTextureDesc);
			MSAATexture = new Texture2D(Renderer.device, MSAAShaderTextureDesc);
			DepthTexture = new Texture2D(Renderer.device, DepthDesc);

			RenderView = new RenderTargetView(Renderer.device, SharedTexture);
			MSAAView = new RenderTargetView(Renderer.device, MSAATexture);
			DepthView = new DepthStencilView(Renderer.device, DepthTexture);

			// On the first size change the image may not exist yet, and Loaded then sets the back
			// buffer itself.
			if (DX9Image != null)
			{
				DX9Image.SetBackBuffer(SharedTexture);
			}
		}

        /// <summary>
        /// Returns the device scale factors for X and Y, read from the diagonal of
        /// TransformToDevice. That is 1.0 at 96 DPI and 1.5 at 144 DPI. Both are 0 when the element
        /// has no presentation source.
        /// </summary>
        public static double[] GetDPIScale(UIElement element)
        {
            //DP = 96 DPI
            PresentationSource presentationSource = PresentationSource.FromVisual(element);
            double DpiScaleX = 0;
            double DpiScaleY = 0;
            if (presentationSource != null)
            {
                DpiScaleX = (presentationSource.CompositionTarget.TransformToDevice.M11);
                DpiScaleY = (presentationSource.CompositionTarget.TransformToDevice.M22);
            }
            return new double[] { DpiScaleX, DpiScaleY };
        }

        /// <summary>
        /// Same lookup as GetDPIScale, but multiplied by 96 to give DPI. For example, a scale of
        /// 1.25 gives 120.
        /// </summary>
        public static double[] GetDPI(UIElement element)
        {
            //DP = 96 DPI
            PresentationSource presentationSource = PresentationSource.FromVisual(element);
            double DpiScaleX = 0;
            double DpiScaleY = 0;
            if (presentationSource != null)
            {
                DpiScaleX = (presentationSource.CompositionTarget.TransformToDevice.M11) * 96.0;
                DpiScaleY = (presentationSource.CompositionTarget.TransformToDevice.M22) * 96.0;
            }
            return new double[] { DpiScaleX, DpiScaleY };
        }
    
        /// <summary>
        /// Converts the element's desired size from device-independent units into pixels. When the
        /// element is not in a visual tree, a temporary HwndSource supplies a device transform.
        /// </summary>
        public Size GetElementPixelSize(UIElement element)
		{
			PresentationSource presentationSource = PresentationSource.FromVisual(element);
			Matrix matrix;
			if (presentationSource != null)
				matrix = presentationSource.CompositionTarget.TransformToDevice;
			else using (var source = new System.Windows.Interop.HwndSource(new System.Windows.Interop.HwndSourceParameters()))
				matrix = source.CompositionTarget.TransformToDevice;
    
			// An all-zero DesiredSize means the element has not been measured. It is measured with
			// unlimited space first so the size reflects its content.
			if (element.DesiredSize == new Size())
				element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
    
			return (Size)(matrix.Transform((Vector)element.DesiredSize));
		}
		
		/// <summary>
		/// Scales the given size into pixels with the same transform lookup. The element is
		/// measured only when inSize is empty, and the result is still derived from inSize.
		/// </summary>
		public Size GetElementPixelSize(UIElement element, Size inSize)
		{
			PresentationSource presentationSource = PresentationSource.FromVisual(element);
			Matrix matrix;
			if (presentationSource != null)
				matrix = presentationSource.CompositionTarget.TransformToDevice;
			else using (var source = new System.Windows.Interop.HwndSource(new System.Windows.Interop.HwndSourceParameters()))
				matrix = source.CompositionTarget.TransformToDevice;
    
			if (inSize == new Size())
				element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
    
			return (Size)(matrix.Transform((Vector)inSize));
		}

		private void Dispatcher_ShutdownStarted(object sender, EventArgs e_)
		{
			ShutdownD3D();
		}

		/// <summary>
		/// Creates the image and binds it to x_image before the null check on RenderEngine. It uses
		/// whatever SharedTexture the size handler has already built.
		/// </summary>
		private void SlimDXControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;
			
			DX9Image = new ManagedDX9Image();
			DX9Image.IsFrontBufferAvailableChanged += OnIsFrontBufferAvailableChanged;
			
			// Set the source of the D3DImage control
			x_image.Source = DX9Image;

			if (RenderEngine == null)
			{
				throw new InvalidOperationException("unable to initialize D3D control");
			}

			// Set the backbuffer to the shared Texture2d
			DX9Image.SetBackBuffer(SharedTexture);

			// Begin custom rendering
			BeginRendering();
		}
		
		/// <summary>
		/// Marks the canvas dirty and posts a request. The request is always newer than LastRender
		/// even if the clock has not moved: with LastRender at 1000 and the current tick at 1000,
		/// it becomes 1001.
		/// </summary>
		public void Rerender()
		{
			if(RenderEngine != null) RenderEngine.CanvasInvalid = true;
			RenderRequest = Math.Max(DateTime.UtcNow.Ticks, LastRender + 1);
		}
		
		/// <summary>
		/// Sets ForceRepaint so the next frame renders regardless of tick order. After that frame,
		/// OnRendering posts a normal Rerender as well.
		/// </summary>
		public void ForceRerender()
		{
			if (RenderEngine != null) RenderEngine.CanvasInvalid = true;
			RenderRequest = DateTime.UtcNow.Ticks;
			ForceRepaint = true;
		}
		
		/// <summary>
		/// Blocks the calling thread, checking every 10 ms until OnRendering clears CanvasInvalid.
		/// It then waits one more interval. It must not be called on the thread that runs
		/// OnRendering, or the flag can never clear.
		/// </summary>
		public void AwaitRerender()
		{
			if (RenderEngine == null) return;
			while (RenderEngine.CanvasInvalid)
				System.Threading.Thread.Sleep(10);
			System.Threading.Thread.Sleep(10);
		}

		/// <summary>
		/// Runs once per WPF composition frame. Any exception is printed and the frame is skipped.
		/// </summary>
		private void OnRendering(object sender, EventArgs e)
		{
			try
			{
				// While hidden, the request stays pending, so the frame renders once the control
				// is visible again.
				if (Visibility != Visibility.Visible) return;
				lock (Locker)
				{
					if (RenderRequest > LastRender || ForceRepaint)
					{
						// A null frame query leaves LastRender unchanged, so the same request is
						// retried on the next frame while the image is still invalidated.
						LastFrameQuery = RenderEngine.Render();
						if (LastFrameQuery != null)
						{
							LastFrameQuery.TryFetchResult();
							DX9Image.Invalidate();
							RenderEngine.CanvasInvalid = false;
							LastFrameQuery = null;
							LastRender = RenderRequest;
							// A forced frame posts one more ordinary request and then clears the
							// flag, which causes a second render pass.
							if(ForceRepaint)
							{
								Rerender();
								ForceRepaint = false;
							}
						}
						else
							DX9Image.Invalidate();
					}
				}
			}
			catch (Exception ex)
			{
				Program.Print(System.Drawing.Color.Red, "SlimDX", ex.Message + "\n" + ex.StackTrace);
			}
			finally
			{

			}
		}

		/// <summary>
		/// Hooks the per-frame callback only while the image reports its front buffer as available.
		/// </summary>
		private void BeginRendering()
		{
			if (DX9Image.IsFrontBufferAvailable)
			{
				DX9Image.SetBackBuffer(SharedTexture);
				CompositionTarget.Rendering += OnRendering;
			}
		}

		private void EndRendering()
		{
			CompositionTarget.Rendering -= OnRendering;
		}

		/// <summary>
		/// Stops the frame callback when the front buffer is lost and resumes it when the buffer
		/// returns.
		/// </summary>
		void OnIsFrontBufferAvailableChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (DX9Image.IsFrontBufferAvailable)
			{
				BeginRendering();
			}
			else
			{
				EndRendering();
			}
		}

		private void x_image_LayoutUpdated(object sender, EventArgs e)
		{

		}
	}
}
