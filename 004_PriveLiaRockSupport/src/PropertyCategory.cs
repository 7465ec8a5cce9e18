/*
 * Supplies property-grid category names that are looked up in the resource file and prefixed with
 * tab characters, so that a lower sort index yields a longer prefix. The constructors only store a
 * fallback name, an optional resource key and the index; all the work happens in
 * GetLocalizedString, which ignores its value argument.
 */
using System;
using System.Text;
using System.ComponentModel;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    public class PropertyCategory : CategoryAttribute
    {
        private string strGlobal;
        private string strLocalized;   // local category name
        /// <summary>
        /// Cast from CategorySortOrder, or 0 when no order is given.
        /// </summary>
        private int index;

        public PropertyCategory( string strGlobal )
        {
            this.strGlobal = strGlobal;
            this.index = 0;
        }

        public PropertyCategory( string strGlobal, CategorySortOrder index )
        {
            this.strGlobal = strGlobal;
            this.index = (int)index;
        }

        public PropertyCategory( string strGlobal, string strLocalized )
        {
            this.strGlobal = strGlobal;
            this.strLocalized = strLocalized;
            this.index = 0;
        }

        public PropertyCategory( string strGlobal, string strLocalized, CategorySortOrder index )
        {
            this.strGlobal = strGlobal;
            this.strLocalized = strLocalized;
            this.index = (int)index;
        }

        protected override string GetLocalizedString( string value )
        {
            try
            {
                // A lower index gets more tabs: index 0 gives 10, index 4 gives 6, and any index
                // of 10 or more gives none.
                int i = System.Math.Max( 0, 10 - this.index );
                string strIndent =  new string( '\t', i );
                // The constructors without strLocalized leave the key null, so GetString throws
                // and the catch returns strGlobal with no tab prefix.
                string strLocal = Resource.ResourceManager.GetString( this.strLocalized );
                string strRetVal = strIndent + strLocal;

                // A missing or empty resource string falls back to the global name, still
                // indented.
                if( strLocal == null || "" == strLocal )
                {
                    strRetVal = strIndent + this.strGlobal;
                }

                return strRetVal;
            }

            catch( Exception )
            {
                return this.strGlobal;
            }
        }

    }
}
