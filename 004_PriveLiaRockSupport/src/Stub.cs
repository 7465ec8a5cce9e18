/*
 * Declares an empty public class whose constructor carries only descriptive attributes.
 */
using System.ComponentModel;

namespace PriveLia.RockSupport
{
    public class Stub
    {
        [Description( "Descriptive Text" )]
        [Category( "Generic" )]
        public Stub()
        {
        }
    }
}
