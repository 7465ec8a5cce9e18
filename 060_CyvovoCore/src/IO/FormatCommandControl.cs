/*
 * Base WinForms control for editing one format command. Subclasses override CommandType to name
 * the command class they handle. Callers can test a command instance, a Type or a type-name string
 * against it before assigning Command. Setting Command to a different instance stores it and then
 * calls OnCommandChanged, where subclasses can refresh their display.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using IONamespace = System.IO;
using VNCMath = Cyvovo.Core.Math;
using LOG4Net = log4net;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Core.IO
{
    public class FormatCommandControl : UserControl
    {

        #region Private variables

        private FormatCommandBase m_Command;

        private System.ComponentModel.IContainer components;

        #endregion Private variables

        #region constructors


        public FormatCommandControl()
        {
            InitializeComponent();
        }

        #endregion constructors

        #region Public methods

        /// <summary>
        /// Gets the command type that the control supports
        /// </summary>
        /// <value>The type of the command supports.</value>
        public virtual Type CommandType
        {
            get
            {
                // The base control names no command type, so the Type and command checks return
                // false for any non-null argument.
                return null;
            }
        }

        /// <summary>
        /// Returns whether the command type fullname or name is the supported command type
        /// </summary>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public bool SupportsCommandType(string commandType)
        {
            if (String.IsNullOrEmpty(commandType))
                return false;

            string commandTypeFull = commandType;
            // Anything after the first comma is dropped, so "A.B.Cmd, Asm" becomes "A.B.Cmd".
            int nIndex = commandTypeFull.IndexOf(',');
            if (nIndex > -1)
                commandTypeFull = commandTypeFull.Substring(0, nIndex);

            string commandTypeName = this.CommandType.Name;
            string commandTypeTest = commandTypeFull;

            // Only the part after the last dot is compared, and only when that dot sits past index
            // 1. For "A.B.Cmd" the dot is at 3, giving "Cmd", which is matched against
            // CommandType.Name ignoring case. "a.Cmd" has its dot at 1, so it is compared whole.
            nIndex = commandTypeFull.LastIndexOf(".");
            if (nIndex > 1)
                commandTypeTest = commandTypeFull.Substring(nIndex + 1);

            return (String.Compare(commandTypeName, commandTypeTest, true) == 0);
        }

        /// <summary>
        /// Returns whether the command type is supported
        /// </summary>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public bool SupportsCommandType(Type commandType)
        {
            if (null == commandType)
                return false;

            // The types must be exactly equal; a subclass of CommandType does not match.
            return (this.CommandType == commandType);
        }

        /// <summary>
        /// Returns whether the control supports the command
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool SupportsCommand(FormatCommandBase command)
        {
            if (command == null)
                return false;

            // The runtime type must match exactly, so commands derived from CommandType are
            // rejected.
            return command.GetType() == this.CommandType;
        }


        #endregion

        #region Public properties

        /// <summary>
        /// Gets and sets the format command
        /// </summary>
        public FormatCommandBase Command
        {
            get
            {
                return m_Command;
            }
            set
            {
                // The casts force a reference comparison, so reassigning the same instance does
                // not raise OnCommandChanged.
                if ((object)value != (object)m_Command)
                {
                    m_Command = value;
                    // The field is updated first, so overrides read the new Command.
                    this.OnCommandChanged();
                }
            }
        }


        #endregion

        #region protected methods and members

        /// <summary>
        /// Called when the command has changed
        /// </summary>
        public virtual void OnCommandChanged()
        {
            
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup that applies the localized resources for this control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatCommandControl));
            this.SuspendLayout();
            // 
            // FormatCommandControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormatCommandControl";
            this.ResumeLayout(false);
        }

    }
}
