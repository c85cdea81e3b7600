/*
 * Test-only stand-in for WPF's MessageBox (PresentationFramework, which Mono lacks), so that the
 * setup's non-WPF methods whose error paths show a WPF box can run under Mono in the tests. It
 * writes the text to the console and answers OK. ProgressBar is only the type the cleanup's
 * signature names. Nothing outside tests/ uses it.
 */
namespace System.Windows
{
    public enum MessageBoxButton { OK, OKCancel, YesNoCancel = 3, YesNo }
    public enum MessageBoxImage { None, Hand = 16, Question = 32, Exclamation = 48, Asterisk = 64 }
    public enum MessageBoxResult { None, OK, Cancel, Yes = 6, No }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.WriteLine(caption + ": " + text);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Controls
{
    public class ProgressBar { }
}
