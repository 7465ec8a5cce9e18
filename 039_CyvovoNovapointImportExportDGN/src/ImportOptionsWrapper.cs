/*
 * Wraps native DGN import objects reached through DGNWapper, and carries per-level and per-view
 * settings in managed classes. LevelInfo holds a level's display and import flags and writes and
 * reads its entry id, name, include and merge flags as XML attributes. ViewInfo maps levels to an
 * on/off flag for a named view. DgnImportOptionsWrapper and DgnImportWrapper each allocate one
 * native object in their constructor, pass calls through the stored pointer, and release it in
 * cleanup on Dispose, which leaves the pointer null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    public class LevelInfo : System.IDisposable
    {
        /// <summary>
        /// Defaults make a new level visible, plottable, unlocked, included and merged, with entry
        /// id 0 and an empty name; Desc stays null.
        /// </summary>
        public LevelInfo()
        {
            IsDisplay = true;
            IsLock = false;
            IsFreeze = false;
            IsPlot = true;
            Name = "";
            EntryId = 0;
            IsInclude = true;
            IsMerge = true;
        }
        /// <summary>
        /// Only entry id 64 counts as the default level.
        /// </summary>
        public bool IsDefault
        {
            get  { return (EntryId == 64); }
        }       

        public bool IsDisplay;
        public bool IsLock;
        public bool IsFreeze;
        public bool IsPlot;
        public string Name;
        public string Desc;
        public uint EntryId;
        public bool IsInclude;
        public bool IsMerge;

        /// <summary>
        /// Adds attributes to whatever element the writer has open, so the caller must start and
        /// end that element. Desc and the display, lock, freeze and plot flags are not written.
        /// </summary>
        public void write(XmlWriter xmlWriter)
        {
            xmlWriter.WriteAttributeString("entryId", EntryId.ToString());
            xmlWriter.WriteAttributeString("name", Name);
            xmlWriter.WriteAttributeString("isInclude", (IsInclude ? "true" : "false"));
            xmlWriter.WriteAttributeString("isMerge", (IsMerge ? "true" : "false"));
        }

        /// <summary>
        /// Returns false when entryId or name is missing. By the time a missing name is found,
        /// EntryId has already been overwritten.
        /// </summary>
        public bool read(XmlNode xmlNode)
        {
            XmlElement element = xmlNode as XmlElement;
            if(!element.HasAttribute("entryId"))
                return false;
            uint entryId = 0;
            // An unparsable id leaves entryId at 0, and the method still goes on.
            uint.TryParse(element.GetAttribute("entryId"), out entryId);
            EntryId = entryId;
            if (!element.HasAttribute("name"))
                return false;
            Name = element.GetAttribute("name");
            // The comparison ignores case, so "TRUE" also gives true, and any other text gives
            // false. A missing attribute gives true, which matches the constructor default.
            if (element.HasAttribute("isInclude"))
                IsInclude = (string.Compare("true", element.GetAttribute("isInclude"), true) == 0);
            else
                  IsInclude = true;
            if (element.HasAttribute("isMerge"))
                IsMerge = (string.Compare("true", element.GetAttribute("isMerge"), true) == 0);
            else
                  IsMerge = true;

            return true;

        }

        private void cleanup()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class ViewInfo : System.IDisposable
    {

        public ViewInfo()
        {
            // LevelInfo does not override Equals or GetHashCode, so keys match by object
            // reference, not by entry id.
            Level2On = new Dictionary<LevelInfo,bool>();
            Name = "";
        }
        public Dictionary<LevelInfo, bool> Level2On;
        public string Name;

        private void cleanup()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class DgnImportOptionsWrapper : IDisposable
    {
        public DgnImportOptionsWrapper()
        {
            unsafe
            {
                // The native options object is owned by this wrapper until cleanup deletes it.
                m_imp = DGNWapper.new_DgnImportOptions();
            }
            // Keeps this object reachable until the native call has returned.
            GC.KeepAlive(this);
        }

        private unsafe void cleanup()
        {

            // The null check makes a second Dispose a no-op instead of a second delete.
            if (null != m_imp)
            {
                DGNWapper.delete_DgnImportOptions(m_imp);
                m_imp = null;
            }

            GC.KeepAlive(this);
        }

        public unsafe System.IntPtr OptionPtr
        {
            get
            {
                unsafe
                {
                    // After cleanup this yields IntPtr.Zero, because m_imp is null.
                    IntPtr ptr = new IntPtr(m_imp);
                    return ptr;
                }
            }
        }

        public enum tagReadSurfaceMethod
        {
            READ_TRIANGULATE,        //Triangulate surface type elements      
            READ_EXPLODE,     //Expode surface
            READ_TRIANGULATE_AND_EXPLODE,  //Explode and triangulate
            eReadMethodRuleOnly  //Read the surfaces the rule elements give
        }
        unsafe DGNWapper.DgnImportOptions* m_imp;

        public unsafe void Reset()
        {
            DGNWapper.DgnImportOptions_Reset(m_imp);
            GC.KeepAlive(this);
        }

        public unsafe void ResetShape()
        {
            DGNWapper.DgnImportOptions_ResetShape(m_imp);
            GC.KeepAlive(this);
        }

        public unsafe bool IsDefined
        {
            get
            {
                // Reads the first byte of the native options object as a bool; the setter writes
                // that same byte.
                return (*(bool*)m_imp) == true;
            }
            set
            {
                *(bool*)m_imp = value;
            }
        }

        /// <summary>
        /// For each level in the caller's list, overwrites IsMerge with the native answer for its
        /// EntryId, changing the caller's objects in place.
        /// </summary>
        public unsafe  void GetLevelMergeTriangle(List<LevelInfo> levels)
        {           
            foreach (LevelInfo level in levels)
            {               
                uint entryId = level.EntryId;
                level.IsMerge = DGNWapper.DgnImportOptions_MergeTriangles(m_imp, entryId);
            }
            GC.KeepAlive(this);
        }

 

        protected System.DateTime ToDateTime(int date)
        {
            // Reads the int as decimal digits: the last two are the day, the two before them the
            // month, and the rest the year. DateTime throws if any part is out of range.
            int y = (date / 10000);
            date -= y * 10000;
            System.DateTime ret = new System.DateTime(y, (int)(date / 100), (int)(date - (date/100) *100));
            return ret;
        }

        protected int ToNvdbDate(System.DateTime date)
        {
            int d = date.Day;
            int m = date.Month;
            int y = date.Year;

            // Packs the parts back into the same digit layout that ToDateTime reads.
            int iDate = (((y * 100) + m) * 100) + d;
            return iDate;
        }
    
        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
               // The native object is freed only when Dispose(true) runs. This class declares no
               // finalizer.
               this.cleanup();               
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
      


    }

    public partial class DgnImportWrapper : IDisposable
    {

        public DgnImportWrapper()
        {
            unsafe
            {
                m_imp = DGNWapper.new_DGNImporter();
            }
            GC.KeepAlive(this);
        }

        private unsafe void cleanup()
        {

            if (null != m_imp)
            {
                DGNWapper.delete_DGNImporter(m_imp);
                m_imp = null;
            }

            GC.KeepAlive(this);
        }
        /// <summary>
        /// A private method named Finalize is not a C# destructor, so only code that calls it by
        /// name runs cleanup through it.
        /// </summary>
        private void Finalize()
        {
            this.cleanup();
        }
        unsafe DGNWapper.DGNImporter* m_imp;
       

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(bool disposing)
        {
            // Both branches free the native importer, whether or not disposing is true.
            if (disposing)
            {
                cleanup();               
            }
            else
            {
                cleanup(); 
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
           
        }
    }
}
