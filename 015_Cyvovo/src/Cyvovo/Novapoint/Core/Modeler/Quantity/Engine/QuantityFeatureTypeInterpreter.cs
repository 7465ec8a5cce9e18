/*
 * Parses one feature-type-and-parameter string into a list of feature types, each holding the
 * attributes that follow it, plus a separate list of feature item IDs. Interpret scans the text
 * with one alternation regex and handles the tokens in the order they appear, so an attribute
 * token always attaches to the most recently seen feature type. Each Interpret call first clears
 * and disposes the previous results, so the Count and Get accessors reflect only the latest call.
 * Small pattern builders supply the regexes that the parser methods use to pull numeric IDs and
 * values out of each token.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// A QuantityFeatureTypeInterpreter is used to get the data-structures from a string
    /// </summary>
    public class QuantityFeatureTypeInterpreter : System.IDisposable
    {
        /// <summary>
        /// Feature types in the order their FTID tokens appear; each one owns the attributes parsed
        /// after it until the next FTID token. Clear disposes them.
        /// </summary>
        private List<QuantityFeatureType> m_QuantityFeatureTypes;
        /// <summary>
        /// Item IDs from FID tokens, kept apart from any feature type, in order of appearance and
        /// with duplicates kept.
        /// </summary>
        private List<int> m_QuadrityFeatureItemIds;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuantityFeatureTypeInterpreter()
        {
            m_QuantityFeatureTypes = new List<QuantityFeatureType>();
            m_QuadrityFeatureItemIds = new List<int>();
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
                // Only the two lists are released here; there is no finalizer, so the
                // disposing-false path does nothing.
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
        /// Parse a string to the FeatureType-structure
        /// </summary>
        /// <param name="content"></param>
        public void Interpret(string content)
        {
            Regex regularExpression = null;
            MatchCollection matches = null;

            QuantityFeatureType featureType = null;
            QuantityAttribute attribute = null;
            
            string strFeatureTypeId = null;
            string strAttribute = null;
            string strFeatureItemId = null;
            int intNumFeatureTypes = 0;

            // INFO: The key is to clear the member variables
            this.Clear();

            // One regex with three named alternatives returns every token in text order; only the
            // group of the alternative that matched is non-empty, which is what the branches below
            // test.
            regularExpression = new Regex(MakeStringFeatureTypeIdAndAttributePattern());
            matches = regularExpression.Matches(content);

            foreach (Match match in matches)
            {
                // FTID_73971=Att_Title|=::Att_Title_Descr|Demantering_::
                strFeatureTypeId = match.Groups["FeatureTypeID"].Value;
                strAttribute = match.Groups["Attribute"].Value;
                strFeatureItemId = match.Groups["FeatureItemID"].Value;
                
                // Item IDs are tested first and feature types second, so a match reaching the last
                // branch can only be an attribute.
                if (strFeatureItemId.Length > 0)
                {
                    // FID_-1,
                    // FID_-1,FID_-2,FID_-3,
                    // FID_-1,FID_-2,FID_-3:
                    this.m_QuadrityFeatureItemIds.Add(this.InterpretFeatureItemId(strFeatureItemId));
                }
                else if ( strFeatureTypeId.Length > 0 )
                {
                    // FTID_64038=
                    featureType = new QuantityFeatureType();
                    // The Attributes list is created here so the attribute branch can append to
                    // it.
                    featureType.ID = this.InterpretFeatureTypeId(strFeatureTypeId);
                    featureType.Attributes = new List<QuantityAttribute>();
                    m_QuantityFeatureTypes.Add(featureType);
                } 
                else
                {  
                    // Att_Title|=::Att_Title_Descr|Demantering_::
                    // Att_Description|====================:
                    intNumFeatureTypes = m_QuantityFeatureTypes.Count - 1;
                    // An attribute that appears before any FTID token has no owner and is skipped.
                    if ( intNumFeatureTypes < 0)
                    {
                        // Skip;
                    }
                    else
                    {
                        // The attribute goes to the last feature type added; for
                        // "FTID_1=Att_5_A=FTID_2=Att_6_B" the first attribute goes to feature 1
                        // and the second to feature 2.
                        attribute = this.InterpretQuantityAttribute(strAttribute);
                        m_QuantityFeatureTypes[intNumFeatureTypes].Attributes.Add(attribute);
                    }
                }
            }
        }

        #region Access Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public QuantityFeatureType GetQuantityFeatureType(int index)
        {
            // Returns the stored instance itself, which a later Interpret, Clear or Dispose on
            // this interpreter will dispose.
            QuantityFeatureType retVal = m_QuantityFeatureTypes[index];

            return retVal;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int CountFeatureTypeIds()
        {
            int retCount = m_QuantityFeatureTypes.Count;
            return retCount;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetQuantityFeatureItemIds(int index)
        {
            int retValue = m_QuadrityFeatureItemIds[index];
            return retValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int CountFeatureItemIds()
        {
            int retCount = m_QuadrityFeatureItemIds.Count;
            return retCount;
        }

        #endregion

        #region State Methods

        /// <summary>
        /// 
        /// </summary>
        protected void Clear()
        {
            // Feature types are disposed before the lists are emptied; the attributes inside them
            // are not disposed here.
            foreach (QuantityFeatureType featureType in m_QuantityFeatureTypes)
            {
                if (featureType != null)
                {
                    ((System.IDisposable)featureType).Dispose();
                }
            }

            m_QuantityFeatureTypes.Clear();
            m_QuadrityFeatureItemIds.Clear();
        }

        #endregion

        #region Make Regular Expression Methods

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringFeatureTypeIdAndAttributePattern()
        {
            string strFeatureTypeId = null;
            string strAttribute = null;
            string strFeatureItemId = null;

            // FTID_73971=Att_Title|=::Att_Title_Descr|Demantering_::
            strFeatureTypeId = @"(?<FeatureTypeID>\s*(FTID_|Ftid_)+\w+\s*)";

            // Att_Title|=::Att_Title_Descr|Demantering_::
            // Att_Description|====================:
            strAttribute = @"(?<Attribute>\s*(Att_|ATT_)+(\w|\||\s)+)";

            // FID_-1,
            // FID_-1,FID_-2,FID_-3,
            // FID_-1,FID_-2,FID_-3:
            strFeatureItemId = @"(?<FeatureItemID>\s*(FID_|Fid_)+-*\d+\s*)"; 
            // The prefixes are case-sensitive and accept only the two spellings listed, so a
            // prefix such as "ftid_" is not recognised. Because the attribute alternative accepts
            // whitespace, an attribute token runs on across spaces and following words until a
            // character such as '=' or ':' ends it.
            strAttribute = strFeatureTypeId + "|" + strAttribute + "|" + strFeatureItemId;
            return strAttribute;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringIDPattern()
        {
            // Captures the digits after the first underscore, e.g. "FTID_73971" gives "73971".
            string strRet = @"_(?<ID>\d*)";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringIDAndValuePattern()
        {
            // For "Att_12_Width|Extra": ID is "12", the underscores after it are skipped, and
            // Value is "Width|Extra" (word characters and pipes).
            string strRet = @"_(?<ID>\d*)_*(?<Value>[\w|\|]*)";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringValuePattern()
        {
            // \w* also matches the empty string at each non-word character, so running it over
            // "Width|Extra" yields "Width", "", "Extra", "".
            string strRet = @"(?<Value>\w*)";
            return strRet;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected string MakeStringItemIDPattern()
        {
            // Leading minus signs are allowed, so "FID_-1" captures "-1".
            string strRet = @"_(?<ID>-*\d*)";
            return strRet;
        }

        #endregion

        #region Parser Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        protected int InterpretFeatureTypeId(string content)
        {
            Regex regularExpression = null;
            MatchCollection matches = null;
            
            int retVal = -9999999;
            int intFeatureTypeId = -9999999;

            regularExpression = new Regex(this.MakeStringIDPattern());
            matches = regularExpression.Matches(content);
            if (matches.Count > 0)
            {
                // int.Parse requires the captured text to be a valid int, so the first underscore
                // must be followed directly by digits. The -9999999 default is kept only when the
                // content has no underscore at all.
                intFeatureTypeId = int.Parse(matches[0].Groups["ID"].Value);
            }
            regularExpression = null;

            retVal = intFeatureTypeId;
            return retVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        protected int InterpretFeatureItemId(string content)
        {
            Regex regularExpression = null;
            MatchCollection matches = null;

            int returnValue = -9999999;
            int strFeatureItemId = -9999999;

            // For "FID_-1", the regex captures "-1" and int.Parse turns it into -1.
            regularExpression = new Regex(this.MakeStringItemIDPattern());
            matches = regularExpression.Matches(content);
            if (matches.Count > 0)
            {
                // matches[0].Groups["ID"].Value = -1
                strFeatureItemId = int.Parse(matches[0].Groups["ID"].Value);
            }

            returnValue = strFeatureItemId;
            return returnValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        protected QuantityAttribute InterpretQuantityAttribute(string content)
        {
            QuantityAttribute attribute = null;

            MatchCollection iDValueMatches = null;
            MatchCollection valueMatches = null;
            
            int num = 0;
            
            string newContent = null;
            string otherValue = null;
            
            Regex regExIDValue = null;
            Regex regExValue = null;
            
            attribute = new QuantityAttribute();

            regExIDValue = new Regex(MakeStringIDAndValuePattern());
            iDValueMatches = regExIDValue.Matches(content);

            if (iDValueMatches.Count > 0)
            {
                // The first underscore in the token supplies the ID, so it must be followed by the
                // attribute's digits, as in "Att_12_Width", for int.Parse to succeed.
                attribute.ID = int.Parse(iDValueMatches[0].Groups["ID"].Value);
                newContent = iDValueMatches[0].Groups["Value"].Value.ToUpper();

                // A value that holds another ATT_ token is parsed recursively as a sub-attribute.
                // The recursion gets the upper-cased text, so "Sub|Att_13_X" is reparsed as
                // "SUB|ATT_13_X", giving ID 13 and Value "X".
                if (newContent.Contains("ATT_"))
                {
                    // Att_Description|_57268_====================|_57269_not specified:
                    attribute.SubAttribute = InterpretQuantityAttribute(newContent);
                }
                else
                {
                    // The original-case value is read again here because newContent was
                    // upper-cased only for the ATT_ test.
                    newContent = iDValueMatches[0].Groups["Value"].Value;
                    regExValue = new Regex(MakeStringValuePattern());
                    valueMatches = regExValue.Matches(newContent);

                    if (valueMatches.Count == 0)
                    {
                        attribute.Value = newContent;
                    }
                    else
                    {
                        // The first segment becomes Value even when it is empty; "Width|Extra"
                        // gives "Width".
                        attribute.Value = valueMatches[0].Groups["Value"].Value;

                        // The remaining segments go to OtherValues, and the empty matches between
                        // them are skipped, so "Width|Extra" adds only "Extra".
                        for (num = 1; num < valueMatches.Count ; ++num)
                        {
                            otherValue = valueMatches[num].Groups["Value"].Value;
                            if (otherValue.Length > 0)
                            {
                                attribute.OtherValues.Add(otherValue);
                            }
                        }
                    }
                    regExValue = null;
                }
            }
            regExIDValue = null;

            return attribute;
        }

        #endregion
    }
}   // end namespace Cyvovo.Novapoint.Core.Modeler.Quantity
