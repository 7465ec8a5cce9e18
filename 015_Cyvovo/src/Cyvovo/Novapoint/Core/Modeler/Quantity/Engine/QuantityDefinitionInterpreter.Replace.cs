using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    public partial class QuantityDefinitionInterpreter
    {
        /// <summary>
        /// Returns the content with the i-th Qfunc(...) definition replaced by newValues[i], in
        /// match order; definitions beyond the given values stay as they are.
        /// </summary>
        public string Replace(List<string> newValues)
        {
            StringBuilder content = new StringBuilder();
            int last = 0;
            for (int i = 0; i < m_DefinitionMatches.Count && i < newValues.Count; ++i)
            {
                Match match = m_DefinitionMatches[i];
                content.Append(m_content, last, match.Index - last).Append(newValues[i]);
                last = match.Index + match.Length;
            }
            content.Append(m_content, last, m_content.Length - last);
            return content.ToString();
        }
    }
}
