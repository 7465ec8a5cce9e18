/*
 * Limits how many dialogs may be open by giving each a cost in points from a shared budget of
 * C_MaxOpen. RequestOpening reserves points and returns a registration id. Relinquish gives the
 * points back for that id.
 */
using System.Collections.Generic;

namespace PriveLiaClassLibrary.Source
{
    public class DialogSemaphore
    {
        public const int C_MaxOpen = 1000;
        private int m_CurrentOpen;
        private int m_NextRegId;
        private Dictionary<int, int> m_Registrations;

        public DialogSemaphore()
        {
            m_Registrations = new Dictionary<int, int>();
            m_CurrentOpen = 0;
            m_NextRegId = 0;
        }

        public int RequestOpening(int iRequiredPoints)
        {
            // With 600 points in use, a request for 500 gives 1000 - 600 - 500 = -100, so it is
            // refused with 0.
            if (C_MaxOpen - m_CurrentOpen - iRequiredPoints < 0)
            {
                return 0;
            }

            m_CurrentOpen += iRequiredPoints;
            // Ids are increased before they are used, so they start at 1 and 0 can mean a refusal.
            m_Registrations[++m_NextRegId] = iRequiredPoints;

            return m_NextRegId;
        }

        public bool Relinquish(int iRegId)
        {
            // An unknown id, or one that has already been given back, returns false and changes
            // nothing.
            if (m_Registrations.ContainsKey(iRegId))
            {
                m_CurrentOpen -= m_Registrations[iRegId];
                m_Registrations.Remove(iRegId);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
