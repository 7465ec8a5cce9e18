using System;
using System.Collections.Generic;
using structure;
using System.Windows.Forms;

namespace PriveLiaClassLibrary
{
    namespace RockSupport
    {
        /// <summary>
        /// Class representing one row in the Casted Concrete Lining grid.
        /// </summary> 
        class CastedConcreteLiningEntry : GridEntry
        {
            /// <summary>
            /// Chainages start as the undefined marker, not zero, so a row the user never filled in
            /// reaches validation as undefined instead of as chainage 0.
            /// </summary>
            private double m_FromChainage = BaseSupportWrapper.UndefinedDoubleValue;
            private double m_ToChainage = BaseSupportWrapper.UndefinedDoubleValue;
            private DateTime m_StartDate = DateTime.MinValue;
            private DateTime m_StartTime = DateTime.MinValue;
            private DateTime m_EndDate = DateTime.MinValue;
            private DateTime m_EndTime = DateTime.MinValue;
            /// <summary>
            /// A new row spans sectors 1 to 7 until the user changes it. Rows read from the
            /// register overwrite both values in the copy constructor.
            /// </summary>
            private int m_LeftSectorBoundary = 1;
            private int m_RightSectorBoundary = 7;
            /// <summary>
            /// The thickness is held as a double, but the ConcreteThickness property reads and
            /// writes it as an int.
            /// </summary>
            private double m_ConcreteThickness = BaseSupportWrapper.UndefinedIntValue;
            private int m_ConstructionLocation;
            private int m_ConcreteGrade;
            private int m_DurabilityClass;
            private int m_ExposureClass;
            private int m_SupervisionClass;
            private bool m_HasWaterproofMembrane;
            private double m_WaterproofMembraneThickness = BaseSupportWrapper.UndefinedIntValue;
            private int m_DrainageClothType;
            private int m_ReinforcementSteelQuality;
            private double m_ReinforcementDiameter = BaseSupportWrapper.UndefinedIntValue;
            private double m_ReinforcementCenterDistance = BaseSupportWrapper.UndefinedIntValue;
            private double m_RockFaceRebarCover = BaseSupportWrapper.UndefinedIntValue;

            /// <summary>
            /// Default Constructor.
            /// </summary>
            public CastedConcreteLiningEntry()
            {
            }

            /// <summary>
            /// Copy constructor. Initializes object with values from a CastedConcreteLining object.
            /// </summary>
            /// <param name="other">The CastedConcreteLining to base this entry on.</param>
            public CastedConcreteLiningEntry(BaseCastedConcreteLining other) : base(other)
            {
                // Only the casted-lining fields are read here. Timestamp, process code, comment,
                // surveyor, text position and the feature id are taken by the base constructor.
                m_ConcreteGrade = other.GetConcreteGrade();
                m_ConstructionLocation = (int)other.GetConstructionLocation();
                // The date fields keep only the day. The time fields below keep the full value,
                // but only its hour, minute and second are used when saving.
                m_StartDate = other.GetDateTime().Date;
                m_EndDate = other.GetEndDateTime().Date;
                m_DrainageClothType = other.GetDrainageClothType();
                m_DurabilityClass = other.GetDurabilityClass();
                m_ExposureClass = other.GetExposureClass();
                m_FromChainage = other.GetFromChainage();
                m_LeftSectorBoundary = other.GetLeftSectorBoundary();
                m_ReinforcementCenterDistance = other.GetReinforcementCenterDistance();
                m_ReinforcementDiameter = other.GetReinforcementDiameter();
                m_ReinforcementSteelQuality = other.GetReinforcementSteelQuality();
                m_RightSectorBoundary = other.GetRightSectorBoundary();
                m_RockFaceRebarCover = other.GetRockFaceRebarCover();
                m_SupervisionClass = other.GetSupervisionClass();
                m_ConcreteThickness = other.GetThickness();
                m_StartTime = other.GetDateTime();
                m_EndTime = other.GetEndDateTime();
                m_ToChainage = other.GetToChainage();
                m_HasWaterproofMembrane = other.HasWaterproofMembrane();
                m_WaterproofMembraneThickness = other.GetWaterproofMembraneThickness();
            }

            /// <summary>
            /// The returned value will be used for new grid entries that include any support for this RefLine.
            /// </summary>
            public override TextPosition DefaultTextPosition
            {
                get
                {
                    return TextPosition.LowerRightCorner;
                }
            }
            /// <summary>
            /// Takes another object of the same type as template; no values are copied.
            /// </summary>
            internal void InitializeWithValuesFrom(CastedConcreteLiningEntry template)
            {
            }

            /// <summary>
            /// Copies a Process Data name/value pair from the template to this object.
            /// </summary>
            /// <param name="processCodeName">The name used for Process Data.</param>
            /// <param name="template">The object to use as template.</param>
            public override void CopyProcessData(string processCodeName, GridEntry template)
            {
                // The cast throws InvalidCastException if the template is any other entry type.
                // The process code name is ignored, and only the construction location is copied.
                CastedConcreteLiningEntry other = (CastedConcreteLiningEntry)template;
                m_ConstructionLocation = other.ConstructionLocation;
            }
            /// <summary>
            /// Creates a model object containing values in this Entry.
            /// </summary>
            /// <returns>A new Model Object.</returns>
            public BaseCastedConcreteLining MakeModelObject()
            {
                // This returns a new model object. ValidateEntries disposes the ones it makes, and
                // the save path does too.
                BaseCastedConcreteLining obj = new BaseCastedConcreteLining();
                InitializeModelObject(obj);

                return obj;
            }
            /// <summary>
            /// Sets values in a CastedConcreteLining object from values in this Entry.
            /// </summary>
            /// <param name="mo">The CastedConcreteLining object to write values into.</param>
            public void InitializeModelObject(BaseCastedConcreteLining mo)
            {
                // The shared fields (timestamp, process code, surveyor, comment, feature id, text
                // position) go through the base class first.
                base.InitializeModelObject(mo);
                mo.SetFromChainage(m_FromChainage);
                mo.SetToChainage(m_ToChainage);
                // Only the day of the date and the time of day of the time are used. A date of the
                // 5th with a time of 14:30:15.250 becomes 14:30:15 on the 5th, so milliseconds are
                // dropped.
                mo.SetDateTime(CombineDateAndTime(m_StartDate, m_StartTime));
                // This goes through the EndDate and EndTime properties rather than the fields. An
                // end that was never set is therefore saved equal to the start.
                mo.SetEndDateTime(CombineDateAndTime(EndDate, EndTime));
                mo.SetLeftSectorBoundary(m_LeftSectorBoundary);
                mo.SetRightSectorBoundary(m_RightSectorBoundary);
                mo.SetConstructionLocation((ConstructionLocation)m_ConstructionLocation);
                mo.SetConcreteGrade(m_ConcreteGrade);
                mo.SetDrainageClothType(m_DrainageClothType);
                mo.SetDurabilityClass(m_DurabilityClass);
                mo.SetExposureClass(m_ExposureClass);
                mo.SetReinforcementCenterDistance(m_ReinforcementCenterDistance);
                mo.SetReinforcementDiameter(m_ReinforcementDiameter);
                mo.SetReinforcementSteelQuality(m_ReinforcementSteelQuality);
                mo.SetRockFaceRebarCover(m_RockFaceRebarCover);
                mo.SetSupervisionClass(m_SupervisionClass);
                mo.SetThickness(m_ConcreteThickness);
                mo.SetHasWaterproofMembrane(m_HasWaterproofMembrane);
                // This reads through the property, so the thickness is saved as undefined whenever
                // the row has no membrane, even if a value is stored.
                mo.SetWaterproofMembraneThickness(WaterproofMembraneThickness);
            }


            /// <summary>
            ///  Gets or sets the property: From Chainage.
            /// </summary>
            public double FromChainage
            {
                get { return m_FromChainage; }
                set { m_FromChainage = value; }
            }

            /// <summary>
            ///  Gets or sets the property: To Chainage.
            /// </summary>
            public double ToChainage
            {
                get { return m_ToChainage; }
                set { m_ToChainage = value; }
            }

            /// <summary>
            ///  Gets or sets the property: Start time.
            /// </summary>
            public DateTime StartDate
            {
                get { return m_StartDate; }
                set { m_StartDate = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Start time.
            /// </summary>
            public DateTime StartTime
            {
                get { return m_StartTime; }
                set { m_StartTime = value; }
            }

            /// <summary>
            ///  Gets or sets the property: End time.
            /// </summary>
            public DateTime EndDate
            {
                get
                {
                    // MinValue marks an end date that was never set, so the start date is shown in
                    // its place.
                    if (m_EndDate == DateTime.MinValue)
                    {
                        return m_StartDate;
                    }
                    else
                    {
                        return m_EndDate;
                    }
                }
                set { m_EndDate = value; }
            }
            /// <summary>
            ///  Gets or sets the property: End time.
            /// </summary>
            public DateTime EndTime
            {
                get
                {
                    // MinValue marks an end time that was never set, so the start time is shown in
                    // its place.
                    if (m_EndTime == DateTime.MinValue)
                    {
                        return m_StartTime;
                    }
                    else
                    {
                        return m_EndTime;
                    }
                }
                set { m_EndTime = value; }
            }


            /// <summary>
            ///  Gets or sets the property: Left Sector Boundary.
            /// </summary>
            public int LeftSectorBoundary
            {
                get { return m_LeftSectorBoundary; }
                set { m_LeftSectorBoundary = value; }
            }

            /// <summary>
            ///  Gets or sets the property: Right Sector Boundary.
            /// </summary>
            public int RightSectorBoundary
            {
                get { return m_RightSectorBoundary; }
                set { m_RightSectorBoundary = value; }
            }

            /// <summary>
            ///  Gets or sets the property: Thickness.
            /// </summary>
            public int ConcreteThickness
            {
                // The int cast truncates, so a stored 12.7 reads back as 12.
                get { return (int)m_ConcreteThickness; }
                set { m_ConcreteThickness = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Construction Location.
            /// </summary>
            public int ConstructionLocation
            {
                get { return m_ConstructionLocation; }
                set { m_ConstructionLocation = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Concrete Grade.
            /// </summary>
            public int ConcreteGrade
            {
                get { return m_ConcreteGrade; }
                set { m_ConcreteGrade = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Durability Class.
            /// </summary>
            public int DurabilityClass
            {
                get { return m_DurabilityClass; }
                set { m_DurabilityClass = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Exposure Class.
            /// </summary>
            public int ExposureClass
            {
                get { return m_ExposureClass; }
                set { m_ExposureClass = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Supervision Class.
            /// </summary>
            public int SupervisionClass
            {
                get { return m_SupervisionClass; }
                set { m_SupervisionClass = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Has Waterproof Membrane.
            /// </summary>
            public bool HasWaterproofMembrane
            {
                get { return m_HasWaterproofMembrane; }
                set { m_HasWaterproofMembrane = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Waterproof Membrane Thickness.
            /// </summary>
            public int WaterproofMembraneThickness
            {
                get
                {
                    // With the membrane switched off, this returns undefined but keeps the stored
                    // value. Switching the membrane back on shows that value again.
                    return
                        (int)(HasWaterproofMembrane && m_WaterproofMembraneThickness != BaseSupportWrapper.UndefinedIntValue ?
                        m_WaterproofMembraneThickness : BaseSupportWrapper.UndefinedIntValue);
                }
                set
                {
                    m_WaterproofMembraneThickness = value;
                    // A non-zero, defined thickness switches the membrane on. Setting 0 or
                    // undefined never switches it off.
                    if (!HasWaterproofMembrane && value != 0 && value != BaseSupportWrapper.UndefinedIntValue)
                    {
                        HasWaterproofMembrane = true; // To make sure the membrane get activated if value is non-zero.
                    }
                }
            }
            /// <summary>
            ///  Gets or sets the property: Drainage Cloth Type.
            /// </summary>
            public int DrainageClothType
            {
                get { return m_DrainageClothType; }
                set { m_DrainageClothType = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Reinforcement Steel Quality.
            /// </summary>
            public int ReinforcementSteelQuality
            {
                get { return m_ReinforcementSteelQuality; }
                set { m_ReinforcementSteelQuality = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Reinforcement Diameter.
            /// </summary>
            public int ReinforcementDiameter
            {
                get
                {
                    // Both branches are cast to int, so a fractional diameter is truncated on
                    // read.
                    return (int)
                        (m_ReinforcementDiameter == BaseSupportWrapper.UndefinedIntValue ?
                        BaseSupportWrapper.UndefinedIntValue : m_ReinforcementDiameter);
                }
                set { m_ReinforcementDiameter = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Reinforcement Center Distance.
            /// </summary>
            public int ReinforcementCenterDistance
            {
                get
                {
                    // Both branches are cast to int, so a fractional distance is truncated on
                    // read.
                    return (int)
                        (m_ReinforcementCenterDistance == BaseSupportWrapper.UndefinedIntValue ?
                        BaseSupportWrapper.UndefinedIntValue : m_ReinforcementCenterDistance);
                }
                set { m_ReinforcementCenterDistance = value; }
            }
            /// <summary>
            ///  Gets or sets the property: Rock Face Rebar Cover.
            /// </summary>
            public int RockFaceRebarCover
            {
                get
                {
                    // Both branches are cast to int, so a fractional cover is truncated on read.
                    return (int)
                        (m_RockFaceRebarCover == BaseSupportWrapper.UndefinedIntValue ?
                         BaseSupportWrapper.UndefinedIntValue : m_RockFaceRebarCover);
                }
                set { m_RockFaceRebarCover = value; }
            }
        }

        /// <summary>
        /// A concrete subclass of GridEntryMaker, for the Casted Concrete Lining grid.
        /// </summary>
        class CastedConcreteLiningEntryMaker : GridEntryMaker
        {
            /// <summary>
            /// Create an empty grid entry.
            /// </summary>
            /// <returns>The new entry, to be used in input grid.</returns>
            public override GridEntry MakeEntry()
            {
                return new CastedConcreteLiningEntry();
            }
            /// <summary>
            /// Create a grid entry based on the template object.
            /// Used when creating a new entry that will be displayed in the Output grid.
            /// </summary>
            /// <param name="template">An object with type matching the type from the Make entry function.</param>
            /// <returns>
            /// The new entry, to be used in the out tables.
            ///</returns>
            public override GridEntry MakeEntry(GridEntry template)
            {
                // The template is cast but none of its values reach the new entry, because
                // InitializeWithValuesFrom has an empty body.
                GridEntry entry = new CastedConcreteLiningEntry();
                ((CastedConcreteLiningEntry)entry).InitializeWithValuesFrom((CastedConcreteLiningEntry)template);
                return entry;
            }
            /// <summary>
            /// Creates a list of grid entries based on objects from the database.
            /// </summary>
            /// <param name="refLine">The RefLine from which to retrive the entries.</param>
            /// <returns>The list of grid entries.</returns>
            public override List<GridEntry> ReadEntries(RefLine refLine)
            {
                List<GridEntry> entries = new List<GridEntry>();

                // One grid row is made per stored lining, in the order the RefLine returns them.
                List<BaseCastedConcreteLining> cls = refLine.GetCastedConcreteLinings();

                foreach (BaseCastedConcreteLining cl in cls)
                {
                    entries.Add(new CastedConcreteLiningEntry(cl));
                }

                return entries;
            }
            /// <summary>
            /// Saves the current values in a list of grid entries to the database.
            /// </summary>
            /// <param name="refLine">The RefLine to which to save the values.</param>
            /// <param name="entries">The grid entries whose values should be saved.</param>
            public override void SaveEntries(RefLine refLine, List<GridEntry> entries)
            {
                //Convert to model Entries
                List<BaseCastedConcreteLining> modelentries = new List<BaseCastedConcreteLining>();

                foreach (GridEntry entry in entries)
                {
                    // The cast throws InvalidCastException if the list holds any entry of another
                    // type.
                    modelentries.Add(((CastedConcreteLiningEntry)entry).MakeModelObject());
                }

                // Insert model entries
                foreach (BaseCastedConcreteLining d in modelentries)
                {
                    // Linings are added in grid order. Unlike injections, they are not sorted
                    // first.
                    refLine.AddCastedConcreteLining(d);
                }

                // Clean up resources.
                DisposeElements<BaseCastedConcreteLining>(modelentries);
            }
            /// <summary>
            /// This validates the rows against the RefLine and attaches the messages to the rows.
            /// It returns the total number of errors found.
            /// </summary>
            public override int ValidateEntries(RefLine refLine, List<GridEntry> entries)
            {
                Dictionary<long, GridEntry> objectIds = new Dictionary<long, GridEntry>();

                List<BaseCastedConcreteLining> models = new List<BaseCastedConcreteLining>();

                // Store the ObjectId that will be used for the entry.
                foreach (GridEntry entry in entries)
                {
                    // Old messages and conflict marks are cleared first, so a row that is now
                    // valid shows no stale error.
                    entry.ClearErrorMessages();
                    // A model object is built only to be validated. Its object id is what ties
                    // each returned error back to its row.
                    BaseCastedConcreteLining cl = ((CastedConcreteLiningEntry)entry).MakeModelObject();
                    models.Add(cl);
                    // Dictionary.Add throws ArgumentException if two model objects report the same
                    // object id.
                    objectIds.Add(cl.GetObjectId(), entry);
                }

                // The validator sees every row at once, so it can report errors between rows as
                // well as within one row.
                List<RockSupportValidationError> errors = RockSupportValidator.ValidateCastedConcreteLinings(refLine, models);
                // Gather validation error messages.
                int numFoundErrors = ApplyValidationErrors(objectIds, errors);
                // Clean up resources.
                DisposeElements<BaseCastedConcreteLining>(models);

                return numFoundErrors;
            }
        }
    }
}
