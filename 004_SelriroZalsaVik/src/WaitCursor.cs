/*
 * Switches the WPF mouse override cursor to the wait cursor while an instance is alive, and
 * Dispose restores the previous override, so a using block marks the busy period.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Selriro.ZalsaVik {
    public class WaitCursor : IDisposable {
        private Cursor _previousCursor;

        public WaitCursor() {
            _previousCursor = Mouse.OverrideCursor;

            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose() {
            Mouse.OverrideCursor = _previousCursor;
        }

        #endregion
    }
}
