/*
 * Sends trace output into a WinForms TextBox. Write and WriteLine pass the text through
 * Control.Invoke, so the append runs on the thread that owns the box, and the tracing thread
 * blocks until the append is done.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
    public class TextBoxTraceListener : TraceListener
    {
        private TextBox _target;
        private StringSendDelegate _invokeWrite;

        public TextBoxTraceListener(TextBox target)
        {
            _target = target;
            _invokeWrite = new StringSendDelegate(SendString);
        }

        public override void Write(string message)
        {
            _target.Invoke(_invokeWrite, new object[] { message });
        }

        public override void WriteLine(string message)
        {
            // WriteLine adds Environment.NewLine to the text before the append.
            _target.Invoke(_invokeWrite, new object[] { message + System.Environment.NewLine });
        }

        private void SendString(string message)
        {
            _target.AppendText(message);
        }

        private delegate void StringSendDelegate(string message);
    }
}
