/*
 * Base class for interactive tools, plus static dispatch of WPF input. Each static handler first
 * refreshes shared static state: modifier keys, button states, pointer position and the surface
 * under the pointer. It then calls the selected tool's instance override, which reads that state
 * rather than event arguments. AllowDrag and AllowMouseWheel let the selected tool veto panning
 * and zooming. Tab state is kept per tool instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GURU2.Rendering;
using GURU2.Utilities;
using GURU2.Data;

namespace GURU2.Tools
{
	public abstract class Tool
	{
		/// <summary>
		/// The surface currently under the pointer; MouseLeave sets it to null.
		/// </summary>
		public static RenderSurface RenderSurface = null;
		/// <summary>
		/// Updated after every move; for other events, only when no tool is selected.
		/// </summary>
		public static RenderSurface LastRenderSurface = null;
		public static Point MousePosition = new Point(0.0f, 0.0f);
		public static Point LastMousePosition = new Point(0.0f, 0.0f);
		public static Key KeyAction;

		public int SelectedTab = 0;
		public string Tab = "";
		public List<TabItem> TabPages = new List<TabItem>();
		public static Tool SelectedTool = null;
		/// <summary>
		/// Scaled wheel delta, set by MouseWheel before the tool's handler runs.
		/// </summary>
		public static double WheelChange = double.NegativeInfinity;
		public static bool ControlKey = false;
		public static bool ShiftKey = false;
		public static bool AltKey = false;
		public static MouseButton PressedButton = MouseButton.Left;
		public static MouseButton ReleasedButton = MouseButton.Left;
		/// <summary>
		/// Initialized from the live mouse state when the class is first initialized.
		/// </summary>
		public static MouseButtonState LeftButtonState = Mouse.LeftButton;
		public static MouseButtonState RightButtonState = Mouse.RightButton;
		public static bool LeftButtonDown = false;
		public static bool RightButtonDown = false;

		//Tools always require a tool instance
		protected Tool()
		{ }

		public static Cursor ToolCursor = Cursors.Arrow;

		public abstract void OnSelect();
		public abstract void OnChangeDataset(DataBinding db, Dataset ds);

		/// <summary>
		/// Stores the new tab and re-renders every surface, because overlays depend on the tab.
		/// </summary>
		public virtual void OnChangeTab(int NewTab, string Tab)
		{
			SelectedTab = NewTab;
			this.Tab = Tab;
			Renderer.RerenderAll();
		}

		public abstract bool MouseDown();
		public abstract bool MouseUp();
		public abstract bool MouseMove(RenderSurface RenderSurface);
		public abstract bool MouseWheel();
		public abstract bool MouseEnter(RenderSurface RenderSurface);
		public abstract bool MouseLeave(RenderSurface RenderSurface);
		public abstract bool KeyDown();
		public abstract bool KeyUp();
		//Tool specific rendering change depending on mode. Temporarily modifies or uploads
		//the target render surface's view matrix.
		public abstract void DrawOverlay(RenderSurface RenderSurface);
		public abstract bool SuppressDrag();
		public abstract bool SuppressMouseWheel();
		/// <summary>
		/// Dragging is allowed when no tool is selected.
		/// </summary>
		public static bool AllowDrag()
		{
			if (SelectedTool == null)
				return true;
			return !SelectedTool.SuppressDrag();
		}
		public static bool AllowMouseWheel()
		{
			if (SelectedTool == null)
				return true;
			return !SelectedTool.SuppressMouseWheel();
		}
		public static bool MouseDown(MouseEventArgs e, RenderSurface Panel)
		{
			UpdateKeyModifiers();
			RenderSurface = Panel;
			MousePosition = e.GetPosition(Panel.control);
			// A button counts as pressed only if its state changed since the last stored state. If
			// both changed, left wins; if neither changed, PressedButton keeps its previous value.
			if (LeftButtonState != e.LeftButton && e.LeftButton == MouseButtonState.Pressed)
				PressedButton = MouseButton.Left;
			else if (RightButtonState != e.RightButton && e.RightButton == MouseButtonState.Pressed)
				PressedButton = MouseButton.Right;
			// The stored states come from the live Mouse device, not from e, and act as the
			// baseline for the next comparison.
			LeftButtonState = Mouse.LeftButton;
			RightButtonState = Mouse.RightButton;
			if (SelectedTool != null) {
				return SelectedTool.MouseDown();
			}
			else {
				LastRenderSurface = RenderSurface;
				return false;
			}
		}
		public static bool MouseUp(MouseEventArgs e, RenderSurface Panel)
		{
			UpdateKeyModifiers();
			RenderSurface = Panel;
			MousePosition = e.GetPosition(Panel.control);
			if (LeftButtonState != e.LeftButton && e.LeftButton == MouseButtonState.Released)
				ReleasedButton = MouseButton.Left;
			else if (RightButtonState != e.RightButton && e.RightButton == MouseButtonState.Released)
				ReleasedButton = MouseButton.Right;
			LeftButtonState = Mouse.LeftButton;
			RightButtonState = Mouse.RightButton;
			if (SelectedTool != null) {
				return SelectedTool.MouseUp();
			}
			else {
				LastRenderSurface = RenderSurface;
				return false;
			}
		}
		public static bool MouseMove(MouseEventArgs e, RenderSurface Panel)
		{
			bool Update = false;
			UpdateKeyModifiers();
			RenderSurface = Panel;
			MousePosition = e.GetPosition(Panel.control);
			if (SelectedTool != null) {
				Update = SelectedTool.MouseMove(Panel);
			}
			LastRenderSurface = RenderSurface;
			return Update;
		}
		public static bool MouseWheel(MouseWheelEventArgs e, RenderSurface Panel)
		{
			UpdateKeyModifiers();
			RenderSurface = Panel;
			MousePosition = e.GetPosition(Panel.control);
			// A standard 120-unit notch gives -0.2, so scrolling forward yields a negative change.
			WheelChange = e.Delta / -600.0;
			if (SelectedTool != null) {
				return SelectedTool.MouseWheel();
			}
			else {
				LastRenderSurface = RenderSurface;
				return false;
			}
		}
		public static bool MouseEnter(EventArgs e, RenderSurface Panel)
		{
			UpdateKeyModifiers();
			RenderSurface = Panel;
			if (SelectedTool != null) {
				return SelectedTool.MouseEnter(Panel);
			}
			else {
				LastRenderSurface = RenderSurface;
				return false;
			}
		}
		public static bool MouseLeave(EventArgs e, RenderSurface Panel)
		{
			UpdateKeyModifiers();
			// Cleared before forwarding; the tool still receives the panel it left as an argument.
			RenderSurface = null;
			if (SelectedTool != null) {
				return SelectedTool.MouseLeave(Panel);
			}
			else {
				LastRenderSurface = RenderSurface;
				return false;
			}
		}
		public static bool KeyDown(KeyEventArgs e)
		{
			UpdateKeyModifiers();
			KeyAction = e.Key;
			if (SelectedTool != null)
				return SelectedTool.KeyDown();
			return false;
		}

		public static bool KeyUp(KeyEventArgs e)
		{
			UpdateKeyModifiers();
			KeyAction = e.Key;
			if (SelectedTool != null)
				return SelectedTool.KeyUp();
			return false;
		}

		/// <summary>
		/// Reads the live keyboard and mouse state; each static dispatcher calls this first so
		/// tools see current modifiers.
		/// </summary>
		public static void UpdateKeyModifiers()
		{
			ControlKey = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
			ShiftKey = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
			AltKey = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
			LeftButtonDown = Mouse.LeftButton == MouseButtonState.Pressed;
			RightButtonDown = Mouse.RightButton == MouseButtonState.Pressed;
		}
	}
}
