/*
 * Indexes external properties of link sequences by lanes through a native indexer held in m_impl.
 * Reference links are fed to it one at a time, and external feature type ids are added to it. The
 * extent of its native profile is set as a line range, as a single position, or to -1 and -1.
 * Build rebuilds the whole index from a data provider.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.Network
{
    public partial class LinkSeqExternalPropertiesIndexerByLanes : IExternalPropertiesIndexer, IDisposable
    {
        void Release()
        {
            Destruct();
        }
        public virtual unsafe void ClearResult()
        {
            Clear_(m_impl);
        }
        public unsafe void AddRefLink(QuadriRefLink refLink)
        {
            // The native net element set pointer comes from the reference link, and GC.KeepAlive
            // keeps the link reachable until the native add has returned.
            nvdb.NetElementSet* netElementSetPtr = (nvdb.NetElementSet*)refLink.EnsureNetElementSetPtr().ToPointer();
            AddRefLink_(m_impl, netElementSetPtr);
            GC.KeepAlive(refLink);
        }
        public virtual unsafe void AddExternalFTypeId(int fTypeId)
        {
            AddExternalFTypeId32_(m_impl, fTypeId);
        }

        public virtual unsafe void Build(IExternalPropertiesIndexerDataProvider dataProvider)
        {
            // Clearing first makes Build replace the previous index rather than add to it. A null
            // provider, or one of any other type, leaves the index empty.
            Clear_(m_impl);
            LinkSeqExternalPropertiesIndexerDataProvider l_source = dataProvider as LinkSeqExternalPropertiesIndexerDataProvider;

            //  Build the index
            if (null != l_source)
            {
                foreach (QuadriRefLink l_refLink in l_source.Result)
                {
                    AddRefLink(l_refLink);
                }
            }
        }

        /// <summary>
        /// Create a default data provider.
        /// </summary>
        /// <returns></returns>
        public virtual IExternalPropertiesIndexerDataProvider CreateDataProvider()
        {
            return new LinkSeqExternalPropertiesIndexerDataProvider();
        }


        public virtual unsafe void SetLineExtent(double start, double end)
        {
            SetExtent(LinkSeqExternalPropertiesIndexer__m_profile(m_impl), start, end);
        }
        public virtual unsafe void SetPointExtent(double pos)
        {
            // A point is stored as a zero-length range, so SetPointExtent(12.5) sets both start
            // and end to 12.5.
            SetExtent(LinkSeqExternalPropertiesIndexer__m_profile(m_impl), pos, pos);
        }
        public virtual unsafe void ClearExtent()
        {
            SetExtent(LinkSeqExternalPropertiesIndexer__m_profile(m_impl), -1, -1);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The disposing flag is ignored, so Dispose(true) from the public Dispose and any
            // other caller reach the same Destruct.
            Destruct();
        }

        public unsafe void* m_impl;
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
