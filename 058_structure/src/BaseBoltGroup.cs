using System;
using CyvoVo.Novapoint.DomainSupport.Structure;
using static structure.BoltDefinitionsTypes;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: BaseBoltGroup
    // Comments: Wrapper class for the unmanaged class CBaseBoltGroup
    //-----------------------------------------------------------------------------
    public partial class BaseBoltGroup : IDisposable, IRefLineEditorObject
    {

        protected bool m_disposed;
        protected bool m_bdeleteUnmanaged;

        protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseBoltGroup* m_native;

        #region operations
        // construction/destruction
        public unsafe BaseBoltGroup(CBaseBoltGroup* pNative)
        {
            m_native = pNative;
            m_bdeleteUnmanaged = false;
            m_disposed = false;
        }


        /// <summary>
        /// default constructor, no native bolt group attached
        /// </summary>
        public unsafe BaseBoltGroup()
        {
            m_native = null;
            m_bdeleteUnmanaged = false;
            m_disposed = false;
        }

        private void wrapped_Dispose()
        {
            WDispose(false);
        }

        /// <summary>
        /// Use this function as it takes care of both deleting native and managed parts
        /// </summary>
        public void WDispose()
        {
            //force deletion of unmanaged object...
            WDispose(true); 
            System.GC.SuppressFinalize(this); 
        }

        /// <summary>
        /// Call this function if you want to delete the wrapper, but NOT the native object.
        /// </summary>
        public void DoNotFreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = false;
        }
        public void FreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = true;
        }

        public unsafe BoltLocalizationType_e GetLocalizationType()
        {
            // The native int is cast to the enum without a range check, so codes with no named
            // member pass through as unnamed values.
            BoltLocalizationType_e type = (BoltLocalizationType_e)NativeMethods.BBG_GetLocalizationType(m_native);
            return type;
        }

        public unsafe BoltDirectionType_e GetDirectionType()
        {
            BoltDirectionType_e type = (BoltDirectionType_e)NativeMethods.BBG_GetDirectionType(m_native);
            return type;
        }

        public unsafe CBaseBoltGroup* Native
        {
            get
            {
                return m_native;
            }
            // Replaces the pointer without releasing the old one and without touching
            // m_bdeleteUnmanaged. The ownership flag then applies to whichever object is attached.
            set
            {
                m_native = value;
            }
        }

        #endregion


        /// <summary>
        /// Read back as a double although SetGroupNo takes an int, so callers comparing with an int
        /// must convert.
        /// </summary>
        public unsafe double GetGroupNo()
        {
            double groupNo = NativeMethods.BBG_GetGroupNo(m_native);
            return groupNo;
        }

        public unsafe void SetGroupNo(int nGroupNo)
        {
            NativeMethods.BBG_SetGroupNo(m_native, nGroupNo);
        }

        /// <summary>
        /// add a generic bolt to the BaseBoltGroup collection
        /// </summary>
        /// <param name="bolt">the generic bolt</param>
        public unsafe void AddBolt(BaseBolt bolt)
        {
            NativeMethods.BBG_AddBolt(m_native, bolt.GetNative());
        }

        // remove the bolt at given index from the collection
        public unsafe bool RemoveBolt(int nIndex)
        {
            bool retVal = NativeMethods.BBG_RemoveBolt(m_native, nIndex);
            return retVal;
        }

        // Get the number of bolts in the BoltGroup
        public unsafe int GetBoltCount()
        {
            int returnVal = NativeMethods.BBG_GetBoltCount(m_native);
            return returnVal;
        }

        /// <summary>
        /// Always 0 here; derived wrappers override it to report their own kind.
        /// </summary>
        public virtual int Type
        {
            get
            {
                int type = 0;
                return type;
            }
        }

        /// <summary>
        /// property DetailedImplName
        /// </summary>
        public virtual string DetailedImplementationName
        {
            get
            {
                string name = ImplementationName;
                return name;
            }
        }

        /// <summary>
        /// The element's number on its reference line, given by the line when it lists its elements.
        /// </summary>
        public unsafe long ID
        {
            get { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<int>(m_native, "ID"); }
        }

        public double StartChainage
        {
            get { return GetFromChainage(); }
            set { SetFromChainage(value); }
        }

        public double EndChainage
        {
            get { return GetToChainage(); }
            set { SetToChainage(value); }
        }

        /// <summary>
        /// property name CrucialParams
        /// </summary>
        public virtual string CrucialParameters
        {
            // the base kinds signal and require nothing of the others: no crucial parameters.
            get { return string.Empty; }
            set
            {
            }
        }

        /// <summary>
        /// property name description
        /// </summary>
        public virtual string Description
        {
            get { return GetElementDescription(); }
            set
            {
            }
        }

        /// <summary>
        /// property Name
        /// </summary>
        public virtual string Name
        {
            get { return GetName(); }
            set
            {
            }
        }

        #region standard_ND_operations
        // standard destroy procedure
        protected virtual void Dispose(bool disposing)
        {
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
