/*
 * Wraps a pointer to a native scanned-data object and forwards each call to NativeMethods. Most
 * properties cast the pointer to CBaseScannedData and pair a native getter with a native setter.
 * The input-file members fetch the native file list from the object on every call, and the TIN
 * members create, invalidate and query the triangulated model on the native side. Colours cross
 * the boundary packed into a uint. The wrapper keeps no copy of any value, so every read reflects
 * the native object's current state.
 */
using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: ScannedData
    // Comments: Wrapper class for the unmanaged class CScannedData
    //-----------------------------------------------------------------------------
    public partial class ScannedData : IDisposable
    {

        protected bool m_disposed;
        /// <summary>
        /// Ownership flag: true means the native object should be deleted with the wrapper. It
        /// starts false, so a wrapper built on a pointer does not claim it until
        /// FreeUnmanagedResources is called.
        /// </summary>
        protected bool m_bdeleteUnmanaged;

        /// <summary>
        /// Every member except CalculateResults passes this pointer on without a null check, so it
        /// must point to a live native object before any other member is used.
        /// </summary>
        protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.CScannedData* m_native;

        #region operations
        // construction/destruction
        public unsafe ScannedData(CScannedData* pNative)
        {
            // Only the address is stored; the native object is not copied, so changes made through
            // this wrapper are seen by every other holder of the same pointer.
            m_native = pNative;
            m_bdeleteUnmanaged = false;
            m_disposed = false;
        }

        private void wrapped_Dispose()
        {
            // Dispose() reaches this through Dispose(true), so the standard IDisposable path runs
            // WDispose(false), while the public WDispose() passes true.
            WDispose(false);
        }

        /// <summary>
        /// Use this function as it takes care of both deleting native and managed parts
        /// </summary>
        public void WDispose()
        {
            //force deletion of unmanaged object...
            WDispose(true); 
            // Suppressing finalization after the explicit teardown keeps the object from being
            // finalized a second time.
            System.GC.SuppressFinalize(this); 
        }

        public unsafe void DeleteDrawPolygons()
        {
            NativeMethods.CScannedData_deleteDrawPolygons(m_native);
        }

        public void WriteDataToXml()
        {
        }

        /// <summary>
        /// By doing this, upon any destructor calls the native class will NOT be deleted.
        /// Call explicitly delete aWrappedClass to get this.
        /// </summary>
        public void DoNotFreeUnmanagedResources()
        {
            // Calling this after FreeUnmanagedResources turns ownership back off; the last call
            // made decides.
            m_bdeleteUnmanaged = false;
        }

        /// <summary>
        /// Call this function if you want to delete the wrapper, and also the native object.
        /// </summary>
        public void FreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = true;
        }

        public unsafe CScannedData* GetNative()
        {
            return m_native;
        }

        public unsafe void SetNative(CScannedData* native)
        {
            // Only the pointer is replaced. The previous native object is not released here, and
            // the ownership flag keeps its current value.
            m_native = native;
        }

        public unsafe int ScannerID
        {
            get
            {
                // The C# pointer cast reinterprets the address without converting it, so
                // CScannedData must be usable as CBaseScannedData at that same address.
                int id = NativeMethods.CBaseScannedData_GetScannerId((CBaseScannedData*)m_native);
                return id;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetScannerId((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe bool IsActive
        {
            get
            {
                bool retVal = NativeMethods.CBaseScannedData_IsActive((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetActive((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe double PointIntervalAroundChainage
        {
            get
            {
                double retVal = NativeMethods.CBaseScannedData_GetPointIntervalAroundChainage((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetPointIntervalAroundChainage((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe double MaxAllowedTriangleLength
        {
            get
            {
                double retVal = NativeMethods.CBaseScannedData_GetMaxAllowedTriangleLength((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetMaxAllowedTriangleLength((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe double VerticalRoadReferenceOffset
        {
            get
            {
                double retVal = NativeMethods.CBaseScannedData_GetVerticalRoadReferenceOffset((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetVerticalRoadReferenceOffset((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe double ProfileOffset
        {
            get
            {
                double retVal = NativeMethods.CBaseScannedData_GetProfileOffset((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetProfileOffset((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe bool ProfileOffsetEnabled
        {
            get
            {
                bool retVal = NativeMethods.CBaseScannedData_GetProfileOffsetEnabled((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetProfileOffsetEnabled((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe bool ProfileDrawEnabled
        {
            get
            {
                bool retVal = NativeMethods.CBaseScannedData_GetProfileDrawEnabled((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetProfileDrawEnabled((CBaseScannedData*)m_native, value);
            }
        }

        public unsafe System.Drawing.Color PointsColor
        {
            get
            {
                // Red is read from the low byte, green from the next byte and blue from the third;
                // the top byte is dropped and FromArgb(r, g, b) gives full alpha. For example,
                // 0x00FF8000 becomes R=0, G=128, B=255.
                uint val = NativeMethods.CBaseScannedData_GetPointColor((CBaseScannedData*)m_native, false);
                return System.Drawing.Color.FromArgb((int)(byte)(val & 0xff),
                                                               (int)(byte)((val >> 8) & 0xff),
                                                               (int)(byte)((val >> 16) & 0xff)
                                                              );
            }
            set
            {
                // This is the inverse packing, and alpha is not stored. For example, R=255, G=128,
                // B=0 becomes 0x000080FF, which the getter turns back into the same colour.
                uint val = ((uint)value.R) | (((uint)value.G) << 8) |
                    (((uint)value.B) << 16);
                NativeMethods.CBaseScannedData_SetPointColor((CBaseScannedData*)m_native, val);
            }
        }


        public unsafe System.Drawing.Color SectionColor
        {
            get
            {

                // The section colour uses the same byte layout as PointsColor.
                uint val = NativeMethods.CBaseScannedData_GetSectionColor((CBaseScannedData*)m_native, false);

                return System.Drawing.Color.FromArgb((int)(byte)(val & 0xff),
                                                                (int)(byte)((val >> 8) & 0xff),
                                                                (int)(byte)((val >> 16) & 0xff)
                                                                );
            }
            set
            {
                uint val = ((uint)value.R) | (((uint)value.G) << 8) |
                    (((uint)value.B) << 16);
                NativeMethods.CBaseScannedData_SetSectionColor((CBaseScannedData*)m_native, val);
            }
        }

        public unsafe bool TriangulationPerformed
        {
            get
            {
                bool retVal = NativeMethods.CBaseScannedData_IsTriangulationPerfomed((CBaseScannedData*)m_native);
                return retVal;
            }
            set
            {
                NativeMethods.CBaseScannedData_SetTriangulationDone((CBaseScannedData*)m_native, value);
            }
        }


        public unsafe int NumInputFiles
        {
            get
            {
                // The count comes from the native file list, fetched anew on each read, and is
                // cast to int.
                int num = (int)NativeMethods.BFL_GetNumInputFiles(NativeMethods.CBaseScannedData_GetFileList((CBaseScannedData*)m_native));
                return num;
            }
        }

        public unsafe void AddInputFile(FileScriptPair fileScript)
        {
            // A null pair is ignored with no error, and the file list is left unchanged.
            if (null == fileScript)
                return;
            // Only the pair's native pointer goes into the list, so the pair and the list refer to
            // the same native object.
            CBaseFileScriptPair* native = fileScript.Native;
            NativeMethods.BFL_AddInputFile(NativeMethods.CBaseScannedData_GetFileList((CBaseScannedData*)m_native), native);
        }

        public unsafe void ClearInputFiles()
        {
            NativeMethods.BFL_RemoveAllInputFiles(NativeMethods.CBaseScannedData_GetFileList((CBaseScannedData*)m_native));
        }

        /// <summary>
        /// Get a vector of all input file pairs.
        /// </summary>
        /// <returns>a vector of all input file pairs</returns>
        public unsafe System.Collections.ObjectModel.Collection<FileScriptPair> GetAllInputFiles()
        {
            // The result is always a new collection, never null. If the list holds no files, the
            // collection is empty.
            System.Collections.ObjectModel.Collection<FileScriptPair> fileScriptVector = null;
            FileScriptPair pair = null;
            fileScriptVector = new System.Collections.ObjectModel.Collection<FileScriptPair>();
            // The count is read once, so the loop asks for indices 0 to numFiles-1 even if the
            // list changes during the loop.
            int numFiles = (int)NativeMethods.BFL_GetNumInputFiles(NativeMethods.CBaseScannedData_GetFileList((CBaseScannedData*)m_native));
            for (int i = 0; i < numFiles; i++)
            {
                pair = GetInputFile(i);
                // A null from GetInputFile is skipped, so the collection can hold fewer items than
                // NumInputFiles. For example, 3 files with one null give 2 items.
                if (null != pair)
                {
                    fileScriptVector.Add(pair);
                }
            }
            return fileScriptVector;

        }

        public unsafe double FindFromChainageOfPoints()
        {
            // Together with FindToChainageOfPoints, this gives the chainage range covered by the
            // scanned points, as computed on the native side.
            double val = NativeMethods.CScannedData_FindFromChainageOfPoints(m_native);
            return val;
        }

        public unsafe double FindToChainageOfPoints()
        {
            double val = NativeMethods.CScannedData_FindToChainageOfPoints(m_native);
            return val;
        }

        // create TIN (triangulated surface model)
        public unsafe bool CreateTIN()
        {
            // The native call's success flag is returned unchanged. The wrapper keeps no TIN
            // state, so HasValidTIN and NumTriangles are what report the outcome afterwards.
            bool retVal = NativeMethods.CScannedData_CreateTIN(m_native);
            return retVal;
        }

        public unsafe void ClearTIN()
        {
            // Clearing goes through the native invalidation call rather than any wrapper state, so
            // a later HasValidTIN read asks the native object.
            NativeMethods.CScannedData_SetInValid(m_native);
        }

        // query if TIN (triangulated surface model) exists
        public unsafe bool HasValidTIN
        {
            get
            {
                bool retVal = NativeMethods.CScannedData_HasValidTIN(m_native);
                return retVal;
            }
        }

        public unsafe int NumTriangles
        {
            get
            {
                int val = NativeMethods.CScannedData_GetNumberOfTriangles(m_native);
                return val;
            }
        }

        public unsafe void DebugTestCleanTinModel()
        {
            NativeMethods.CBaseScannedData_DebugTestCleanTinModel((CBaseScannedData*)m_native);
        }

        public unsafe void CalculateResults(double chainageNo, ScannedData pSecondaryScannedData,
                                        int primaryProfileType, int secondaryProfileType, AreaCalculationResult result)
        {
            // Only this wrapper's pointer is guarded. If it is null, the call does nothing and
            // result is left untouched. The secondary data and result are used without checks, so
            // both must be non-null wrappers with live native objects.
            if (m_native != null)
            {
                // The secondary object's field is read directly, which is allowed because it is
                // the same class, and the result is written into the native object behind result.
                NativeMethods.CScannedData_CalculateResults(m_native, chainageNo,
                                                        pSecondaryScannedData.m_native, primaryProfileType,
                                                        secondaryProfileType, result.GetNative());
            }
        }


        #endregion

        #region standard_ND_operations

        // standard destroy procedure
        protected virtual void Dispose(bool disposing)
        {
            // Work is done only when disposing is true; a call with false does nothing here.
            if (disposing)
                wrapped_Dispose();
        }

        // standard dispose procedure
        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);

            // Suppress finalization of this disposed instance.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
