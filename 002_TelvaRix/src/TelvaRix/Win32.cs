/*
 * Gives access to two user32 calls, one that turns a window-relative point into screen coordinates
 * and one that moves and resizes a window, along with a POINT struct laid out for them.
 */
using System;
using System.Windows;


namespace TelvaRix
{
    #region Win32 helper types

    internal static class Win32
    {
        #region Methods

        /// <summary>
        /// Converts lpPoint from client to screen coordinates in place, and returns false on
        /// failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        #endregion

        #region Types

        /// <summary>
        /// Holds two 32-bit fields in order, matching the native POINT that ClientToScreen fills
        /// through ref.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Convert.ToInt32 rounds the WPF double coordinates to the nearest integer, with
            /// halves going to the even number, e.g. 2.5 becomes 2.
            /// </summary>
            public POINT(Point pt)
            {
                this.X = Convert.ToInt32(pt.X);
                this.Y = Convert.ToInt32(pt.Y);
            }
        }

        #endregion
    }

    #endregion
}
