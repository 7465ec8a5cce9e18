/*
 * Road network editing machine that keeps three settings for its states: the minimum ref link part
 * length, whether ring curves are allowed, and whether measurement attributes are updated.
 * Construction stores them, then init checks the machine may activate, loads EditRoadNetworkFSM.gv
 * from the configuration folder and turns tooltips on. Any failure disposes the machine and
 * rethrows.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using IEnvironment = Cyvovo.Core.Application.EnvironmentBase;
using color = System.Drawing.Color;

namespace Cyvovo.Novapoint.Core.Network.EditRoadNetworkFSM
{
    public class FSM : OsgEditingBaseFSM.FSM
    {
        double m_minimumRefLinkPartLength = 0.0;
        bool m_allowRingCurve = true;
        bool m_updateMeasurementAttr;

        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, double minimumRefLinkPartLength, bool allowRingCurve, bool updateMeasurementAttr)
            : base(model, editItem, modifyDate)
        {
            // Stored before init, so the settings are in place while the graph loads.
            m_minimumRefLinkPartLength = minimumRefLinkPartLength;
            m_allowRingCurve = allowRingCurve;
            m_updateMeasurementAttr = updateMeasurementAttr;
            try
            {
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Cleanup calls clearCommands only; the three settings keep their constructed values.
        /// </summary>
        public override void clearEditing()
        {
            clearCommands();
        }

        public double MinimumRefLinkPartLength
        {
            get { return m_minimumRefLinkPartLength; }
        }

        public bool AllowRingCurve
        {
            // MarshalAs U1 makes interop callers receive the getter's bool as a single byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_allowRingCurve; }
        }

        public bool UpdateMeasurementAttr
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_updateMeasurementAttr; }
        }

        protected void init()
        {
            // Checked before the graph loads, so a machine that cannot activate fails in the
            // constructor and is disposed.
            ensureCanActive();
            IEnvironment environment = Cyvovo.Core.Application.ApplicationBase.Instance.Environment;

            string graphFilename = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\EditRoadNetworkFSM.gv";

            LoadFromGv(graphFilename);
            EnableToolTip(true);
        }
    }
}
