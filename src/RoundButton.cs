/*
 * Clips a button to an ellipse inset two pixels from each edge, rebuilding the region on every
 * resize before the base handler runs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Exam_Center
{
    internal class RoundButton : Button
    {
        protected override void OnResize(System.EventArgs e)

        {
            using (GraphicsPath mPath = new GraphicsPath())
            {
                mPath.AddEllipse(new Rectangle(2, 2, Width - 5, Height - 5));
                Region = new Region(mPath);
            }

            base.OnResize(e);
        }
    }
}
