/*
 * Extends the window frame into the client area by the given margins, scaled from 96-DPI units to
 * the window's DPI, after making the WPF background transparent so the frame shows through.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace Y_Product
{
	public class VistaGlassHelper
	{
		#region Glass Extending

		//DLL libraries used for manipulating aero
		[StructLayout(LayoutKind.Sequential)]
		public struct Margins
		{
			public int cxLeftWidth;
			public int cxRightWidth;
			public int cyTopHeight;
			public int cyBottomHeight;

		}
		[DllImport("DwmApi.dll")]
		public static extern int DwmExtendFrameIntoClientArea(
			IntPtr hwnd,
			ref Margins pMarInset);

		/// <summary>
		/// Each side is scaled by DpiX divided by 96; at 144 DPI a margin of 10 becomes 15, and 7
		/// becomes 10 because Convert.ToInt32 rounds 10.5 to the even value.
		/// </summary>
		public static Margins GetDpiAdjustedMargins(IntPtr windowHandle,
			int left, int right, int top, int bottom)
		{
			Graphics g = Graphics.FromHwnd(windowHandle);
			float dpix = g.DpiX;
			float dpiy = g.DpiY;
			g.Dispose();

			Margins m = new Margins();
			m.cxLeftWidth = Convert.ToInt32(left * (dpix / 96));
			m.cxRightWidth = Convert.ToInt32(right * (dpix / 96));
			m.cyTopHeight = Convert.ToInt32(top * (dpix / 96));
			m.cyBottomHeight = Convert.ToInt32(bottom * (dpix / 96));
			return m;
		}

		/// <summary>
		/// Needs a window that already has a handle; the return value is true when the DWM call
		/// reports success with a result of zero.
		/// </summary>
		public static bool ExtendGlass(Window win, int left, int right, int top, int bottom)
		{
			WindowInteropHelper helper = new WindowInteropHelper(win);
			IntPtr windowHandle = helper.Handle;
			HwndSource hs = HwndSource.FromHwnd(windowHandle);
			hs.CompositionTarget.BackgroundColor = System.Windows.Media.Colors.Transparent;

			Margins m = GetDpiAdjustedMargins(windowHandle, left, right, top, bottom);
			int result = DwmExtendFrameIntoClientArea(hs.Handle, ref m);
			return (result == 0);
		}

		#endregion
	}
}
