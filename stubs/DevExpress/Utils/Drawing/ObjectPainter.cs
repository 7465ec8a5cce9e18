// Stands in for DevExpress: draws one kind of element.
namespace DevExpress.Utils.Drawing
{
    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);

        /// <summary>Draws an element with its painter on the cache.</summary>
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            e.Cache = cache;
            painter.DrawObject(e);
        }
    }
}
