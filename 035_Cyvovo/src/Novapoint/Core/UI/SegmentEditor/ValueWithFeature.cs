/*
 * Pairs a value with the feature item it belongs to, in two public fields.
 */
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class ValueWithFeature
    {
        public object Value;

        public QuadriFeatureItem Feature;

        public ValueWithFeature(QuadriFeatureItem f, object v)
        {
            Feature = f;
            Value = v;
        }
    }
}
