/*
 * Editing machine that shows a context menu on a ref link and hands the chosen operation to a sub
 * machine. The constructor stores the mouse position and the current point, then init creates the
 * menu and loads the transition graph from a .gv file. ShowingMenuState writes the clicked item's
 * name to FSMAssemblyName. InvokeFSMState reads that name, together with ActiveMouseCoord or the
 * selected line number and point index, to build the sub machine. ExitingState calls Clear when
 * the machine ends.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using IEnvironment = Cyvovo.Core.Application.EnvironmentBase;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkContextMenuFSM
{
    public class FSM : OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// Created in init; Clear hides it and removes its items rather than replacing it.
        /// </summary>
        ContextMenuStrip m_contextMenu = null;

        int m_NetElementIdBeingEdited = 0;

        /// <summary>
        /// Name of the clicked menu item; InvokeFSMState matches it against "InsertPointCommandFSM"
        /// and "RemovePointCommandFSM", and Clear resets it to an empty string.
        /// </summary>
        string m_FSMAssemblyName = string.Empty;
 
        FiniteStateMachine m_subFSM;

        double m_MouseX = 0.0;
        double m_MouseY = 0.0;
        
        /// <summary>
        /// SelectedLineNumber and SelectedPointIndex are passed to the remove-point machine by
        /// InvokeFSMState.
        /// </summary>
        int m_PointIndex;
        int m_LineIndex;
        int m_LineNumber;

        /// <summary>
        /// If setting up fails, the half-built machine is disposed before the exception is rethrown
        /// to the caller.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate, double mouseX, double mouseY, System.ValueType currentPoint)
            : base(model, editItem, modifyDate)
        {
            try
            {
                MouseX = mouseX;
                MouseY = mouseY;
                ActiveMouseCoord = currentPoint;
                init();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public ContextMenuStrip ContextMenu
        {
            get { return m_contextMenu; }
        }

        public int NetElementIdBeingEdited
        {
            get { return m_NetElementIdBeingEdited; }
            set { m_NetElementIdBeingEdited = value; }
        }

        public string FSMAssemblyName
        {
            get { return m_FSMAssemblyName; }
            set { m_FSMAssemblyName = value; }
        }

        public FiniteStateMachine SubFSM
        {
            get { return m_subFSM; }
            set { m_subFSM = value; }
        }

        public double MouseX
        {
            get { return m_MouseX; }
            set { m_MouseX = value; }
        }

        public double MouseY
        {
            get { return m_MouseY; }
            set { m_MouseY = value; }
        }

        public int SelectedLineIndex
        {
            get { return m_LineIndex; }
            set { m_LineIndex = value; }
        }

        public int SelectedLineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; }
        }

        public int SelectedPointIndex
        {
            get { return m_PointIndex; }
            set { m_PointIndex = value; }
        }

        public void Clear()
        {
            FSMAssemblyName = "";
            if (ContextMenu != null)
            {
                ContextMenu.Hide();
                ContextMenu.Items.Clear();
            }

            enableDragger(true);
            EnableToolTip(true);
        }

        /// <summary>
        /// No action here; this machine's cleanup is done by Clear.
        /// </summary>
        public override void clearEditing()
        {
        }

        /// <summary>
        /// A "gvFile" change reloads the graph from the given path; a value that is not a string is
        /// passed on as null.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        protected void init()
        {
            m_FSMAssemblyName = string.Empty;
            
            m_contextMenu = new UnfilterMouseMsgContextMenu();           

            m_NetElementIdBeingEdited = 0;

            IEnvironment environment = Cyvovo.Core.Application.ApplicationBase.Instance.Environment;

            string graphFilename = Cyvovo.Core.Application.EnvironmentBase.AppPath + @"\Configuration\FSMs\EditRefLinkContextMenuFSM.gv";
            LoadFromGv(graphFilename);
        }
    }
}
