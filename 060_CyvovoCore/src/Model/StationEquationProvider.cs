using System.Collections.Generic;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Keeps the providers that give the station equations of an object, and its stations at an
    /// interval, registered by the extensions that know the station systems.
    /// </summary>
    public class StationEquationProvider
    {
        private readonly List<StationEquationInfoProviderDelegate> m_StationEquationProviders = new List<StationEquationInfoProviderDelegate>();
        private readonly List<StationEquationIntervalProviderDelegate> m_StationEquationIntervalProviders = new List<StationEquationIntervalProviderDelegate>();

        /// <summary>Registers a provider of station equations.</summary>
        /// <param name="provider">The provider.</param>
        public void AddStationEquationProvider(StationEquationInfoProviderDelegate provider)
        {
            if (provider != null && !m_StationEquationProviders.Contains(provider))
                m_StationEquationProviders.Add(provider);
        }

        /// <summary>Unregisters a provider of station equations.</summary>
        /// <param name="provider">The provider.</param>
        public void RemoveStationEquationProvider(StationEquationInfoProviderDelegate provider)
        {
            m_StationEquationProviders.Remove(provider);
        }

        /// <summary>Registers a provider of stations at an interval.</summary>
        /// <param name="provider">The provider.</param>
        public void AddStationEquationIntervalProvider(StationEquationIntervalProviderDelegate provider)
        {
            if (provider != null && !m_StationEquationIntervalProviders.Contains(provider))
                m_StationEquationIntervalProviders.Add(provider);
        }

        /// <summary>Unregisters a provider of stations at an interval.</summary>
        /// <param name="provider">The provider.</param>
        public void RemoveStationEquationIntervalProvider(StationEquationIntervalProviderDelegate provider)
        {
            m_StationEquationIntervalProviders.Remove(provider);
        }
    }
}
