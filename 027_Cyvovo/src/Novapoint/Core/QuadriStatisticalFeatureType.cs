/*
 * Exposes the native statistical feature type set held by this pooled wrapper as an IntPtr. It
 * copies another wrapper's set by passing that pointer, cast back to its native type, to the Clone
 * overload that takes a native pointer.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriStatisticalFeatureType : QuadriPooledObject
    {
        private unsafe global::nvdb.StatisticalFeatureTypeSet* m_NativeStatisticalFeatureTypeSet;

        public virtual unsafe System.IntPtr StatisticalFeatureTypeSetPtr
        {
            get
            {
                System.IntPtr result = new System.IntPtr(this.m_NativeStatisticalFeatureTypeSet);
                return result;
            }
        }

        public unsafe void Clone(QuadriStatisticalFeatureType source)
        {
            global::System.IntPtr pointer = source.StatisticalFeatureTypeSetPtr;
            // The IntPtr from the source is converted back to a typed pointer, so a source holding
            // no native set passes a null pointer on.
            this.Clone((global::nvdb.StatisticalFeatureTypeSet*)pointer.ToPointer());
        }

    }
}
