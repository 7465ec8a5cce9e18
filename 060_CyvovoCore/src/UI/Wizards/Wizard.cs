using System;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Core.UI.Wizards.Controls;

namespace Cyvovo.Core.UI.Wizards
{
    /// <summary>
    /// The pages of a template's wizard, made from the class ids (assembly qualified type names)
    /// the template names, in that order.
    /// </summary>
    public class Wizard
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Wizard(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The name the wizard is shown under.
        /// </summary>
        public string Name { get; }

        public List<WizardPageControl> Pages { get; } = new List<WizardPageControl>();

        /// <summary>
        /// Makes a page of each class id; a class id that names no wizard page is logged and left out.
        /// </summary>
        public void SetupPages(IEnumerable<string> classIds)
        {
            Pages.Clear();
            if (classIds == null)
            {
                return;
            }
            foreach (string classId in classIds)
            {
                Type type = Type.GetType(classId, false);
                if (type == null || !typeof(WizardPageControl).IsAssignableFrom(type))
                {
                    m_Log.ErrorFormat("No wizard page of class '{0}'", classId);
                    continue;
                }
                Pages.Add((WizardPageControl)Activator.CreateInstance(type, true));
            }
        }
    }
}
