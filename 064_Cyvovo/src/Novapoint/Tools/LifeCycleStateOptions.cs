using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The life cycle the imported objects get: whether they exist, their phase, and the dates
    /// they are valid from and, when set, until.
    /// </summary>
    public class LifeCycleStateOptions
    {
        /// <summary>The earliest start date the reader settings hold, and the start date of new options.</summary>
        public static readonly DateTime DefaultStartDate = new DateTime(2000, 1, 1);

        public LifeCycleStateOptions()
        {
            Reset();
        }

        public bool FeatureExistance { get; set; }

        public string Phase { get; set; }

        /// <summary>The phase values the phase is chosen from, as the reader options share them.</summary>
        public List<string> PhaseValueList { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>Whether <see cref="EndDate"/> applies.</summary>
        public bool IsEndDateSet { get; set; }

        /// <summary>Back to the values of new options: no phase, valid from the default start date, no end date.</summary>
        public void Reset()
        {
            FeatureExistance = false;
            Phase = string.Empty;
            StartDate = DefaultStartDate;
            EndDate = DateTime.Today;
            IsEndDateSet = false;
        }

        /// <summary>Takes every value of the other options.</summary>
        public void Assign(LifeCycleStateOptions other)
        {
            FeatureExistance = other.FeatureExistance;
            Phase = other.Phase;
            StartDate = other.StartDate;
            EndDate = other.EndDate;
            IsEndDateSet = other.IsEndDateSet;
        }

        /// <summary>Whether the other options give the same life cycle; the end date counts only where set.</summary>
        public bool IsEqual(LifeCycleStateOptions other)
        {
            return other != null
                && FeatureExistance == other.FeatureExistance
                && Phase == other.Phase
                && StartDate == other.StartDate
                && IsEndDateSet == other.IsEndDateSet
                && (!IsEndDateSet || EndDate == other.EndDate);
        }
    }
}
