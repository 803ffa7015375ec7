using System.IO;
using System.Windows.Forms;

namespace Galrarel5Plugin.Objects
{
    /// <summary>
    /// Builds WinForms cursors from the .cur files kept in the resources.
    /// </summary>
    public static class CursorHelper
    {
        public static Cursor Load(byte[] cursorFile)
        {
            using (var stream = new MemoryStream(cursorFile))
            {
                return new Cursor(stream);
            }
        }
    }
}
