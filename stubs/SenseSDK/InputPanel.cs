// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft keyboard of a Windows Mobile
// device. A desktop has a real keyboard, so showing or hiding it only records the choice.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel()
        {
        }

        public InputPanel(IContainer Container)
        {
            Container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}
