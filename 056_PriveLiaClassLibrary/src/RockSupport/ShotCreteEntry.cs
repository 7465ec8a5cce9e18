/*
 * Holds one shotcrete record as an editable grid row. The constructor copies every value out of a
 * BaseShotCrete, the properties expose them for editing, and MakeModelObject or
 * InitializeModelObject writes them back into a model object. Date and time are kept in two
 * DateTime fields and recombined on the way out. Fiber reinforcement, energy absorption class,
 * fiber type and fiber quantity are coupled through their properties, so setting one can flip or
 * mask the others, and the model receives the masked values. CopyProcessData carries the concrete
 * settings over from another row of the same type.
 */
using structure;
using System;


namespace PriveLiaClassLibrary.RockSupport
{
    class ShotCreteEntry : GridEntry
    {
        #region Constructors & Initializers

        public ShotCreteEntry()
        {}

        /// <summary>
        /// Fields are assigned directly rather than through the properties, so the fiber and
        /// energy-class coupling in the setters does not run on load and the model's values are
        /// kept exactly as read.
        /// </summary>
        public ShotCreteEntry(BaseShotCrete sc)
            : base(sc)
        {
            m_AdditiveCompoundQuantity = sc.GetAdditiveCompoundQuantity();
            m_AdditiveCompoundType = sc.GetAdditiveCompoundType();
            m_ConcreteGrade = sc.GetConcreteGrade();
            // The enum is held as an int for the grid and is cast back to ConstructionLocation in
            // InitializeModelObject.
            m_ConstructionLocation = (int)sc.GetConstructionLocation();
            // Only the calendar day is kept here. m_Time below keeps the full value, but only its
            // hour, minute and second are used when the record is written back.
            m_Date = sc.GetDateTime().Date;
            m_DurabilityClass = sc.GetDurabilityClass();
            m_EnergyAbsorptionClass = sc.GetEnergyAbsorptionClass();
            m_HasFiberReinforcement = sc.HasFiberReinforcement();
            m_FiberQuantity = sc.GetFiberQuantity();
            m_FiberType = sc.GetFiberType();
            m_FromChainage = sc.GetFromChainage();
            m_LeftSectorBoundary = sc.GetLeftSectorBoundary();
            m_LostAdhesitivity = sc.GetLostAdhesitivity();
            m_OrderedThickness = sc.GetOrderedThickness();
            m_Quantity = sc.GetQuantity();
            m_RightSectorBoundary = sc.GetRightSectorBoundary();
            m_RoughnessFactor = sc.GetRoughnessFactor();
            m_Time = sc.GetDateTime();
            m_ToChainage = sc.GetToChainage();
        }



        public override TextPosition DefaultTextPosition { get { return TextPosition.Below; } }


        internal void InitializeWithValuesFrom(ShotCreteEntry template)
        {}

        /// <summary>
        /// Replaces every comma with a dot, so "1,5" becomes "1.5". A null argument throws
        /// NullReferenceException because Replace is called on it.
        /// </summary>
        private string ChangeCommasIntoDots(string oldString)
        {
            return oldString.Replace(",", ".");
        }

        /// <summary>
        /// The template must be a ShotCreteEntry, or the cast throws InvalidCastException. The
        /// energy absorption class is read through the template's property, so it arrives already
        /// masked: for example, an unreinforced template with a stored class of 3 gives 0. The
        /// fiber flag is read from the raw field. Both are assigned to fields, so neither setter's
        /// coupling runs here.
        /// </summary>
        public override void CopyProcessData(string processCodeName, GridEntry template)
        {
            processCodeName = ChangeCommasIntoDots(processCodeName);

            var templateWithSameType = (ShotCreteEntry)template;
            m_ConstructionLocation = templateWithSameType.ConstructionLocation;
            m_ConcreteGrade = templateWithSameType.ConcreteGrade;
            m_DurabilityClass = templateWithSameType.DurabilityClass;
            m_EnergyAbsorptionClass = templateWithSameType.EnergyAbsorptionClass;
            m_HasFiberReinforcement = templateWithSameType.m_HasFiberReinforcement;
        }

        public BaseShotCrete MakeModelObject()
        {
            var bsc = new BaseShotCrete();
            InitializeModelObject(bsc);

            return bsc;
        }

        /// <summary>
        /// Base values are written first, then each shotcrete value. Energy absorption class, fiber
        /// quantity and fiber type go through their getters. Without fiber reinforcement, the model
        /// therefore receives fiber type 0 and the undefined fiber quantity, whatever is stored.
        /// </summary>
        public void InitializeModelObject(BaseShotCrete sc)
        {
            base.InitializeModelObject(sc);
            sc.SetAdditiveCompoundQuantity(m_AdditiveCompoundQuantity);
            sc.SetAdditiveCompoundType(m_AdditiveCompoundType);
            sc.SetConcreteGrade(m_ConcreteGrade);
            sc.SetConstructionLocation((ConstructionLocation)m_ConstructionLocation);
            // Joins the day of m_Date with the time of day of m_Time, dropping milliseconds. With
            // both left at MinValue, this gives midnight on 1 January of year 1.
            sc.SetDateTime(new DateTime(m_Date.Year, m_Date.Month, m_Date.Day, m_Time.Hour, m_Time.Minute, m_Time.Second));
            sc.SetDurabilityClass(m_DurabilityClass);
            sc.SetEnergyAbsorptionClass(EnergyAbsorptionClass);
            sc.SetHasFiberReinforcement(m_HasFiberReinforcement);
            sc.SetFiberQuantity(FiberQuantity);
            sc.SetFiberType(FiberType);
            sc.SetFromChainage(m_FromChainage);
            sc.SetLeftSectorBoundary(m_LeftSectorBoundary);
            sc.SetLostAdhesitivity(m_LostAdhesitivity);
            sc.SetOrderedThickness(m_OrderedThickness);
            sc.SetQuantity(m_Quantity);
            sc.SetRightSectorBoundary(m_RightSectorBoundary);
            sc.SetRoughnessFactor(m_RoughnessFactor);
            sc.SetToChainage(m_ToChainage);
        }

        #endregion
        #region Properties

        public double FromChainage
        {
            get { return m_FromChainage; }
            set { m_FromChainage = value; }
        }

        public double ToChainage
        {
            get { return m_ToChainage; }
            set { m_ToChainage = value; }
        }

        public DateTime Date
        {
            get {  return m_Date; }
            set { m_Date = value; }
        }
        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public int LeftSectorBoundary
        {
            get { return m_LeftSectorBoundary; }
            set { m_LeftSectorBoundary = value; }
        }

        public int RightSectorBoundary
        {
            get { return m_RightSectorBoundary; }
            set { m_RightSectorBoundary = value; }
        }

        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public int ConstructionLocation
        {
            get { return m_ConstructionLocation; }
            set { m_ConstructionLocation = value; }
        }

        public int ConcreteGrade
        {
            get { return m_ConcreteGrade; }
            set { m_ConcreteGrade = value; }
        }

        public int DurabilityClass
        {
            get { return m_DurabilityClass; }
            set { m_DurabilityClass = value; }
        }

        /// <summary>
        /// The getter hides a class that contradicts the fiber flag. With fiber, only classes above
        /// 1 show through. Without fiber, only values of 1 or less show through. Anything else
        /// reads as 0; for example, fiber on with a stored 1 reads 0.
        /// </summary>
        public int EnergyAbsorptionClass
        {
            get
            {
                if (HasFiberReinforcement && m_EnergyAbsorptionClass > 1)
                    return m_EnergyAbsorptionClass;
                else if (!HasFiberReinforcement && m_EnergyAbsorptionClass <= 1)
                    return m_EnergyAbsorptionClass;
                else
                    return 0;
            }
            // The setter keeps the flag consistent. Setting 3 without fiber turns fiber on, and 3
            // survives because HasFiberReinforcement only clears a class of 1. Setting 1 with
            // fiber turns fiber off and leaves 1. Setting 0 changes nothing else.
            set
            {
                m_EnergyAbsorptionClass = value;

                if (!HasFiberReinforcement && value > 1)
                    HasFiberReinforcement = true;
                else if (HasFiberReinforcement && value == 1)
                    HasFiberReinforcement = false;
            }
        }

        public bool HasFiberReinforcement
        {
            get
            {
                return m_HasFiberReinforcement;
            }
            // Turning fiber on resets a class of 1 to 0. Turning it off forces the class to 1
            // whatever was stored, so a stored 4 becomes 1.
            set
            {
                m_HasFiberReinforcement = value;

                if (m_HasFiberReinforcement && m_EnergyAbsorptionClass == 1)
                    m_EnergyAbsorptionClass = 0;
                else if (!m_HasFiberReinforcement && m_EnergyAbsorptionClass != 1)
                    m_EnergyAbsorptionClass = 1;
            }
        }

        public int AdditiveCompoundType
        {
            get { return m_AdditiveCompoundType; }
            set { m_AdditiveCompoundType = value; }
        }

        public double AdditiveCompoundQuantity
        {
            get { return m_AdditiveCompoundQuantity; }
            set { m_AdditiveCompoundQuantity = value; }
        }

        public int FiberType
        {
            // Reads as 0 while there is no fiber reinforcement, even if a type is stored.
            get { return HasFiberReinforcement ? m_FiberType : 0; }
            // Any nonzero type switches fiber reinforcement on, which in turn resets an energy
            // absorption class of 1 to 0.
            set
            {
                m_FiberType = value;
                if (!HasFiberReinforcement && m_FiberType != 0)
                    HasFiberReinforcement = true;
            }
        }

        public double FiberQuantity
        {
            // Reads as the undefined marker while there is no fiber reinforcement.
            get { return HasFiberReinforcement ? m_FiberQuantity : BaseSupportWrapper.UndefinedDoubleValue; }
            // Zero and the undefined marker count as no quantity and leave the flag alone. Any
            // other value switches fiber reinforcement on.
            set
            {
                m_FiberQuantity = value;
                if (!HasFiberReinforcement &&
                    value != 0d && value != BaseSupportWrapper.UndefinedDoubleValue)
                        HasFiberReinforcement = true;
            }
        }

        public double OrderedThickness
        {
            get { return m_OrderedThickness; }
            set { m_OrderedThickness = value; }
        }

        public double RoughnessFactor
        {
            get { return m_RoughnessFactor; }
            set { m_RoughnessFactor = value; }
        }

        public double LostAdhesitivity
        {
            get { return m_LostAdhesitivity; }
            set { m_LostAdhesitivity = value; }
        }

        #endregion
        #region Private members

        private int m_LeftSectorBoundary = 0;
        private int m_RightSectorBoundary = 0;
        /// <summary>
        /// Double fields start at the undefined marker and int fields start at 0 until they are
        /// loaded or edited.
        /// </summary>
        private double m_FromChainage = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_ToChainage = BaseSupportWrapper.UndefinedDoubleValue;
        /// <summary>
        /// Date and time start at DateTime.MinValue until they are loaded or edited.
        /// </summary>
        private DateTime m_Date = DateTime.MinValue;
        private DateTime m_Time = DateTime.MinValue;
        private double m_Quantity = BaseSupportWrapper.UndefinedDoubleValue;
        private int m_ConstructionLocation = 0;
        private int m_ConcreteGrade = 0;
        private int m_DurabilityClass = 0;
        private int m_EnergyAbsorptionClass = 0;
        private bool m_HasFiberReinforcement = false;
        private int m_AdditiveCompoundType = 0;
        private double m_AdditiveCompoundQuantity = BaseSupportWrapper.UndefinedDoubleValue;
        private int m_FiberType = 0;
        private double m_FiberQuantity = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_OrderedThickness = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_RoughnessFactor = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_LostAdhesitivity = BaseSupportWrapper.UndefinedDoubleValue;
        #endregion
    }
}
