/*
 * Forces a WPF element to process pending dispatcher work down to Render priority by synchronously
 * invoking an empty delegate.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;

namespace TelvaRix
{
    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate () { };

        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
