/*
 * Wraps a structure.DocumentRegistration and exposes its data as attributed properties for a
 * property grid. Most getters and setters forward to the wrapped object. DocumentType and
 * DocumentFolder are worked out from the wrapped object's integer registration type.
 * DocumentFolder also uses the repository path from the GlobalData singleton, which both
 * constructors fetch. ToString reads the browsable properties back through TypeDescriptor. Because
 * nearly every member reads Wrapper, the wrapped object must be non-null before they are used.
 */
using PriveLiaClassLibrary.Source;
using PriveLia.RockSupport.Properties;
using structure;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace PriveLia.RockSupport
{
    [TypeConverter(typeof(PropertySorter))]
    public class DocumentRegistration
    {
        /// <summary>
        /// Version numbers are fixed in this class, so with the defaults 1 and 0 the Version
        /// property reads "1.0".
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "0#")]
        protected int m_iMajorVerson = 1;
        protected int m_iMinorVersion = 0;

        /// <summary>
        /// Stays null until a constructor or the Wrapper setter assigns it; most properties below
        /// call through it without a null check.
        /// </summary>
        protected structure.DocumentRegistration m_wrapper = null;
        /// <summary>
        /// Read only by DocumentFolder; both constructors take it from GlobalData.GetSingleton().
        /// </summary>
        private GlobalData m_globalData = null;

        [Browsable(false)]
        public structure.DocumentRegistration Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Property Accessors

        [Browsable(false)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayVersion")]
        public string Version
        {
            get { return String.Format("{0}.{1}", this.MajorVerson, this.MinorVersion); }
        }

        [Browsable(false)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        public int MajorVerson
        {
            get { return m_iMajorVerson; }
        }

        [Browsable(false)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        public int MinorVersion
        {
            get { return m_iMinorVersion; }
        }

        [PropertyOrder(PropertySortOrder.eDocumentType)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayDocumentType")]
        public string DocumentType
        {
            get
            {
                // Fallback text, returned as is when the registration type matches none of the
                // five cases below.
                string type = "Document Registration";
                // GetDocumentRegType returns an int, which is cast to DocumentEntity so it can be
                // switched on.
                switch ((DocumentEntity)this.Wrapper.GetDocumentRegType())
                {
                    case DocumentEntity.RS_DOCUMENTREG_FOTO: type = Resource.strDocumentEntityPhotograph; break;
                    case DocumentEntity.RS_DOCUMENTREG_TEKST: type = Resource.strDocumentEntityTextDocument; break;
                    case DocumentEntity.RS_DOCUMENTREG_INJEKSJON: type = Resource.strDocumentEntityInjection; break;
                    case DocumentEntity.RS_DOCUMENTREG_LABTEST: type = Resource.strDocumentEntityLabTest; break;
                    case DocumentEntity.RS_DOCUMENTREG_MWD: type = Resource.strDocumentEntityMWD; break;
                }
                return type;
            }
            // The setter ignores any value, so DocumentType is always derived from the wrapped
            // registration type.
            set {}
        }
        [Browsable(false)]
        public string DocumentFolder

        {
            get
            {
                // Builds the repository path, a backslash, a type folder and a closing backslash.
                // For example, Repository "R" with a photo registration gives "R\Foto\".
                StringBuilder builder   = new StringBuilder();
                builder.Append(m_globalData.Repository);
                builder.Append(@"\");
                // In this mode the type folder is skipped and only the repository plus one
                // backslash is returned, for example "R\".
                if (m_globalData.IsDCM == true)
                    return builder.ToString();
                
                // An unmatched type adds no folder name, so the result is the repository followed
                // by two backslashes.
                switch (this.Wrapper.GetDocumentRegType())
                {
                    case (int)structure.DocumentEntity.RS_DOCUMENTREG_FOTO:
                        builder.Append("Foto");
                        break;
                    case (int)structure.DocumentEntity.RS_DOCUMENTREG_TEKST:
                        builder.Append("Tekst");
                        break;
                    case (int)structure.DocumentEntity.RS_DOCUMENTREG_INJEKSJON:
                        builder.Append("Injeksjon");
                        break;
                    case (int)structure.DocumentEntity.RS_DOCUMENTREG_LABTEST:
                        builder.Append("LabTest");
                        break;
                    case (int)structure.DocumentEntity.RS_DOCUMENTREG_MWD:
                        builder.Append("MWD");
                        break;
                }
                builder.Append(@"\");
                return builder.ToString();
            }
        } 

        [PropertyOrder(PropertySortOrder.eSurveyor)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplaySurveyor")]
        public virtual String Surveyor
        {
            get { return Wrapper.GetSurveyor(); }
            set { Wrapper.SetSurveyor(value); }
        }

        [PropertyOrder(PropertySortOrder.eComment)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayComment")]
        public virtual String Comment
        {
            get { return Wrapper.GetComment();}
            set { Wrapper.SetComment(value); }
        }

        [TypeConverter(typeof(DefaultDateConverter))]
        [PropertyOrder(PropertySortOrder.eDateTime)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayDateTime")]
        public virtual DateTime DateTime
        {
            get { return Wrapper.GetDateTime(); }
            set { Wrapper.SetDateTime(value); }
        }

        [Browsable(false)]
        public virtual Boolean HasDateTime
        {
            get { return Wrapper.HasDateTime(); }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyOrder(PropertySortOrder.eDocumentList)]
        [PropertyDisplayName("strDisplayDocumentName")]
        public DocumentList Documents
        {
            get
            {
                // A new DocumentList is built from the wrapped documents on every read, with this
                // registration passed to it.
                DocumentList list = new DocumentList(this.Wrapper.GetAllDocuments(), this);
                return list;
            }
        }
        # endregion

        /// <summary>
        /// Creates a fresh wrapped registration for the given reference line and document type.
        /// </summary>
        public DocumentRegistration(RefLine pRefLine, structure.DocumentEntity type)
        {
            m_wrapper = new structure.DocumentRegistration(pRefLine, type);
            m_globalData = GlobalData.GetSingleton();
        }

        /// <summary>
        /// Keeps the given object as the wrapper itself, so changes made through these properties
        /// reach src.
        /// </summary>
        public DocumentRegistration(structure.DocumentRegistration src)
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        /// <summary>
        /// Returns a string containing all property values
        /// </summary>
        /// <returns>string containing content of all property values</returns>
        public override String ToString()
        {
            // The text starts with the derived DocumentType, then lists one "Name=Value, " pair
            // per property, leaving a trailing ", ".
            StringBuilder builder = new StringBuilder();
            builder.Append(DocumentType);
            builder.Append(": ");
            
            // Properties marked Browsable(false) (Wrapper, Version, DocumentFolder, HasDateTime
            // and others) fail the IsBrowsable test and are left out.
            foreach (System.ComponentModel.PropertyDescriptor descriptor in System.ComponentModel.TypeDescriptor.GetProperties(this))
            {
                try
                {
                    // GetValue runs twice per property. Any exception, for example from a null
                    // wrapper, is caught so that only that property is dropped from the text.
                    if (descriptor.IsBrowsable == true && descriptor.GetValue(this) != null)
                        builder.AppendFormat("{0}={1}, ", descriptor.Name, descriptor.GetValue(this).ToString());
                }
                catch (Exception)
                {
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Forwards to the wrapped registration's point count.
        /// </summary>
        public virtual short NumberOfPoints()
        {
            return Wrapper.NumberOfPoints();
        }
    }
}
