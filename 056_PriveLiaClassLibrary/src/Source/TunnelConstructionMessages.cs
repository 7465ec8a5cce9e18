using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriveLiaClassLibrary.Source {
    public class TunnelConstructionMessages {
        public enum MessageGroup : int
        {
            MESSAGEGROUP_TUNNELCONSTRUCTION = 0, MESSAGEGROUP_END,
            // Files of other versions name some values by other names: those stand for the same value.
            TunnelConstructionMessages = MESSAGEGROUP_TUNNELCONSTRUCTION
        }
        private static string[] m_Messages = {
            // Messages for TunnelConstructionIntervalCreationEventArgs
            "Cannot create a left-right independently " +
            "rotated Perimeter in the specified interval because the interval contains " +
            "one or more gaps in the Inner Tunnel Profile", // /e0

            "Cannot create a left-right independently " +
            "rotated Perimeter in the specified interval because the interval contains " +
            "one or more Inner Tunnel Profiles which are not left-right " +
            "independently rotated", // /e1

            "Cannot create a left-right independently " +
            "rotated Perimeter in the specified interval because the interval contains " +
            "one or more Inner Tunnel Profiles which are not left-right " +
            "independently rotated, and one or more gaps in the Inner Tunnel " +
            "Profile", // /e2

            "Cannot create a parametric Perimeter in the " +
            "specified interval because the interval contains one or more " +
            "left-right independently rotated Inner Tunnel Profiles", // /e3

            "Cannot create a distance-from-Inner-Tunnel-" +
            "Profile Perimeter in the specified interval because the interval " +
            "contains one or more gaps in the Inner Tunnel Profile" , // /e4
        };

        /// <summary>
        /// This is the first message index of each MessageGroup. The entry for MESSAGEGROUP_END is
        /// one past the last message of the group before it.
        /// </summary>
        private static int[] C_StartIndices = { 0, 5 };

        /// <summary>
        /// iIndex is relative to the group start and is not range checked.
        /// </summary>
        public static string GetMessage(MessageGroup eGroup, int iIndex) {
            int i = C_StartIndices[(int)eGroup];
            return m_Messages[i+iIndex];
        }

        // The objective within this messageformatting is to
        // have a dynamic messagegeneration.
        //  The format of the parameter must be:
        // "[/l]text/sArg1/sArg2 ... /sArgN/e"
        // A leading /l makes the first text (the message) literal instead of
        // a resource key.
        // Inside the string:
        // * /s means the following text is a resource key to be substituted
        // * /l means the following text is taken literally
        // * /e ends a message; the message is formatted with the collected
        //   arguments and appended to the result
        // * // is a literal '/'
        // Each finished message is followed by a carriage return and line feed.

        public static string MessageFormatDecode(string iString) {
            StringBuilder s = new StringBuilder();
            StringBuilder sCollect = new StringBuilder();
            string sResource, sIncoming;
            string[] sFormatter;
            List<string> SubList = new List<string>();
            List<char> pTypeList = new List<char>();
            char cA;
            char cB = '\0';
            char cOldSpecifier = ' ';
            char cNewSpecifier = ' ';
            bool bLiteralByPassMode = false;
            int iP, iCount;

            // Only one trailing '\n' is removed.
            if(iString.Length > 0 && iString[iString.Length - 1] == '\n')
                iString = iString.Substring(0, iString.Length - 1);

            if(iString.Length >= 2 && iString.Substring(0, 2) == @"/l") {
                iString = iString.Substring(2);
                bLiteralByPassMode = true;
            }

            // The string must not be empty after the prefix strip. Otherwise indexing at 0 throws.
            cB = iString[0]; // First char in the string

            // Iterate through the format-string
            // if something occurs between prefixes that is =
            // no prefix then it is literal text
            for(iP = 1; iP < iString.Length; iP++) {
                // The scan runs one character behind. cA is the character being decided, and cB is
                // its lookahead.
                cA = cB; // cA holds the previous character
                cB = iString[iP]; // Get a new char from the string
                // Only parse things that not are literal
                if(cA != '/') {
                    // The last character of the string is never appended as text, so a message
                    // must end in /e to be emitted.
                    s.Append(cA);
                } else {
                    if(cB == '/') {
                        s.Append('/'); // Escaped '/'
                        iP++; // Skip to next char
                        // Throws IndexOutOfRange if "//" ends the string.
                        cB = iString[iP]; // Get the new char, not to get stuck
                    } else {
                        switch(cB) {
                            case 'l': cNewSpecifier = 'l'; break;
                            case 'e': cNewSpecifier = ' '; break;
                            case 's': cNewSpecifier = 's'; break;

                            // An unknown specifier keeps the following character and drops the
                            // '/'.
                            default: s.Append(cB); continue;
                        }
                        // Store the String that we have harvested in a string...
                        SubList.Add(s.ToString());
                        s.Clear();
                        // Push the specifier on a stack
                        pTypeList.Add(cOldSpecifier);
                        cOldSpecifier = cNewSpecifier;
                        // In the case of substitution Increment pointer
                        if(iP < iString.Length - 1) iP++;
                        // End of string, do not forget the final temp string in this case...
                        // Format
                        if(cB == 'e') {
                            // Do manage string literal or substition
                            // from the resource assembly...
                            if(bLiteralByPassMode)
                                sResource = SubList[0];
                            else
                                sResource = Properties.Resources.ResourceManager.GetString(SubList[0]);
                            // Compile the rest of the string into an object array
                            // SETUP REPLACEMENTS
                            sFormatter = new string[SubList.Count - 1];
                            for(iCount = 1; iCount < SubList.Count; iCount++) {
                                sIncoming = SubList[iCount];
                                if(pTypeList[iCount] == 's')
                                    sIncoming = Properties.Resources.ResourceManager.GetString(sIncoming);
                                sFormatter[iCount - 1] = sIncoming;
                            }
                            // REPLACE IN MESSAGETEXT AND RETURN
                            sResource = string.Format(sResource, sFormatter); // Beware ex. performing the operation if no substitution booked!!
                            sCollect.Append(sResource + "\r\n"); // Beware ex. performing the operation if no substitution booked!!
                            SubList.Clear(); // S.N.
                            pTypeList.Clear(); // S.N.
                        }
                        cB = iString[iP]; // Update specifier to the char just updated
                    }
                }
            }
            return sCollect.ToString();
        }

    }
}
