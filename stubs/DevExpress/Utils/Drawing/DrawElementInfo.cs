// Stands in for DevExpress: an inner element of a drawn header (such as its sort mark): its painter and what it draws.
namespace DevExpress.Utils.Drawing
{
    public class DrawElementInfo
    {
        public DrawElementInfo(ObjectPainter painter, ObjectInfoArgs info)
        {
            ElementPainter = painter;
            ElementInfo = info;
            Visible = true;
        }

        public ObjectPainter ElementPainter { get; private set; }

        public ObjectInfoArgs ElementInfo { get; private set; }

        public bool Visible { get; set; }
    }
}
