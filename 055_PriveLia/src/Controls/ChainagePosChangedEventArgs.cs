using System;

namespace PriveLia.Controls
{
    /// <summary>
    /// The chainage under the pointer in the reference line presenter, with a second one where the
    /// mode shows two (a split, or an interval with ExtraChainage at its start).
    /// </summary>
    public class ChainagePosChangedEventArgs : EventArgs
    {
        public enum ChainageMode
        {
            CHAINAGEMODESINGLE,
            CHAINAGEMODECOJOIN,
            CHAINAGEMODESPLITS,
            CHAINAGEMODEONEBAR
        }

        public ChainagePosChangedEventArgs(ChainageMode mode, double chainage, double extraChainage)
        {
            Mode = mode;
            Chainage = chainage;
            ExtraChainage = extraChainage;
        }

        public ChainageMode Mode { get; private set; }

        public double Chainage { get; private set; }

        public double ExtraChainage { get; private set; }
    }
}
