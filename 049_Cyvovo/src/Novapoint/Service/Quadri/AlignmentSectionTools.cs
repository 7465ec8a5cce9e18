using System;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Service.Quadri {
    //summary<>
    //Creates and destroys the native SectionMaker, and converts results to Novapoint class SpatialSection.
    //</summary>
    public class AlignmentSectionTools:IDisposable {
        /// <summary>
        /// This instance owns the native block. The constructor allocates it, and only Dispose
        /// releases it.
        /// </summary>
        unsafe SectionMaker* m_sectionMaker;
        public unsafe AlignmentSectionTools(Guid modelGuid) {
            unsafe { m_sectionMaker = (SectionMaker*)Module1.AllocateMemory(24ul); }
            try {
                unsafe {
                    // If the allocation returned null, construction is skipped and the pointer
                    // stays null, so Dispose has nothing to free.
                    if (m_sectionMaker != null) {
                        m_sectionMaker = Module1.construct_SectionMaker(m_sectionMaker, ObjectCacheManager.Instance().GetSectionGenerator(modelGuid));
                    }
                }
            }
            catch (Exception) {
                // Construction did not complete, so the block is freed without running the
                // destructor. The size passed here must match the allocation.
                unsafe { Module1.@delete(m_sectionMaker, 24ul); }
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        //summary>
        //Dispose(bool disposing) executes in two distinct scenarios.
        //If disposing equals true, the method has been called directly
        //or indirectly by a user's code. Managed and unmanaged resources
        //can be disposed.
        //If disposing equals false, the method has been called by the 
        //runtime from inside the finalizer and you should not reference 
        //other objects. Only unmanaged resources can be disposed.
        //</summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected unsafe virtual void Dispose(bool disposing) {
            if (disposing) {
                unsafe {
                    // The field is set to null after freeing, so a repeated Dispose sees null and
                    // never frees the block twice.
                    SectionMaker* aSectionMaker = m_sectionMaker;
                    if (aSectionMaker != null) {
                        // The native destructor must run before the memory is handed back with the
                        // same size used to allocate it.
                        Module1.destruct_SectionMaker(aSectionMaker);
                        Module1.@delete(aSectionMaker, 24ul);
                        m_sectionMaker = null;
                    }
                }
            }
            else {
                // Dispose unmanaged resources.
                unsafe {
                    SectionMaker* aSectionMaker = m_sectionMaker;
                    if (aSectionMaker != null) {
                        Module1.destruct_SectionMaker(aSectionMaker);
                        Module1.@delete(aSectionMaker, 24ul);
                        m_sectionMaker = null;
                    }
                }
            }
        }

        //sssra>
        //Implement IDisposable.
        //Do not make this method virtual.
        //A derived class should not be able to override this method.
        //</summary>
        public void Dispose() {
            // Call the protected Dispose(bool) helper and indicate 
            // that we want it to free managed resources.
            Dispose(true);
            // Suppress Finalization.
            GC.SuppressFinalize(this);
        }

        unsafe void AddSectionPoint(global::Quadri.Math.Point2D* point, double distanceFromLeftOfOffset0, SpatialSection spatialSection, double length2D) {
            SectionPoint p = new SectionPoint();

            // Distance is shifted to be measured from distanceFromLeftOfOffset0. For example, 12.5
            // minus 2.5 gives 10.0.
            p.Distance = Module1.distance(point) - distanceFromLeftOfOffset0;
            p.Height = Module1.GetPoint2DLength(point);
            // Every point added for one section gets the same profile number, length2D.
            p.ProfileNumber = length2D;

            spatialSection.Points.Add(p);
        }
    }
}
