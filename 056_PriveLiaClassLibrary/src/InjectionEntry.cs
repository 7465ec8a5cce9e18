using System;
using System.Windows.Forms;
using structure;

namespace PriveLiaClassLibrary
{
    namespace RockSupport
    {
        /// <summary>
        /// Grid Entry class for Injection
        /// </summary>
        class InjectionEntry : GridEntry
        {
            /// <summary>
            /// The chainage starts undefined, so an unfilled row reaches validation as undefined
            /// instead of zero.
            /// </summary>
            private double m_Chainage = BaseSupportWrapper.UndefinedDoubleValue;
            private int m_DrillingDirection;
            private DateTime m_StartDate = DateTime.MinValue;
            private DateTime m_StartTime = DateTime.MinValue;
            private DateTime m_EndDate = DateTime.MinValue;
            private DateTime m_EndTime = DateTime.MinValue;
            private int m_InjectionType;
            /// <summary>
            /// These numeric fields start at MaxValue until they are set or read from the register.
            /// </summary>
            private double m_QuantityOfDryMass = double.MaxValue;
            private double m_PlannedPressure = double.MaxValue;
            private double m_PlannedWaterCement = double.MaxValue;
            private int m_NumberOfDrillHoles = int.MaxValue;
            private double m_DrillHoleDepth = double.MaxValue;
            /// <summary>
            /// The diameter and angle are held as doubles but start at int.MaxValue. The properties
            /// expose them as int.
            /// </summary>
            private double m_DrillHoleDiameter = int.MaxValue;
            private double m_DrillHoleAngle = int.MaxValue;
            private string m_ProcessCodeInjection = "";
            private string m_ProcessCodeInjectionWork = "";

            /// <summary>
            /// Default constructor
            /// </summary>
            public InjectionEntry()
            {
            }

            /// <summary>
            /// Copy constructor
            /// </summary>
            /// <param name="inj">The Injection to base this entry on.</param>
            public InjectionEntry(BaseInjection inj)
                : base(inj)
            {
                // The base constructor has already taken the shared fields, so only injection
                // fields are read here.
                m_Chainage = inj.GetChainage();
                m_DrillingDirection = inj.GetDrillingDirection();
                // The date fields keep only the day. The time fields keep the full value, but only
                // its hour, minute and second are used when saving.
                m_StartDate = inj.GetDateTime().Date;
                m_StartTime = inj.GetDateTime();
                m_EndDate = inj.GetEndDateTime().Date;
                m_EndTime = inj.GetEndDateTime();
                m_InjectionType = inj.GetInjectionType();
                m_QuantityOfDryMass = inj.GetQuantityOfDryMass();
                m_PlannedPressure = inj.GetPlannedPressure();
                m_PlannedWaterCement = inj.GetPlannedWaterCement();
                m_NumberOfDrillHoles = inj.GetNumberOfDrillHoles();
                m_DrillHoleDepth = inj.GetDrillHoleDepth();
                m_DrillHoleDiameter = inj.GetDrillHoleDiameter();
                m_DrillHoleAngle = inj.GetDrillHoleAngle();
                m_ProcessCodeInjection = inj.GetProcessCodeInjection();
                m_ProcessCodeInjectionWork = inj.GetProcessCodeInjectionWork();
            }

            /// <summary>
            /// Sets values from template on current entry
            /// </summary>
            /// <param name="processCodeName">The name used for Process Data.</param>
            /// <param name="template">The object to use as template.</param>
            public override void CopyProcessData(string processCodeName, GridEntry template)
            {
                // The name is normalised from commas to dots before it is compared with the
                // property name.
                processCodeName = ChangeCommasIntoDots(processCodeName);
                InjectionEntry inj = (InjectionEntry)template;
                if ("ProcessCodeInjection" == processCodeName)
                {
                    // Only the injection type follows the injection process code. Work process
                    // data is not copied.
                    m_InjectionType = inj.m_InjectionType;
                }
            }

            /// <summary>
            /// Gets meta data about two process codes, one for injection and one for injection work.
            /// </summary>
            public override String[] ProcessCodePropertyNames
            {
                get
                {
                    return new String[] { "ProcessCodeInjection", "ProcessCodeInjectionWork" };
                }
            }

            /// <summary>
            /// Create a injection based on the current values of the object.
            /// </summary>
            /// <returns>A new Injection.</returns>
            public BaseInjection MakeModelObject()
            {
                BaseInjection obj = new BaseInjection();
                InitializeModelObject(obj);

                return obj;
            }

            /// <summary>
            /// changes ',' into '.'
            /// </summary>
            /// <param name="oldString">The string to convert.</param>
            /// <returns>The converted string.</returns>
            private string ChangeCommasIntoDots(string oldString)
            {
                // This throws NullReferenceException if the string is null.
                return oldString.Replace(",", ".");
            }

            /// <summary>
            /// Assigns the current values of the object to a Injection
            /// </summary>
            /// <param name="inj">Injection to write the current values to.</param>
            public void InitializeModelObject(BaseInjection inj)
            {
                // The shared fields are written first, then the injection-specific ones.
                base.InitializeModelObject(inj);
                inj.SetChainage(m_Chainage);
                inj.SetDrillingDirection(m_DrillingDirection);
                // This drops milliseconds. There is no end-to-start fallback here, so an end left
                // at MinValue is saved as midnight on the first day of year 1.
                inj.SetDateTime(new DateTime(m_StartDate.Year, m_StartDate.Month, m_StartDate.Day,
                    m_StartTime.Hour, m_StartTime.Minute, m_StartTime.Second));
                inj.SetEndDateTime(new DateTime(m_EndDate.Year, m_EndDate.Month, m_EndDate.Day,
                    m_EndTime.Hour, m_EndTime.Minute, m_EndTime.Second));
                inj.SetInjectionType(m_InjectionType);
                inj.SetQuantityOfDryMass(m_QuantityOfDryMass);
                inj.SetPlannedPressure(m_PlannedPressure);
                inj.SetPlannedWaterCement(m_PlannedWaterCement);
                inj.SetNumberOfDrillHoles(m_NumberOfDrillHoles);
                inj.SetDrillHoleDepth(m_DrillHoleDepth);
                inj.SetDrillHoleDiameter(m_DrillHoleDiameter);
                inj.SetDrillHoleAngle(m_DrillHoleAngle);
                // Commas become dots on save as well, so "1,2" is stored as "1.2".
                inj.SetProcessCodeInjection(ChangeCommasIntoDots(m_ProcessCodeInjection));
                inj.SetProcessCodeInjectionWork(ChangeCommasIntoDots(m_ProcessCodeInjectionWork));
            }

            /// <summary>
            /// Sets the error message for a specified validation property.
            /// </summary>
            /// <param name="propertyName">The name of the property.</param>
            /// <param name="errorMsg">The error message.</param>
            public override void SetErrorMessageForProperty(String propertyName, String errorMsg)
            {
                //Workaround to streetch text for one item to begining and the end of a Injection
                //but setting text field to one Item and using the same error message for item with the same position

                // Display error for chainage start on chainage
                if (propertyName == "FromChainage")
                {
                    // A single-chainage row shows a FromChainage error on its Chainage column.
                    base.SetErrorMessageForProperty("Chainage", errorMsg);
                    return;
                }
                // Don't display error repeated for each property related to the same error
                else if (propertyName == "ToChainage")
                {
                    // A ToChainage error is dropped, so one range error does not show twice on the
                    // same row.
                    return;
                }
                else
                {
                    // All other properties are stored under their own name.
                    base.SetErrorMessageForProperty(propertyName, errorMsg);
                }
            }
            /// <summary>
            /// Gets or sets the property: Chainage.
            /// </summary>
            public double Chainage
            {
                get { return m_Chainage; }
                set { m_Chainage = value; }
            }

            /// <summary>
            /// Gets or sets the property: Drilling Direction.
            /// </summary>
            public int DrillingDirection
            {
                get { return m_DrillingDirection; }
                set { m_DrillingDirection = value; }
            }

            /// <summary>
            /// Gets or sets the property: StartDate.
            /// </summary>
            public DateTime StartDate
            {
                get { return m_StartDate; }
                set { m_StartDate = value; }
            }
            /// <summary>
            /// Gets or sets the property: TimeStart.
            /// </summary>
            public DateTime StartTime
            {
                get { return m_StartTime; }
                set { m_StartTime = value; }
            }

            /// <summary>
            /// Gets or sets the property: End Date.
            /// </summary>
            public DateTime EndDate
            {
                get { return m_EndDate; }
                set { m_EndDate = value; }
            }
            /// <summary>
            /// Gets or sets the property: TimeEnd.
            /// </summary>
            public DateTime EndTime
            {
                get { return m_EndTime; }
                set { m_EndTime = value; }
            }
            /// <summary>
            /// Gets or sets the property: ProcessCodeInjection.
            /// </summary>
            public string ProcessCodeInjection
            {
                // The stored text keeps any commas. Only the value read back shows dots, so "1,2"
                // reads as "1.2".
                get { return ChangeCommasIntoDots(m_ProcessCodeInjection); }
                set { m_ProcessCodeInjection = value; }
            }
            /// <summary>
            ///  Gets or sets the property: ProcessCodeInjectionWork
            /// </summary>
            public string ProcessCodeInjectionWork
            {
                // The stored text keeps any commas. Only the value read back shows dots, so "1,2"
                // reads as "1.2".
                get { return ChangeCommasIntoDots(m_ProcessCodeInjectionWork); }
                set { m_ProcessCodeInjectionWork = value; }
            }

            /// <summary>
            /// Gets or sets the property: Injection Type.
            /// </summary>
            public int InjectionType
            {
                get { return m_InjectionType; }
                set { m_InjectionType = value; }
            }

            /// <summary>
            /// Gets or sets the property: Quantity Of Dry Mass.
            /// </summary>
            public double QuantityOfDryMass
            {
                get { return m_QuantityOfDryMass; }
                set { m_QuantityOfDryMass = value; }
            }

            /// <summary>
            /// Gets or sets the property: Planned Pressure.
            /// </summary>
            public double PlannedPressure
            {
                get { return m_PlannedPressure; }
                set { m_PlannedPressure = value; }
            }

            /// <summary>
            /// Gets or sets the property: Planned Water Cement.
            /// </summary>
            public double PlannedWaterCement
            {
                get { return m_PlannedWaterCement; }
                set { m_PlannedWaterCement = value; }
            }

            /// <summary>
            /// Gets or sets the property: Number Of Drill Holes.
            /// </summary>
            public int NumberOfDrillHoles
            {
                get { return m_NumberOfDrillHoles; }
                set { m_NumberOfDrillHoles = value; }
            }

            /// <summary>
            /// Gets or sets the property: Drill Hole Depth.
            /// </summary>
            public double DrillHoleDepth
            {
                get { return m_DrillHoleDepth; }
                set { m_DrillHoleDepth = value; }
            }

            /// <summary>
            /// Gets or sets the property: Drill Hole Diameter.
            /// </summary>
            public int DrillHoleDiameter
            {
                get
                {
                    // Any value other than int.MinValue is returned truncated to int, so 12.7
                    // reads as 12.
                    if (m_DrillHoleDiameter != int.MinValue)
                        return (int)m_DrillHoleDiameter;
                    else
                        return BaseSupportWrapper.UndefinedIntValue;
                }
                set { m_DrillHoleDiameter = value; }
            }

            /// <summary>
            /// Gets or sets the property: Drill Hole Angle.
            /// </summary>
            public int DrillHoleAngle
            {
                get
                {
                    // Any value other than int.MinValue is returned truncated to int, so 12.7
                    // reads as 12.
                    if (m_DrillHoleAngle != int.MinValue)
                        return (int)m_DrillHoleAngle;
                    else
                        return BaseSupportWrapper.UndefinedIntValue;
                }
                set { m_DrillHoleAngle = value; }
            }
        }
    }
}
