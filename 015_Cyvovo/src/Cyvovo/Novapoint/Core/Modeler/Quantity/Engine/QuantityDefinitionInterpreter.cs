using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// A QuantityDefinitionInterpreter is used to get the Quantity data structure 
    /// from an 3D Insight Modeler quantity definition which is an string-structure.
    /// </summary>
    /// <remarks>
    /// A QuantityAttributeDefinition consists of some substrings which containe the FeatureTypeIDs and the Attributes
    /// and the ParamIDs and ParamValues which represent the parameters of the operands of an quantity formula.
    /// 
    /// Basically a QuantityDefinitionInterpreter loops to the substrings and parse them.
    /// 
    /// example of a QuantityAttributeDefinition:
    /// Qfunc(Summera,"FTID_73971=Att_Title|=::Att_Title_Descr|Demantering_::":,"Qfunc(Summera,"FTID_64066=Att_Title|=::"Att_Title_Descr|Entreprenör är ansvarig för hämtning av fyllnadsmassor vid rumshög nerrivning. Ev fyllnadsmassor utanför konstruktioner, ska mängden anges i kg,"::":)+..."
    /// </remarks>
    public partial class QuantityDefinitionInterpreter : System.IDisposable
    {
        /// <summary>
        /// Null until the first Interpret. Before then, IsFormula, CountDefinitions and every
        /// getter that calls IsOutOfLength throw NullReferenceException.
        /// </summary>
        private MatchCollection m_DefinitionMatches;
        /// <summary>
        /// One entry per definition match, in match order, with "" where no code was found.
        /// </summary>
        private List<string> m_FuncCodes;
        private List<string> m_FeatureTypesAndParams;
        private List<List<QuantityFeatureType>> m_QuantityFeaturetypes;
        private List<List<int>> m_QuantityFeatureItemIds;
        private List<List<string>> m_StringParams;
        private string m_content;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuantityDefinitionInterpreter()
        {
            m_DefinitionMatches = null;
            m_QuantityFeaturetypes = new List<List<QuantityFeatureType>>();
            m_QuantityFeatureItemIds = new List<List<int>>();
            m_StringParams = new List<List<string>>();
            m_FuncCodes = new List<string>();
            m_FeatureTypesAndParams = new List<string>();
        }

        #region IDisposable Members

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {

            if (disposing)
            {
                this.Clear();
            }

        }

        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// The key is to interpret the content to match the datastructures.
        /// </summary>
        /// <param name="content"></param>
        public void Interpret(string content)
        {
            m_content = content;
            this.Clear();

            // The steps must run in this order. The first two read m_DefinitionMatches, and the
            // last two read the strings collected by InterpretFeatureTypesAndParams.
            this.InterpretQFunctions();             // Qfunc(Summera
            this.InterpretFuncCodes();              // Summera
            this.InterpretFeatureTypesAndParams();
            this.InterpretFeatureTypeAndAttribute();
            this.InterpretParams();                 // "
        }

        /// <summary>
        /// Determine if the input-content is a formula.
        /// </summary>
        /// <returns></returns>
        public bool IsFormula()
        {
            // Strips every full Qfunc(...) from the content and looks at what is left. "=Qfunc(a)"
            // leaves "=" and is not a formula, while "=Qfunc(a)+Qfunc(b)" leaves "=+" and is.
            // Empty content is not a formula, but non-empty text with no Qfunc at all is.
            string strCode = m_content;
            foreach (Match match in m_DefinitionMatches)
            {
                strCode = strCode.Replace(match.Value, "");
            }

            if (strCode == "=")
            {
                return false;
            }

            return strCode.Length > 0 ? true : false;
        }

        /// <summary>
        /// Replace strings in content to strings specified by arguments
        /// </summary>
        /// <param name="newValues"></param>
        /// <returns></returns>
        public string Replace(params string[] newValues)
        {
            List<string> replaces = new List<string>();
            string content = null;

            // A null argument array throws here. No arguments give an empty list.
            int num = newValues.GetLength(0);
            for(int i = 0; i < num; ++i)
            {
                replaces.Add(newValues[i]);
            }

            // Forwards the values, in the given order, to the List<string> overload.
            content = this.Replace(replaces);
            replaces = null;
            return content;
        }

        /// <summary>
        /// Determine if the content of this interpreter is empty.
        /// </summary>
        /// <returns></returns>
        public bool IsEmptyDefinition()
        {
            // False before the first Interpret, since there are no matches yet. True only when
            // Interpret found no Qfunc.
            return (m_DefinitionMatches != null && m_DefinitionMatches.Count == 0) ? true : false;
        }

        /// <summary>
        /// Get the number of the quatity-definitions in the content.
        /// </summary>
        /// <returns></returns>
        public int CountDefinitions() 
        { 
            int retCount = m_DefinitionMatches.Count;
            return retCount;
        }

        /// <summary>
        /// Get the content
        /// </summary>
        /// <returns></returns>
        public string GetContent()
        {
            string retValue = m_content;
            return retValue;
        }

        /// <summary>
        /// Get a interpreted quantity formula from the current interpreted content.
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        public string GetFullDefinition(int definitionIndex)
        {
            string retValue = m_DefinitionMatches[definitionIndex].Value;
            return retValue;
        }

        /// <summary>
        /// Get the function code
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns>Sum, Avg, Count or etc</returns>
        public string GetFunctionCode(int definitionIndex)
        {
            string retValue = "";
            // Only the upper bound is checked. A negative index throws ArgumentOutOfRangeException
            // from the list.
            if (IsOutOfLength(definitionIndex))
            {
                return retValue;
            }
            retValue = m_FuncCodes[definitionIndex];
            return retValue;
        }

        /// <summary>
        /// Get the FeatureTypeID.
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <param name="featureTypeIndex"></param>
        /// <returns></returns>
        public int GetFeatureTypeID(int definitionIndex, int featureTypeIndex)
        {
            // -9999999 means no id: either the index is at or past the definition count, or the
            // definition has no feature types. featureTypeIndex itself is not checked and throws
            // when out of range.
            int retValue = -9999999;

            if (IsOutOfLength(definitionIndex))
            {
                return -9999999;
            }

            List<QuantityFeatureType> features = m_QuantityFeaturetypes[definitionIndex];
            if (features.Count == 0)
            {
                return -9999999;
            }

            retValue = features[featureTypeIndex].ID;

            return retValue;
        }

        /// <summary>
        /// Get the FeatureItemID
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <param name="featureItemIndex"></param>
        /// <returns></returns>
        public int GetFeatureItemID(int definitionIndex, int featureItemIndex)
        {
            // Same fallback as GetFeatureTypeID. featureItemIndex is not checked and throws when
            // out of range.
            int retValue = -9999999;

            if (IsOutOfLength(definitionIndex))
            {
                return -9999999;
            }

            List<int> ids = m_QuantityFeatureItemIds[definitionIndex];
            if (ids.Count == 0)
            {
                return -9999999;
            }

            retValue = ids[featureItemIndex];

            return retValue;
        }

        /// <summary>
        /// Get the number of the featureType-ids in the content
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        public int CountFeatureTypeIDs(int definitionIndex)
        {
            int retCount = m_QuantityFeaturetypes[definitionIndex].Count;
            return retCount;
        }

        /// <summary>
        /// Get the number of featureItem-ids in the content
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        public int CountFeatureItemIDs(int definitionIndex)
        {
            int retCount = m_QuantityFeatureItemIds[definitionIndex].Count;
            return retCount;
        }

        /// <summary>
        /// Get the quantity attributes
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <param name="featureTypeIndex"></param>
        /// <returns></returns>
        public List<QuantityAttribute> GetAttributes(int definitionIndex, int featureTypeIndex)
        {
            List<QuantityAttribute> attributes = new List<QuantityAttribute>();
            // The fallback is a fresh empty list, never null.
            if (IsOutOfLength(definitionIndex))
            {
                return attributes;
            }

            List<QuantityFeatureType> featureTypes = m_QuantityFeaturetypes[definitionIndex];
            if (featureTypes.Count == 0)
            {
                return attributes;
            }

            return featureTypes[featureTypeIndex].Attributes;
        }

        /// <summary>
        /// Get the list of QuantityFeatureTypes
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        public List<QuantityFeatureType> GetFeatureTypes(int definitionIndex)
        {
            // Returns the stored list itself, so changes by the caller change this interpreter's
            // data. An invalid index throws.
            List<QuantityFeatureType> featureTypes = m_QuantityFeaturetypes[definitionIndex];
            return featureTypes;        
        }

        /// <summary>
        /// Get the list of featureItemIds
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        public List<int> GetFeatureItemIds(int definitionIndex)
        {
            List<int> featureItemIds = m_QuantityFeatureItemIds[definitionIndex];
            return featureItemIds;
        }

        /// <summary>
        /// Get the string formular in the content. 
        /// </summary>
        /// <param name="definitionIndex">Form which formula is interested of.</param>
        /// <returns></returns>
        public string GetStringParam(int definitionIndex)
        {
            string retValue = "";    

            if (IsOutOfLength(definitionIndex))
            {
                return retValue;
            }

            if (m_StringParams.Count == 0)
            {
                return retValue;
            }

            if ( m_StringParams[definitionIndex].Count == 0)
            {
                return retValue;
            }

            // Rebuilds the text that InterpretParams split on ','. Pieces keep their spaces, so
            // "a, b" comes back as "a, b".
            retValue = string.Join(",", m_StringParams[definitionIndex]);

            return retValue;
        }

        /// <summary>
        /// Gets the number of the params in the content
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        public int CountParams(int definitionIndex) 
        { 
            int retCount = m_StringParams[definitionIndex].Count;
            return retCount;
        }

        /// <summary>
        /// Get the param-string
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <param name="paramIndex"></param>
        /// <returns></returns>
        public string GetParam(int definitionIndex, int paramIndex) 
        {
            string retValue = "";

            // Unlike the other getters there is no IsOutOfLength check. An invalid definitionIndex
            // or paramIndex throws.
            if (m_StringParams.Count == 0)
            {
                return retValue;
            }

            if (m_StringParams[definitionIndex].Count == 0)
            {
                return retValue;
            }

            retValue = m_StringParams[definitionIndex][paramIndex];

            return retValue;
        }

        #region Interpret Data Structure Methods

        /// <summary>
        /// Get the full definitions
        /// </summary>
        protected void InterpretQFunctions()
        {
            Regex regularExpression = null;
            regularExpression = new Regex(this.MakeStringDefinitionPattern());
            m_DefinitionMatches = regularExpression.Matches(m_content);
            regularExpression = null;
        }

        /// <summary>
        /// Get the function codes
        /// </summary>
        protected void InterpretFuncCodes()
        {
            Regex regularExpression = null;
            regularExpression = new Regex(this.MakeStringFuncCodePattern());

            MatchCollection matches = null;
            string strQFunction = null;

            foreach (Match qfunc in m_DefinitionMatches)
            {
                strQFunction = qfunc.Groups["QFunction"].Value;
                matches = regularExpression.Matches(strQFunction);
                if (matches.Count > 0)
                {
                    // "Qfunc(Summera,...)" gives "Summera". An empty string keeps one entry per
                    // definition so the indices stay aligned.
                    m_FuncCodes.Add(matches[0].Groups["FuncCode"].Value);
                }
                else
                {
                    m_FuncCodes.Add("");
                }
            }

            regularExpression = null;

        }

        /// <summary>
        /// Get the FeatureTypeID-strings and the params
        /// </summary>
        protected void InterpretFeatureTypesAndParams()
        {
            Regex regularExpression = null;
            regularExpression = new Regex(this.MakeStringFeatureTypeAndParamPattern());

            MatchCollection matches = null;
            string strQFunction = null;

            foreach (Match qfunc in m_DefinitionMatches)
            {
                strQFunction = qfunc.Groups["QFunction"].Value;
                matches = regularExpression.Matches(strQFunction);
                if (matches.Count > 0)
                {
                    // The pattern starts at the first comma and, being greedy, runs to the closing
                    // parenthesis. Qfunc(Sum,"x,y",FID_-1) gives "x,y",FID_-1 with the quotes
                    // kept.
                    m_FeatureTypesAndParams.Add(matches[0].Groups["FeatureTypeAndParam"].Value);
                }
                else
                {
                    m_FeatureTypesAndParams.Add("");
                }
            }

            regularExpression = null;
        }

        /// <summary>
        /// 
        /// </summary>
        protected void InterpretFeatureTypeAndAttribute()
        {
            QuantityFeatureTypeInterpreter interpreter = null;
            interpreter = new QuantityFeatureTypeInterpreter();

            // Interpret each string in the list
            foreach (string feature in m_FeatureTypesAndParams)
            {
                // Each call clears the interpreter and disposes the feature types from the
                // previous string. Those are the same instances already stored in
                // m_QuantityFeaturetypes.
                interpreter.Interpret(feature);
                List<QuantityFeatureType> featureTypes = new List<QuantityFeatureType>();
                
                // The results are copied into new lists because the interpreter's own lists are
                // emptied on the next call.
                for (int i = 0; i < interpreter.CountFeatureTypeIds(); ++i)
                {
                    featureTypes.Add(interpreter.GetQuantityFeatureType(i));
                }

                this.m_QuantityFeaturetypes.Add(featureTypes);
                
                // QuantityFeatureItemIds...
                List<int> itemIds = new List<int>();

                for (int i = 0; i < interpreter.CountFeatureItemIds(); ++i)
                {
                    itemIds.Add(interpreter.GetQuantityFeatureItemIds(i));
                }

                this.m_QuantityFeatureItemIds.Add(itemIds);
            }

            interpreter.Dispose();
        }

        /// <summary>
        /// </summary>
        protected void InterpretParams()
        {   
            // HINT: As long as the ParamString can store multiple params
            // then just interpret the list until finished.
            Regex regularExpression = null;
            regularExpression = new Regex(this.MakeStringParamPattern());

            MatchCollection matches = null;
            string strParams = null;
            char[] split = new char[1]{','};
            string[] paramStrings = null;
            string param = null;

            
            for (int i = 0; i < m_FeatureTypesAndParams.Count; ++i)
            {
                strParams = m_FeatureTypesAndParams[i];
                matches = regularExpression.Matches(strParams);
                // The list is added before parsing, so index i here matches index i of
                // m_FeatureTypesAndParams.
                m_StringParams.Add(new List<string>());

                if (matches.Count > 0)
                {
                    // Params runs from the first to the last double quote, because the quote is in
                    // the allowed set. "x,y",FID_-1 gives x,y.
                    strParams = matches[0].Groups["Params"].Value;
                    // Split keeps empty and space-padded pieces. "a,,b" gives "a", "", "b".
                    paramStrings = strParams.Split(split);

                    foreach (string splitedParam in paramStrings)
                    {
                        param = splitedParam;
                        m_StringParams[i].Add(param);
                    }
                }
                else
                {
                    // A formula with no quoted part still gets one "" parameter, so GetParam(i, 0)
                    // returns "".
                    m_StringParams[i].Add("");
                }
            }
            
            regularExpression = null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="definitionIndex"></param>
        /// <returns></returns>
        protected bool IsOutOfLength(int definitionIndex)
        {
            // Only the upper bound is tested. Negative indices pass and reach the list indexer.
            return definitionIndex >= this.CountDefinitions() ? true : false;
        }

        #endregion

        #region State Methods

        /// <summary>
        /// 
        /// </summary>
        protected void Clear()
        {
            // Attributes are disposed before the feature type that holds them.
            foreach (List<QuantityFeatureType> features in m_QuantityFeaturetypes)
            {
                foreach (QuantityFeatureType feature in features)
                {
                    foreach(QuantityAttribute attribute in feature.Attributes)
                    {
                        if (attribute != null)
                        {
                            ((System.IDisposable)attribute).Dispose();
                        }
                    }
                    if (feature != null)
                    {
                        ((System.IDisposable)feature).Dispose();
                    }
                }
            }

            m_QuantityFeaturetypes.Clear();
            m_QuantityFeatureItemIds.Clear();
            m_StringParams.Clear();
            m_FuncCodes.Clear();
        }

        #endregion

        #region Make Regular Expression Methods

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringDefinitionPattern()
        {
            // The allowed set has no parentheses, so each match ends at the first ')' after
            // Qfunc(. For a nested call, only the innermost Qfunc(...) is matched.
            string strRet = @"(?<QFunction>Qfunc\(" + MakeSpecialCasePattern() + @"\))";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringFuncCodePattern()
        {
            // Takes the word right after '('. Trailing commas are consumed but not captured.
            string strRet = @"\(\s*(?<FuncCode>\w+),*";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringParamPattern()
        {
            string strRet = @"\s*""(?<Params>" + MakeSpecialCasePattern() + ")\"";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringFeatureTypeAndParamPattern()
        {
            string strRet = @",\s*(?<FeatureTypeAndParam>" + MakeSpecialCasePattern() + ")\\)";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeSpecialCasePattern()
        {
            // Inside the brackets '|' and '.' are literals, so '|' is allowed and '.' means only a
            // dot. Commas, double quotes and whitespace are allowed; parentheses are not.
            string strRet = @"[\+|\-|\*|\/|.|:|\[|\]|}|{|,|\w|""|\$|\s|!]+";
            return strRet;
        }

        #endregion
    }       // Ends the QuantityDefinitionInterpreter
}           // Ends the namespace
