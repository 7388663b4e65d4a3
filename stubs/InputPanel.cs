// Stand-in for the Windows CE soft input panel (Microsoft.WindowsCE.Forms.InputPanel), which is
// the device's own. This panel stays closed: it is never enabled and never raises EnabledChanged.
using System;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public event EventHandler EnabledChanged
        {
            add { }
            remove { }
        }

        public bool Enabled
        {
            get { return false; }
        }

        public Rectangle Bounds
        {
            get { return Rectangle.Empty; }
        }
    }
}
