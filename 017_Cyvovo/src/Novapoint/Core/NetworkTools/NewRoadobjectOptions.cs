/*
 * Holds the settings for a new road network object: whether date and username come from the
 * topology, the largest accepted distance to connected topology, and one on/off flag per road
 * category letter. Reset sets the defaults, and the constructor calls it, so a new instance and a
 * reset one agree. Assign copies every setting from another instance. IsRoadCategoryChecked maps a
 * category letter to its flag.
 */
using System;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class NewRoadobjectOptions
    {
        // True if we read date and username from Topology
        private bool m_GetDateFromTopology;
        // Max distance to connected topology to accpet the new network object
        private Double m_validateFromToMaxDistance;
        /// <summary>
        /// One flag per road category letter, read through IsRoadCategoryChecked; after Reset, K, P
        /// and S are on and E, R and F are off.
        /// </summary>
        private bool m_validateFromToRoadCategoryK;
        private bool m_validateFromToRoadCategoryP;
        private bool m_validateFromToRoadCategoryS;
        private bool m_validateFromToRoadCategoryE;
        private bool m_validateFromToRoadCategoryR;
        private bool m_validateFromToRoadCategoryF;

        public NewRoadobjectOptions()
        {
            // Leaving this call out would leave every flag false and the distance zero, the field
            // defaults, instead of the values set in Reset.
            Reset();
        }
        public void Reset()
        {
            m_GetDateFromTopology = true;
            m_validateFromToMaxDistance = 2; // Two meters fixed for now
            m_validateFromToRoadCategoryK = true;
            m_validateFromToRoadCategoryP = true;
            m_validateFromToRoadCategoryS = true;
            m_validateFromToRoadCategoryE = false;
            m_validateFromToRoadCategoryR = false;
            m_validateFromToRoadCategoryF = false;
        }
        public void Assign(NewRoadobjectOptions other)
        {
            // Reads other's fields directly, so a null argument throws NullReferenceException here
            // before anything is changed; all eight fields are value types, so later changes to
            // other do not reach this instance.
            m_GetDateFromTopology = other.m_GetDateFromTopology;
            m_validateFromToMaxDistance = other.m_validateFromToMaxDistance;
            m_validateFromToRoadCategoryK = other.m_validateFromToRoadCategoryK;
            m_validateFromToRoadCategoryP = other.m_validateFromToRoadCategoryP;
            m_validateFromToRoadCategoryS = other.m_validateFromToRoadCategoryS;
            m_validateFromToRoadCategoryE = other.m_validateFromToRoadCategoryE;
            m_validateFromToRoadCategoryR = other.m_validateFromToRoadCategoryR;
            m_validateFromToRoadCategoryF = other.m_validateFromToRoadCategoryF;
        }
        public bool GetDateFromTopology { get => m_GetDateFromTopology; set => m_GetDateFromTopology = value; }
        /// <summary>
        /// No range check is made, so any double is stored as given.
        /// </summary>
        public double ValidateFromToMaxDistance { get => m_validateFromToMaxDistance; set => m_validateFromToMaxDistance = value; }
        public bool ValidateFromToRoadCategoryK { get => m_validateFromToRoadCategoryK; set => m_validateFromToRoadCategoryK = value; }
        public bool ValidateFromToRoadCategoryP { get => m_validateFromToRoadCategoryP; set => m_validateFromToRoadCategoryP = value; }
        public bool ValidateFromToRoadCategoryS { get => m_validateFromToRoadCategoryS; set => m_validateFromToRoadCategoryS = value; }
        public bool ValidateFromToRoadCategoryE { get => m_validateFromToRoadCategoryE; set => m_validateFromToRoadCategoryE = value; }
        public bool ValidateFromToRoadCategoryR { get => m_validateFromToRoadCategoryR; set => m_validateFromToRoadCategoryR = value; }
        public bool ValidateFromToRoadCategoryF { get => m_validateFromToRoadCategoryF; set => m_validateFromToRoadCategoryF = value; }

        /// <summary>
        /// The match is case-sensitive: with defaults, 'K' gives true, 'E' gives false, and
        /// lowercase 'k' falls to the default branch and gives false.
        /// </summary>
        public bool IsRoadCategoryChecked(Char categoryString)
        {
            bool retVal = false;
            switch(categoryString)
            {
                case 'K':
                    retVal = ValidateFromToRoadCategoryK;
                    break;
                case 'P':
                    retVal = ValidateFromToRoadCategoryP;
                    break;
                case 'S':
                    retVal = ValidateFromToRoadCategoryS;
                    break;
                case 'E':
                    retVal = ValidateFromToRoadCategoryE;
                    break;
                case 'R':
                    retVal = ValidateFromToRoadCategoryR;
                    break;
                case 'F':
                    retVal = ValidateFromToRoadCategoryF;
                    break;
                default:
                    // Any letter outside the six known categories counts as not checked.
                    retVal = false;
                    break;
            }
            return retVal;
        }
    }
}
