/*
 * Shows the wait cursor inside a using block: the constructor saves and replaces Cursor.Current,
 * and Dispose restores the saved cursor.
 */
using System;
using System.Windows.Forms;

namespace EvaluadorNet
{
    public class WaitCursor : IDisposable
    {
        private Cursor currentCursor;

        public WaitCursor()
        {
            currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = currentCursor;
        }
    }
}
