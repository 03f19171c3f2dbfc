using System.Windows.Forms;

namespace Visulaization.BaseGUI
{
    /// <summary>
    /// The viewport with the slicing and ray-casting controls and the transfer function editor;
    /// BaseUserInterfaceController wires them.
    /// </summary>
    public partial class BaseUserInterface : UserControl
    {
        public BaseUserInterface()
        {
            InitializeComponent();
        }
    }
}
