namespace Quadri.GeodeticParameters
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// A coordinate reference system of a geodetic parameter registry, known by its id in the
    /// registry's library (e.g. EPSG).
    /// </summary>
    public abstract class GeodeticParameter_BaseClass
    {
        /// <summary>
        /// The id in the library, e.g. the EPSG code.
        /// </summary>
        [Category("Definition")]
        public int Id { get; set; }

        [Category("Definition")]
        public string Name { get; set; }

        /// <summary>
        /// The library (authority) the id belongs to, e.g. "EPSG".
        /// </summary>
        [Category("Definition")]
        public string Library { get; set; }

        /// <summary>
        /// Where the parameter comes from: a registry file, or what made it (e.g. a source name
        /// or the CRS information of a target system).
        /// </summary>
        [Category("Origin")]
        public object Origin { get; set; }

        /// <summary>
        /// The first parameter in <paramref name="list"/> with the given id, or null.
        /// </summary>
        public static T FindId<T>(IEnumerable<T> list, int id) where T : GeodeticParameter_BaseClass
        {
            foreach (T parameter in list)
            {
                if (parameter != null && parameter.Id == id)
                    return parameter;
            }
            return null;
        }

        /// <summary>
        /// "Id: Name", e.g. "25832: ETRS89 / UTM zone 32N".
        /// </summary>
        public override string ToString()
        {
            return Id + ": " + Name;
        }
    }
}
