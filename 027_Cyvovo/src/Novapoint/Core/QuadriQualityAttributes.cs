#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The quality of a piece of geometry, as its shape attributes hold it: the measuring method and accuracy in
    /// plan and in height, the visibility and the tolerance; null where not given.
    /// </summary>
    public class QuadriQualityAttributes
    {
        public int? Method { get; set; }

        public int? Accuracy { get; set; }

        public int? MethodHeight { get; set; }

        public int? AccuracyHeight { get; set; }

        public int? Visibility { get; set; }

        public int? Tolerance { get; set; }
    }
}
