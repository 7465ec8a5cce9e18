using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Helpers of the Quadri model on feature catalogue standards.
    /// </summary>
    public static class QuadriModelUtils
    {
        /// <summary>
        /// The standards a feature catalogue standard conforms to: the parts after the first of
        /// <paramref name="standard"/> ("NVDB|SOSI" conforms to SOSI), each of any version, open and merged like its
        /// own.
        /// </summary>
        public static IList<ModelInfo> GetConformsTo(string standard)
        {
            List<ModelInfo> conformsTo = new List<ModelInfo>();
            if (string.IsNullOrWhiteSpace(standard))
            {
                return conformsTo;
            }

            string[] parts = standard.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < parts.Length; i++)
            {
                conformsTo.Add(ModelInfo.CreateNew(parts[i].Trim(), new Version(), ModelInfo.CompatibilityFlags.Open | ModelInfo.CompatibilityFlags.Merge));
            }
            return conformsTo;
        }
    }
}
