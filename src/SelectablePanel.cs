/*
 * Makes a panel focusable, and it takes focus on any mouse press before the usual mouse-down
 * handling runs.
 */
using System.Windows.Forms;

namespace ZALVETIA.Rescue
{
    public class SelectablePanel : Panel
    {
        public SelectablePanel()
        {
            this.SetStyle(ControlStyles.Selectable, true);
            this.TabStop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            base.OnMouseDown(e);
        }
    }
}
