namespace Quadri.GeodeticParameters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A set of geodetic parameters to choose among: taken from the registries as the create
    /// options say, or given by the caller.
    /// </summary>
    public class GeodeticParametersContainer
    {
        /// <summary>
        /// Which parameters a container takes from the registries.
        /// </summary>
        [Flags]
        public enum CreateOptions
        {
            None = 0,
            Projected = 1,
            Vertical = 2,
            Compound = 4,
            Geodetic = 8,
            AllParameters = Projected | Vertical | Compound | Geodetic,
            /// <summary>Parameters the user has hidden are taken too.</summary>
            IncludeHidden = 16,
            /// <summary>An id looked up and not found is added as an unknown parameter.</summary>
            AddMissing = 32,

            /// <summary>All kinds, the hidden ones too (as the option panels list them).</summary>
            ProjectedAndVerticalAndCompound = Projected | Vertical | Compound | IncludeHidden,
            All = AllParameters | IncludeHidden,
            FullDatabaseEnumeration = All,
            UseDefaultInstallation = All,
            UseDefaultPath = All,
            /// <summary>The user picks exactly among the parameters shown to him.</summary>
            RequireExactUserCreation = AllParameters,
            /// <summary>The parameters shown to the user, and the ids looked up that the registries miss.</summary>
            MISSING = AllParameters | AddMissing,
        }

        private readonly CreateOptions m_Options;
        private GeodeticParameter_Projected[] m_Projected;
        private GeodeticParameter_Vertical[] m_Vertical;
        private GeodeticParameter_Compound[] m_Compound;
        private GeodeticParameter_Geodetic[] m_Geodetic;

        private GeodeticParametersContainer(CreateOptions options)
        {
            m_Options = options;
            GeodeticParameterManager manager = GeodeticParameterManager.Instance;
            bool hidden = (options & CreateOptions.IncludeHidden) != 0;
            m_Projected = Take(options, CreateOptions.Projected, hidden ? manager.AllProjectedGeodeticParameters : manager.ProjectedGeodeticParameters);
            m_Vertical = Take(options, CreateOptions.Vertical, hidden ? manager.AllVerticalGeodeticParameters : manager.VerticalGeodeticParameters);
            m_Compound = Take(options, CreateOptions.Compound, hidden ? manager.AllCompoundGeodeticParameters : manager.CompoundGeodeticParameters);
            m_Geodetic = Take(options, CreateOptions.Geodetic, manager.GeodeticGeodeticParameters);
        }

        private static T[] Take<T>(CreateOptions options, CreateOptions kind, IEnumerable<T> parameters)
        {
            return (options & kind) != 0 ? parameters.ToArray() : new T[0];
        }

        /// <summary>
        /// A container of the registries' parameters as the options say.
        /// </summary>
        public static GeodeticParametersContainer Create(CreateOptions options)
        {
            return new GeodeticParametersContainer(options);
        }

        /// <summary>
        /// A container of exactly the given parameters.
        /// </summary>
        public static GeodeticParametersContainer Create(IEnumerable<GeodeticParameter_Projected> projecteds, IEnumerable<GeodeticParameter_Vertical> verticals,
            IEnumerable<GeodeticParameter_Compound> compounds, IEnumerable<GeodeticParameter_Geodetic> geodetics)
        {
            var container = new GeodeticParametersContainer(CreateOptions.None);
            container.SetGeodeticParameters(projecteds?.ToArray(), verticals?.ToArray(), compounds?.ToArray(), geodetics?.ToArray());
            return container;
        }

        /// <summary>
        /// Reads the registries again, so that the next container has the current files.
        /// </summary>
        public static void CreateDelayed()
        {
            GeodeticParameterManager.Reload();
        }

        /// <summary>
        /// Creates a container and hands it to <paramref name="classInitialized"/> when it is ready.
        /// </summary>
        public static void CreateDelayed(CreateOptions options, Action<GeodeticParametersContainer> classInitialized)
        {
            GeodeticParametersContainer container = Create(options);
            classInitialized?.Invoke(container);
        }

        public GeodeticParameter_Projected[] ProjectedGeodeticParameters
        {
            get { return m_Projected; }
        }

        public GeodeticParameter_Vertical[] VerticalGeodeticParameters
        {
            get { return m_Vertical; }
        }

        public GeodeticParameter_Compound[] CompoundGeodeticParameters
        {
            get { return m_Compound; }
        }

        public GeodeticParameter_Geodetic[] GeodeticGeodeticParameters
        {
            get { return m_Geodetic; }
        }

        /// <summary>
        /// Replaces the parameters of the container; a null array leaves that kind empty.
        /// </summary>
        public void SetGeodeticParameters(GeodeticParameter_Projected[] projecteds, GeodeticParameter_Vertical[] verticals,
            GeodeticParameter_Compound[] compounds, GeodeticParameter_Geodetic[] geodetics)
        {
            m_Projected = projecteds ?? new GeodeticParameter_Projected[0];
            m_Vertical = verticals ?? new GeodeticParameter_Vertical[0];
            m_Compound = compounds ?? new GeodeticParameter_Compound[0];
            m_Geodetic = geodetics ?? new GeodeticParameter_Geodetic[0];
        }

        #region Lookup

        /// <summary>
        /// The projected parameter of the library (any library when null or empty) with the id;
        /// with <paramref name="includeHidden"/> the ones the user has hidden are found too.
        /// </summary>
        public GeodeticParameter_Projected FindProjectedGeodeticParameter(string library, int id, bool includeHidden = false)
        {
            return Find(ref m_Projected, GeodeticParameterManager.Instance.AllProjectedGeodeticParameters, library, id, includeHidden);
        }

        public GeodeticParameter_BaseClass FindProjectedGeodeticParameter(int id, bool includeHidden)
        {
            return FindProjectedGeodeticParameter(null, id, includeHidden);
        }

        public GeodeticParameter_Vertical FindVerticalGeodeticParameter(string library, int id, bool includeHidden = false)
        {
            return Find(ref m_Vertical, GeodeticParameterManager.Instance.AllVerticalGeodeticParameters, library, id, includeHidden);
        }

        public GeodeticParameter_BaseClass FindVerticalGeodeticParameter(int id, bool includeHidden)
        {
            return FindVerticalGeodeticParameter(null, id, includeHidden);
        }

        public GeodeticParameter_Compound FindCompoundGeodeticParameter(int id, bool includeHidden)
        {
            return Find(ref m_Compound, GeodeticParameterManager.Instance.AllCompoundGeodeticParameters, null, id, includeHidden);
        }

        private T Find<T>(ref T[] parameters, IEnumerable<T> all, string library, int id, bool includeHidden)
            where T : GeodeticParameter_BaseClass, new()
        {
            if (id == 0)
                return null;

            Func<T, bool> match = p => p.Id == id
                && (string.IsNullOrEmpty(library) || string.IsNullOrEmpty(p.Library) || string.Equals(p.Library, library, StringComparison.OrdinalIgnoreCase));
            T found = parameters.FirstOrDefault(match);
            if (found == null && includeHidden)
                found = all.FirstOrDefault(match);
            if (found == null && (m_Options & CreateOptions.AddMissing) != 0)
            {
                found = new T { Id = id, Name = "<Unknown>", Library = library, Origin = "Missing" };
                parameters = parameters.Concat(new[] { found }).ToArray();
            }
            return found;
        }

        #endregion
    }
}
