using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Holds the panels of the options dialog: one of each options panel the program holds that
    /// can be made without arguments, made when the options are first shown.
    /// </summary>
    public class ApplicationOptionsManager : IService
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private List<OptionsPanel> m_Panels;

        public IList<OptionsPanel> PanelList => m_Panels ?? (m_Panels = CreatePanels());

        private static List<OptionsPanel> CreatePanels()
        {
            var panels = new List<OptionsPanel>();
            var panelTypes = typeof(ApplicationOptionsManager).Assembly.GetTypes()
                .Where(t => typeof(OptionsPanel).IsAssignableFrom(t) && t != typeof(OptionsPanel) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.FullName);
            foreach (var type in panelTypes)
            {
                try
                {
                    panels.Add((OptionsPanel)Activator.CreateInstance(type));
                }
                catch (TargetInvocationException ex)
                {
                    m_Log.Error($"Options panel {type.FullName} could not be made.", ex.InnerException);
                }
            }

            return panels;
        }
    }
}
