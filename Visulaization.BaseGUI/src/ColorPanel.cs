using System.Windows.Forms;

namespace Visulaization.BaseGUI
{
    /// <summary>
    /// The strip under a transfer function editor; the editor attached to it paints the colour
    /// gradient of its points.
    /// </summary>
    public class ColorPanel : Panel
    {
        public ColorPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
    }
}
