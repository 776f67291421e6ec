/*
 * Declares coredll.dll imports for changing the power state and for AlphaBlend, along with the
 * BlendFunction structure that AlphaBlend takes by value. Sequential layout keeps the structure's
 * four bytes in their native order.
 */
using System;
using System.Runtime.InteropServices;

namespace CHTEditor
{
	/// <summary>
	/// The BLENDFUNCTION that AlphaBlend takes. AlphaFormat 0 uses SourceConstantAlpha alone.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BlendFunction
	{
		public byte BlendOp;
		public byte BlendFlags;
		/// <summary>
		/// 0 leaves the source fully transparent and 255 draws it fully opaque.
		/// </summary>
		public byte SourceConstantAlpha;
		public byte AlphaFormat;
	}

	/// <summary>
	/// Device calls in coredll.
	/// </summary>
	public static class PlatformAPIs
	{
		public const int POWER_STATE_RESET = 0x00800000;

		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int SetSystemPowerState(string psState, int StateFlags, int Options);

		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest,
			IntPtr hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, BlendFunction blendFunction);
	}
}
