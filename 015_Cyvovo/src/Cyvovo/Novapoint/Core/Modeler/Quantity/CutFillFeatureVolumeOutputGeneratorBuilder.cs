/*
 * Holds the settings for a cut/fill volume computation as plain read-write properties over private
 * fields. These are two feature ids, two elevations, a native handle to input features, three
 * flags for which outputs to create, and type, classification, purpose and material ids and values
 * for those outputs. No setter validates or derives anything, so each property returns exactly
 * what was last assigned, or the C# default if it was never set. Disposal follows the standard
 * pattern, with the public Dispose forwarding to the overridable Dispose(bool).
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    using System;
    using System.Runtime.InteropServices;

    public class CutFillFeatureVolumeOutputGeneratorBuilder : ResultMethodBuilder, IDisposable
    {
        /// <summary>
        /// Defaults to 0 until assigned; nothing here checks that it names a real feature or that
        /// it differs from baseFeatureId.
        /// </summary>
        private int comparisonFeatureId;

        public int ComparisonFeatureId
        {
            get
            {
                return this.comparisonFeatureId;
            }
            set
            {
                this.comparisonFeatureId = value;
            }
        }

        private int baseFeatureId;

        public int BaseFeatureId
        {
            get
            {
                return this.baseFeatureId;
            }
            set
            {
                this.baseFeatureId = value;
            }
        }

        /// <summary>
        /// Elevations are stored exactly as given and are 0.0 when unset; no unit or range is
        /// enforced here.
        /// </summary>
        private double comparisonElevation;

        public double ComparisonElevation
        {
            get
            {
                return this.comparisonElevation;
            }
            set
            {
                this.comparisonElevation = value;
            }
        }

        private double baseElevation;

        public double BaseElevation
        {
            get
            {
                return this.baseElevation;
            }
            set
            {
                this.baseElevation = value;
            }
        }

        /// <summary>
        /// Defaults to IntPtr.Zero; this class only stores the handle and neither reads through it
        /// nor frees it.
        /// </summary>
        private IntPtr inputFeatures;

        public IntPtr InputFeatures
        {
            get
            {
                return this.inputFeatures;
            }
            set
            {
                this.inputFeatures = value;
            }
        }


        /// <summary>
        /// All three creation flags start false, so a builder that is never configured requests
        /// none of the cut, fill or intersection outputs.
        /// </summary>
        private bool doCreateCut;

        public bool DoCreateCut
        {
            // U1 marshals this bool across interop as a single byte instead of the default
            // four-byte Win32 BOOL, so the native side must use a one-byte bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.doCreateCut;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.doCreateCut = value;
            }
        }

        private bool doCreateFill;

        public bool DoCreateFill
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.doCreateFill;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.doCreateFill = value;
            }
        }

        private bool doCreateIntersection;

        public bool DoCreateIntersection
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.doCreateIntersection;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.doCreateIntersection = value;
            }
        }

        /// <summary>
        /// Like the other type, classification, purpose and material ids, this is 0 when never
        /// assigned.
        /// </summary>
        private int fillFeatureTypeId;

        public int FillFeatureTypeId
        {
            get
            {
                return this.fillFeatureTypeId;
            }
            set
            {
                this.fillFeatureTypeId = value;
            }
        }

        private int cutCivilEngineeringClassificationValueId;

        public int CutCivilEngineeringClassificationValueId
        {
            get
            {
                return this.cutCivilEngineeringClassificationValueId;
            }
            set
            {
                this.cutCivilEngineeringClassificationValueId = value;
            }
        }

        /// <summary>
        /// Unlike the ids, the string values default to null rather than empty, so readers must
        /// handle null.
        /// </summary>
        private string cutCivilEngineeringClassificationValue;

        public string CutCivilEngineeringClassificationValue
        {
            get
            {
                return this.cutCivilEngineeringClassificationValue;
            }
            set
            {
                this.cutCivilEngineeringClassificationValue = value;
            }
        }

        private int cutLayerClassificationValueId;

        public int CutLayerClassificationValueId
        {
            get
            {
                return this.cutLayerClassificationValueId;
            }
            set
            {
                this.cutLayerClassificationValueId = value;
            }
        }

        private string cutLayerClassificationValue;

        public string CutLayerClassificationValue
        {
            get
            {
                return this.cutLayerClassificationValue;
            }
            set
            {
                this.cutLayerClassificationValue = value;
            }
        }

        private int fillPurposeValueId;

        public int FillPurposeValueId
        {
            get
            {
                return this.fillPurposeValueId;
            }
            set
            {
                this.fillPurposeValueId = value;
            }
        }

        private int fillMaterialValueId;

        public int FillMaterialValueId
        {
            get
            {
                return this.fillMaterialValueId;
            }
            set
            {
                this.fillMaterialValueId = value;
            }
        }

        private int intersectionFeatureTypeId;

        public int IntersectionFeatureTypeId
        {
            get
            {
                return this.intersectionFeatureTypeId;
            }
            set
            {
                this.intersectionFeatureTypeId = value;
            }
        }

        private void ReleaseResources()
        {
        }

        /// <summary>
        /// When disposing is false, as on a finalizer path, nothing is released, because other
        /// managed objects may already be finalized at that point; overrides extend this method.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector to skip finalization, because cleanup has already run
            // through Dispose(true).
            GC.SuppressFinalize(this);
        }
    }
}
