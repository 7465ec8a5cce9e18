/*
 * Holds a structure.BoltTechnicalSpecification object behind the Wrapper property, either a fresh
 * one from the parameterless constructor or the one passed in; ToString returns a fixed label, not
 * any of its values.
 */
using structure;
using System.ComponentModel;
namespace PriveLia.RockSupport
{

    public class BoltTechnicalSpecification
    {
        protected structure.BoltTechnicalSpecification m_wrapper;

        /// <summary>
        /// Browsable(false) keeps the wrapped object out of property-grid displays.
        /// </summary>
        [Browsable(false)]
        public structure.BoltTechnicalSpecification Wrapper
        {
            get
            {
                return m_wrapper;
            }
            set
            {
                m_wrapper = value;
            }
        }


        public BoltTechnicalSpecification()
        {
            Wrapper = new structure.BoltTechnicalSpecification();
        }

        public BoltTechnicalSpecification(structure.BoltTechnicalSpecification src)
        {
            Wrapper = src;
        }

        public override string ToString()
        {
            return "BoltTechnicalSpecification";
        }


    }

}
