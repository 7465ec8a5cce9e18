namespace Cyvovo.Novapoint.Core
{
    using System;
    using System.Collections.Generic;
    using Cyvovo.Core.CoordinateOperations;

    /// <summary>
    /// The class represents CrsData
    /// </summary>
    public class CrsData : ICrsData
    {
        /// <summary>
        /// Ids of 0 in all three fields make IsUndefined true.
        /// </summary>
        private int m_VerticalCrsId;
        private int m_ProjectedCrsId;
        private int m_CompoundCrsId;
        private string m_Library;

        /// <summary>
        /// These dictionaries are not copied by SetEqual and are not compared by IsEqual.
        /// </summary>
        private Dictionary<int, string> m_ProjectedListOfValues;
        private Dictionary<int, string> m_VerticalListOfValues;

        /// <summary>
        /// Constructor using CRS ids
        /// </summary>
        public CrsData(int projectedCrsId, int verticalCrsId, int compoundCrsId, string library)
        {
            this.m_VerticalCrsId = verticalCrsId;
            this.m_ProjectedCrsId = projectedCrsId;
            this.m_CompoundCrsId = compoundCrsId;
            this.m_Library = library;
            this.m_ProjectedListOfValues = new Dictionary<int, string>();
            this.m_VerticalListOfValues = new Dictionary<int, string>();
        }

        /// <summary>
        /// Constructor using CRS ids
        /// </summary>
        public CrsData(int projectedCrsId, int verticalCrsId, int compoundCrsId)
        {
            this.m_VerticalCrsId = verticalCrsId;
            this.m_ProjectedCrsId = projectedCrsId;
            this.m_CompoundCrsId = compoundCrsId;
            this.m_Library = "";
            this.m_ProjectedListOfValues = new Dictionary<int, string>();
            this.m_VerticalListOfValues = new Dictionary<int, string>();
        }

        /// <summary>
        /// Copy of another CRS: its ids, library and packages.
        /// </summary>
        public CrsData(ICrsData other)
            : this(other.ProjectedCrsId, other.VerticalCrsId, other.CompoundCrsId, other.Library)
        {
            this.CrsPackages = other.CrsPackages;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CrsData()
        {
            // The default constructor leaves both value dictionaries null and all ids at 0, so the
            // instance reports IsUndefined until ids are set.
            this.m_Library = "";
        }

        /// <summary>
        /// Compounded projected CRS id
        /// </summary>
        public virtual int ProjectedCrsId
        {
            get
            {
                return this.m_ProjectedCrsId;
            }
            set
            {
                this.m_ProjectedCrsId = value;
            }
        }

        /// <summary>
        /// Compounded vertical CRS id
        /// </summary>
        public virtual int VerticalCrsId
        {
            get
            {
                return this.m_VerticalCrsId;
            }

            set
            {
                this.m_VerticalCrsId = value;
            }
        }

        /// <summary>
        /// Compounded CRS id
        /// </summary>
        public virtual int CompoundCrsId
        {
            get
            {
                return this.m_CompoundCrsId;
            }
            set
            {
                this.m_CompoundCrsId = value;
            }
        }

        /// <summary>
        /// Version (ie version of libraries)
        /// </summary>
        public virtual string Library
        {
            get
            {
                return this.m_Library;
            }
            set
            {
                this.m_Library = value;
            }
        }

        /// <summary>
        /// Packages that define the CRS where no ids do
        /// </summary>
        public List<CrsPackage> CrsPackages { get; set; }

        /// <summary>
        /// Gets or sets the vertical list of valid values
        /// </summary>
        public Dictionary<int, string> VerticalListOfValues
        {
            get
            {
                return this.m_VerticalListOfValues;
            }
            set
            {
                this.m_VerticalListOfValues = value;
            }
        }

        /// <summary>
        /// Gets or sets the Projected list of valid values
        /// </summary>
        public Dictionary<int, string> ProjectedListOfValues
        {
            get
            {
                return this.m_ProjectedListOfValues;
            }
            set
            {
                this.m_ProjectedListOfValues = value;
            }
        }

        /// <summary>
        /// Copy from other CrsData
        /// </summary>
        public virtual void SetEqual(ICrsData other)
        {
            // Copies the three ids and Library; the two value dictionaries stay as they were.
            this.ProjectedCrsId = other.ProjectedCrsId;
            this.VerticalCrsId = other.VerticalCrsId;
            this.CompoundCrsId = other.CompoundCrsId;
            this.Library = other.Library;
        }

        /// <summary>
        /// Checkes whether other is equal
        /// </summary>
        public virtual bool IsEqual(ICrsData other)
        {
            // Library is ignored, so two instances with the same ids but different Library values
            // count as equal. A null other throws.
            return this.ProjectedCrsId == other.ProjectedCrsId &&
                   this.VerticalCrsId == other.VerticalCrsId &&
                   this.CompoundCrsId == other.CompoundCrsId;
        }

        /// <summary>
        /// Returns true if all ids are zero
        /// </summary>
        public virtual bool IsUndefined
        { 
            get
            {
                // For example, 0, 0, 0 is undefined, while 0, 5, 0 is defined.
                return this.ProjectedCrsId == 0 &&
                       this.VerticalCrsId == 0 &&
                       this.CompoundCrsId == 0;
            }
        }

        /// <summary>
        /// Releases the resources held by the instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Implements IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be able to override this method.
        /// </summary>
        public void Dispose()
        {
            // The class has no finalizer and the base Dispose does nothing; a derived class puts
            // its cleanup in Dispose(bool).
            Dispose(true);
            // Take yourself off the Finalization queue
            GC.SuppressFinalize(this);
        }
    }
}
