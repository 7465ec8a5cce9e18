/*
 * Presents geology records in a property grid, with each class wrapping an underlying structure
 * object and reading and writing through it. Edits to chainages, Q parameters and leakage values
 * are checked before they reach that object; a rejected value shows a message and is dropped.
 * Validation relies on the GlobalData singleton, which each instance fetches in its constructor,
 * for chainage limits and the current reference line. Each class implements ICustomTypeDescriptor
 * by passing calls to TypeDescriptor. The attributes on each property set the grid category,
 * display name, order, converter and editor.
 */
using Microsoft.Win32;
using PriveLia.RockSupport.Properties;
using Novapoint.Environment.Wrapper;
using PriveLiaClassLibrary.Source;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Text;
using structure;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Grid view of a Q interval: a chainage range with survey details and the six Q-system inputs,
    /// each checked against fixed bounds before it is stored.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class QInterval : ICustomTypeDescriptor
    {
        /// <summary>
        /// Minor part of Version; together with m_iMajorVerson's default of 1 it gives "1.0".
        /// </summary>
        protected int m_iMinorVersion = 0;
        [Browsable(false)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayVersion")]
        public string Version
        {
            // Joins the two parts with a dot, so major 1 and minor 0 give "1.0".
            get { return String.Format("{0}.{1}", MajorVerson, MinorVersion); }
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

        /// <summary>
        /// Declared after its use in MajorVerson, but it is initialised before any constructor body
        /// runs, so the getter never sees a stale value.
        /// </summary>
        protected int m_iMajorVerson = 1;
        /// <summary>
        /// Every property reads and writes through this object, so it must be set before any
        /// property is used; each constructor assigns it.
        /// </summary>
        protected structure.QInterval m_wrapper;
        /// <summary>
        /// Gives the setters chainage limits and the current reference line; taken from
        /// GlobalData.GetSingleton in each constructor.
        /// </summary>
        private GlobalData m_globalData;
        [Browsable(false)]
        public structure.QInterval BaseWrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Fixed label telling the grid what kind of record this is.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eSupportType)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayGeologyType")]
        public string SupportTypeProperty
        {
            // Comes from the resource strings, so it follows the UI language.
            get { return Resource.strTypeQInterval; }
            // Left empty so the grid can show the row while any edit to it is discarded.
            set { }
        }



        /// <summary>
        /// From end of the interval. The setter runs four checks in order and stores the value only
        /// if all pass; on the first failure it shows a message and leaves the stored chainage as
        /// it was.
        /// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eFromChainage)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayFromChainage")]
        public virtual double FromChainage
        {
            get { return BaseWrapper.GetFromChainage(); }
            set
            {
                // Handed to the interval validator, which fills it; nothing here reads it
                // afterward.
                StringBuilder sb = new StringBuilder();
                // The validator sets this through ref; -2 picks the more specific message below.
                int iChainageError = 0;

                //Value can not be empty
                if (value == Double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                //From Chainage must be within limits
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(Resource.strErrorChainageNotValid);
                    return;
                }

                //From and to chainage can not overlapping between QDC of same type
                if (m_globalData.CurrRefLine.IsOverlapWithSibling(m_wrapper.GetId(), value, BaseWrapper.GetToChainage()) > 1)
                {
                    RockSupportMessageBox.Show(Resource.strErrorIntervalOverlap);
                    return;
                }

                //From and to chainage can not be cover by existing QDCs
                if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, BaseWrapper.GetToChainage(), sb, ref iChainageError))
                {
                    // -2 gets the DCM coverage message; any other failure code gets the general
                    // coverage message.
                    if (iChainageError == -2)
                        RockSupportMessageBox.Show(Resource.strErrIntervalDCMNotCovered);
                    else
                        RockSupportMessageBox.Show(Resource.strErrIntervalNotCovered);
                    return;
                }

                // Reached only when every check has passed.
                BaseWrapper.SetFromChainage(value);
            }
        }

        /// <summary>
        /// To end of the interval, with the same checks as FromChainage in the same order. Nothing
        /// is written unless all of them pass.
        /// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eToChainage)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayToChainage")]
        public virtual double ToChainage
        {
            get { return BaseWrapper.GetToChainage(); }
            set
            {
                StringBuilder sb = new StringBuilder();
                int iChainageError = 0;

                //Value can not be empty
                if (value == Double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // Keeps the new value inside the chainage limits that GlobalData holds.
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(Resource.strErrorChainageNotValid);
                    return;
                }

                //To chainage can not overlapping between QDC of same type
                if (m_globalData.CurrRefLine.IsOverlapWithSibling(m_wrapper.GetId(), value, BaseWrapper.GetFromChainage()) > 1)
                {
                    RockSupportMessageBox.Show(Resource.strErrorIntervalOverlap);
                    return;
                }

                //From and to chainage can not be cover by existing QDCs
                if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, BaseWrapper.GetFromChainage(), value, sb, ref iChainageError))
                {
                    if (iChainageError == -2)
                        RockSupportMessageBox.Show(Resource.strErrIntervalDCMNotCovered);
                    else
                        RockSupportMessageBox.Show(Resource.strErrIntervalNotCovered);
                    return;
                }

                BaseWrapper.SetToChainage(value);
            }
        }


        [PropertyOrder(PropertySortOrder.eSurveyor)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplaySurveyor")]
        public virtual string Surveyor
        {
            get { return BaseWrapper.GetSurveyor(); }
            set { BaseWrapper.SetSurveyor(value); }
        }

        [Editor(typeof(QCommentEditor), typeof(UITypeEditor))]
        [PropertyOrder(PropertySortOrder.eComment)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayComment")]
        public virtual string Comment
        {
            get { return BaseWrapper.GetComment(); }
            set { BaseWrapper.SetComment(value); }
        }


        /// <summary>
        /// DefaultDateConverter controls how the date is shown and parsed in the grid; the value is
        /// passed straight to the wrapper.
        /// </summary>
        [TypeConverter(typeof(DefaultDateConverter))]
        [PropertyOrder(PropertySortOrder.eDateTime)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayDateTime")]
        public virtual DateTime DateTime
        {
            get { return BaseWrapper.GetDateTime(); }
            set { BaseWrapper.SetDateTime(value); }
        }

        /// <summary>
        /// Hidden from the grid; lets callers find out whether the wrapped interval has a date set.
        /// </summary>
        [Browsable(false)]
        public virtual bool HasDateTime
        {
            get
            {
                return BaseWrapper.HasDateTime();
            }
        }


        /// <summary>
        /// Hidden from the grid; GetProperties below uses it to decide whether to show a property
        /// named QParameter.
        /// </summary>
        [Browsable(false)]
        public virtual bool HasQParameter
        {
            get
            {
                return BaseWrapper.HasQParameter();
            }
        }

        /// <summary>
        /// Reads a flag on the wrapper's Q parameter object.
        /// </summary>
        [Browsable(false)]
        public bool QIsTyped
        {
            get { return BaseWrapper.GetQParameter().QIsTyped(); }
        }


        /// <summary>
        /// RefreshProperties.All makes the grid read every property again after an edit, so rows
        /// derived from Q are redrawn.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [PropertyOrder(PropertySortOrder.eQValue)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplayQValue")]
        public string QValue
        {
            // The grid shows the string form from the Q parameter object, not a formatted double.
            get { return BaseWrapper.GetQParameter().GetQAString(); }
            set
            {
                // Set if parsing throws; the range check below then rejects the input.
                bool bError = false;
                // Zero is accepted apart from these bounds, so the accepted values are 0 or 0.001
                // to 1000 inclusive.
                double dMinQ = 0.001, dMaxQ = 1000;
                // Starts at Double.MaxValue, so even without bError a failed parse would fail the
                // upper-bound check.
                double dNewQValue = Double.MaxValue;

                try
                {
                    QParameterConverter qParameterconverter = new QParameterConverter();

                    // An empty entry is read as zero, which passes the range check and stores 0.
                    if (value == "")
                        value = "0.0";

                    // Parses through QParameterConverter, the converter the Q component properties
                    // use. Any exception it throws is caught below.
                    dNewQValue = (double)qParameterconverter.ConvertFrom(value);

                }
                catch (Exception)
                {
                    bError = true;
                }

                // Worked cases: "0.0005" is non-zero and below 0.001, so it is rejected; "1500" is
                // above 1000, so it is rejected; "" becomes 0, so it is accepted; "abc" sets
                // bError, so it is rejected.
                if (((dNewQValue != 0.0d && dNewQValue < dMinQ) || dNewQValue > dMaxQ) || bError)
                {
                    RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinQ, dMaxQ));
                    return;
                }

                // Stores the parsed number, not the text typed in.
                BaseWrapper.GetQParameter().SetQ(dNewQValue);
            }
        }

        /// <summary>
        /// RQD input. Zero skips the range check; any other value must be from 10 to 100 inclusive.
        /// </summary>
        [Editor(typeof(QParameterEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(QParameterConverter))]
        [PropertyOrder(PropertySortOrder.eQRQD)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplayRQD")]
        public double RQD
        {
            get { return BaseWrapper.GetQParameter().GetRQD(); }
            set
            {
                // For example, 5 is rejected and the message shows the bounds 10 and 100, while 0
                // and 10 are both stored.
                double dMinRQD = 10.0, dMaxRQD = 100.0;
                if (value != 0.0d)
                {
                    if (value < dMinRQD || value > dMaxRQD)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinRQD, dMaxRQD));
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetRQD(value);
            }
        }

        /// <summary>
        /// Jn input. Zero or a value from 0.5 to 60 inclusive is accepted.
        /// </summary>
        [Editor(typeof(QParameterEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(QParameterConverter))]
        [PropertyOrder(PropertySortOrder.eQJn)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplayJn")]
        public double Jn
        {
            get { return BaseWrapper.GetQParameter().GetJn(); }
            set
            {
                // For example, 0.3 is rejected and 0.5 is stored, because the bounds are
                // inclusive.
                double dMinJn = 0.5, dMaxJn = 60.0;
                if (value != 0.0d)
                {
                    if (value < dMinJn || value > dMaxJn)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinJn, dMaxJn));
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJn(value);
            }
        }

        /// <summary>
        /// Jr input. Zero or a value from 0.5 to 5 inclusive is accepted.
        /// </summary>
        [Editor(typeof(QParameterEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(QParameterConverter))]
        [PropertyOrder(PropertySortOrder.eQJr)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplayJr")]
        public double Jr
        {
            get { return BaseWrapper.GetQParameter().GetJr(); }
            set
            {
                // For example, 5.5 is rejected and the message shows 0.5 and 5.
                double dMinJr = 0.5, dMaxJr = 5.0;
                if (value != 0.0d)
                {
                    if (value < dMinJr || value > dMaxJr)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinJr, dMaxJr));
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJr(value);
            }
        }

        /// <summary>
        /// Ja input. Zero or a value from 0.75 to 20 inclusive is accepted.
        /// </summary>
        [Editor(typeof(QParameterEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(QParameterConverter))]
        [PropertyOrder(PropertySortOrder.eQJa)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplayJa")]
        public double Ja
        {
            get { return BaseWrapper.GetQParameter().GetJa(); }
            set
            {
                // For example, 0.5 is rejected and 0.75 is stored.
                double dMinJa = 0.75, dMaxJa = 20.0;
                if (value != 0.0d)
                {
                    if (value < dMinJa || value > dMaxJa)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinJa, dMaxJa));
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJa(value);
            }
        }

        /// <summary>
        /// Jw input. Zero or a value from 0.05 to 1 inclusive is accepted.
        /// </summary>
        [Editor(typeof(QParameterEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(QParameterConverter))]
        [PropertyOrder(PropertySortOrder.eQJw)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplayJw")]
        public double Jw
        {
            get { return BaseWrapper.GetQParameter().GetJw(); }
            set
            {
                // For example, 1.2 is rejected and 0.05 is stored.
                double dMinJw = 0.05, dMaxJw = 1.0;
                if (value != 0.0d)
                {
                    if (value < dMinJw || value > dMaxJw)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinJw, dMaxJw));
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJw(value);
            }
        }

        /// <summary>
        /// SRF input. Zero or a value from 0.5 to 400 inclusive is accepted.
        /// </summary>
        [Editor(typeof(QParameterEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(QParameterConverter))]
        [PropertyOrder(PropertySortOrder.eQSRF)]
        [PropertyCategory("", "strCategoryQParameter", CategorySortOrder.eQParameter)]
        [PropertyDisplayName("strDisplaySRF")]
        public double SRF
        {
            get { return BaseWrapper.GetQParameter().GetSRF(); }
            set
            {
                // For example, 0.4 and 450 are both rejected, while 400 is stored.
                double dMinJSRF = 0.5, dMaxSRF = 400.0;
                if (value != 0.0d)
                {
                    if (value < dMinJSRF || value > dMaxSRF)
                    {
                        RockSupportMessageBox.Show(String.Format(Resource.strErrValueOutsideBoundaries, dMinJSRF, dMaxSRF));
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetSRF(value);
            }
        }

        /// <summary>
        /// Builds a new underlying interval from a double argument of zero and binds it to the
        /// shared GlobalData.
        /// </summary>
        public QInterval()
        {
            m_wrapper = new structure.QInterval(0d);
            m_globalData = GlobalData.GetSingleton();
        }

        /// <summary>
        /// Builds a new underlying interval from the geology type, cast to its integer value.
        /// </summary>
        public QInterval(GeologyEntity type)
        {
            m_iMajorVerson = 1;

            m_wrapper = new structure.QInterval((int)type);
            m_globalData = GlobalData.GetSingleton();
        }

        /// <summary>
        /// Wraps an interval that already exists, so edits made through this object go to src.
        /// </summary>
        public QInterval(structure.QInterval src)
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        /// <summary>
        /// Builds a one-line text such as "QInterval: Name=value, ..." from the browsable, non-null
        /// properties. The text keeps a trailing ", ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("QInterval");
            sb.Append(": ");

            // TypeDescriptor.GetProperties(this) goes through this class's ICustomTypeDescriptor
            // implementation.
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this))
            {
                // If a getter throws, that property is left out and the rest are still listed.
                try
                {
                    if (pd.IsBrowsable && pd.GetValue(this) != null)
                        sb.AppendFormat("{0}={1}, ", pd.Name, pd.GetValue(this).ToString());
                }
                catch { }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Clears the Q parameter on the wrapped interval through the wrapper's own method.
        /// </summary>
        public virtual void ClearQParameter()
        {
            BaseWrapper.ClearQParameter();
        }


        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Each member in this region passes noCustomTypeDesc true, so TypeDescriptor reads the
        /// class metadata directly and does not call back into this implementation.
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Builds the property list from TypeDescriptor.GetProperties(this) and does not filter it
        /// by the attributes argument. A property named QParameter is kept only when HasQParameter
        /// is true; every other property, FromChainage and ToChainage included, is kept.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // If anything in the try block throws, the exception is swallowed; the method then
            // returns null, or the list built so far if the throw came after the collection was
            // created.
            PropertyDescriptorCollection myCollection = null;
            try
            {
                PropertyDescriptorCollection pdcAllProperties = TypeDescriptor.GetProperties(this);
                myCollection = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

                foreach (PropertyDescriptor property in pdcAllProperties)
                {
                    if (property.Name == "QParameter")
                    {
                        if (HasQParameter)
                            myCollection.Add(property);

                        continue;
                    }
                    else if (property.Name == "FromChainage" || property.Name == "ToChainage")
                    {
                        myCollection.Add(property);

                        continue;
                    }

                    myCollection.Add(property);
                }
            }
            catch (Exception)
            {
            }

            return myCollection;
        }

        /// <summary>
        /// Returns the class's reflected properties unfiltered, since true bypasses this
        /// descriptor.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// Every property belongs to this object, so the grid reads and writes values on this
        /// instance.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }

    /// <summary>
    /// Base grid view for leakage records: a date, surveyor and comment read from and written to a
    /// BaseSupportWrapper, passed through without checks.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class Leakage : ICustomTypeDescriptor
    {
        /// <summary>
        /// Holds the same object that the subclasses keep in their own typed field; reassigning one
        /// reference does not change the other.
        /// </summary>
        private BaseSupportWrapper m_wrapper;
        private GlobalData m_globalData;

        public Leakage(BaseSupportWrapper src)
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        [Browsable(false)]
        public BaseSupportWrapper BaseWrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        [TypeConverter(typeof(DefaultDateConverter))]
        [PropertyOrder(PropertySortOrder.eDateTime)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayDateTime")]
        public virtual DateTime DateTime
        {
            get { return BaseWrapper.GetDateTime(); }
            set { BaseWrapper.SetDateTime(value); }
        }

        [PropertyOrder(PropertySortOrder.eSurveyor)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplaySurveyor")]
        public virtual string Surveyor
        {
            get { return BaseWrapper.GetSurveyor(); }
            set { BaseWrapper.SetSurveyor(value); }
        }

        [PropertyOrder(PropertySortOrder.eComment)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayComment")]
        public virtual string Comment
        {
            get { return BaseWrapper.GetComment(); }
            set { BaseWrapper.SetComment(value); }
        }


        #region ICustomTypeDescriptor Members

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Copies every property from TypeDescriptor.GetProperties(this) without filtering and
        /// ignores the attributes argument. If an exception is thrown, it returns null or the list
        /// built so far.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection myCollection = null;
            try
            {
                PropertyDescriptorCollection pdcAllProperties = TypeDescriptor.GetProperties(this);
                myCollection = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

                foreach (PropertyDescriptor property in pdcAllProperties)
                {
                    myCollection.Add(property);
                }
            }
            catch (Exception)
            {
            }

            return myCollection;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }

    /// <summary>
    /// Leakage over an area: adds a fixed type label, a description index, a leakage value rounded
    /// to one decimal, and a drip frequency.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class LeakageArea : Leakage
    {
        /// <summary>
        /// Typed reference to the same object passed to the base constructor, so the area-specific
        /// calls can be made without casting.
        /// </summary>
        private structure.LeakageArea m_wrapper;
        private GlobalData m_globalData;
        [Browsable(false)]
        public structure.LeakageArea Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// Passes src both to the base, which stores it as BaseWrapper, and to this class's typed
        /// field.
        /// </summary>
        public LeakageArea(structure.LeakageArea src) : base(src)
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        [PropertyOrder(PropertySortOrder.eLeakageType)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayLeakageType")]
        public string LeakageType
        {
            // Fixed resource text; the empty setter below discards edits.
            get { return Resource.strLeakageArea; }
            set { }
        }

        /// <summary>
        /// Holds an index into the description list; LeakageDescriptionConverter shows it as text
        /// in the grid.
        /// </summary>
        [TypeConverter(typeof(LeakageDescriptionConverter))]
        [PropertyOrder(PropertySortOrder.eLeakageDescription)]
        [PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage)]
        [PropertyDisplayName("strDisplayLeakageDescription")]
        public int LeakageDescription
        {
            get { return Wrapper.GetLeakageDescriptionIndex(); }
            set { Wrapper.SetLeakageDescriptionIndex(value); }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eLeakageValue)]
        [PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage)]
        [PropertyDisplayName("strDisplayLeakageLeakage")]
        public double Leakage
        {
            // Rounded to one decimal when read and when written, so 2.46 is stored and shown as
            // 2.5. Math.Round's default midpoint rule rounds 2.45 to 2.4.
            get { return Math.Round(Wrapper.GetLeakage(), 1); }
            set { Wrapper.SetLeakage(Math.Round(value, 1)); }
        }

        /// <summary>
        /// This grid row is named GetDripFrequency. It shares its sort order value with the Leakage
        /// row.
        /// </summary>
        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eLeakageValue)]
        [PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage)]
        [PropertyDisplayName("strDisplayLeakageDripFrequency")]
        public int GetDripFrequency
        {
            // The wrapper's value is cast to int before it is shown.
            get { return (int)Wrapper.GetDripFrequency(); }
            set { Wrapper.SetDripFrequency(value); }
        }
    }

    /// <summary>
    /// Leakage over a chainage interval: adds a fixed type label, a leakage value stored as a whole
    /// number, a text position and from/to chainages.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class LeakageInterval : Leakage
    {
        /// <summary>
        /// Typed reference to the same object passed to the base constructor.
        /// </summary>
        private structure.LeakageInterval m_wrapper;
        private GlobalData m_globalData;
        [Browsable(false)]
        public structure.LeakageInterval Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        public LeakageInterval(structure.LeakageInterval src) : base(src)
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        [PropertyOrder(PropertySortOrder.eLeakageType)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayLeakageType")]
        public string LeakageType
        {
            // Fixed resource text; the empty setter below discards edits.
            get { return Resource.strLeakageInterval; }
            set { }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eLeakageValue)]
        [PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage)]
        [PropertyDisplayName("strDisplayLeakageInterval")]
        public double Leakage
        {
            // The getter returns the stored value unchanged; only writes are rounded.
            get { return Wrapper.GetLeakage(); }
            // Adding 0.5 and truncating through Int64 rounds halves up for positive values: 2.5
            // gives 3 and 2.4 gives 2. Truncation goes toward zero, so -2.6 gives -2.
            set { Wrapper.SetLeakage((double)(Int64)(value + 0.5)); }
        }

        /// <summary>
        /// Text position, edited with AligmenentPicker. It is mirrored when the reference line's
        /// blast direction is inverted.
        /// </summary>
        [Editor(typeof(AligmenentPicker), typeof(UITypeEditor))]
        [PropertyOrder(PropertySortOrder.eTextPosition)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayTextPosition")]
        public TextPosition TextAlignement
        {
            get
            {
                structure.TextPosition pos = BaseWrapper.GetTextPosition();

                // When the reference line is inverted, the stored position is mirrored before the
                // grid sees it.
                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                    pos = Utils.MirrorTextPosition(pos);

                return new TextPosition(pos);
            }

            set
            {
                structure.TextPosition pos = value.Position;

                // The same mirroring is applied before writing, so reads and writes use the same
                // orientation relative to the stored position.
                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                    pos = Utils.MirrorTextPosition(pos);

                BaseWrapper.SetTextPosition(pos);
            }
        }


        /// <summary>
        /// From end of the leakage interval. The checks match QInterval.FromChainage, except there
        /// is no sibling-overlap check, so leakage intervals may overlap each other.
        /// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eFromChainage)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayFromChainage")]
        public virtual double FromChainage
        {
            get { return BaseWrapper.GetFromChainage(); }
            set
            {
                StringBuilder sb = new StringBuilder();
                int iChainageError = 0;

                //Value can not be empty
                if (value == Double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                //From Chainage must be within limits
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(Resource.strErrorChainageNotValid);
                    return;
                }

                //From and to chainage can not be cover by existing QDCs
                if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, BaseWrapper.GetToChainage(), sb, ref iChainageError))
                {
                    if (iChainageError == -2)
                        RockSupportMessageBox.Show(Resource.strErrIntervalDCMNotCovered);
                    else
                        RockSupportMessageBox.Show(Resource.strErrIntervalNotCovered);
                    return;
                }

                BaseWrapper.SetFromChainage(value);
            }
        }

        /// <summary>
        /// To end of the leakage interval: empty check, chainage limits and coverage, with no
        /// sibling-overlap check.
        /// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eToChainage)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayToChainage")]
        public virtual double ToChainage
        {
            get { return BaseWrapper.GetToChainage(); }
            set
            {
                StringBuilder sb = new StringBuilder();
                int iChainageError = 0;

                //Value can not be empty
                if (value == Double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // Keeps the new value inside the chainage limits that GlobalData holds.
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(Resource.strErrorChainageNotValid);
                    return;
                }

                //From and to chainage can not be cover by existing QDCs
                if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, BaseWrapper.GetFromChainage(), value, sb, ref iChainageError))
                {
                    if (iChainageError == -2)
                        RockSupportMessageBox.Show(Resource.strErrIntervalDCMNotCovered);
                    else
                        RockSupportMessageBox.Show(Resource.strErrIntervalNotCovered);
                    return;
                }

                // Reached only when every check has passed; a failed check leaves the stored
                // to-chainage as it was.
                BaseWrapper.SetToChainage(value);
            }
        }
    }
}
