/*
 * A command console form: callers write lines to a read-only history box and request a string or a
 * 3D point typed into a prompt box. A request refuses to start if another is running or the form
 * is hidden, echoes its prompt on a new line, sets m_commandMode and spins Application.DoEvents
 * until the mode is None again. It then reads m_commandCanceled to choose between echoing "
 * *Cancel*" or echoing the accepted input. Point3D carries the parsed coordinates, and closing the
 * window only hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
  public class Point3D
  {
    public double X
    {
      get
      {
        return this.m_x;
      }
      set
      {
        this.m_x = value;
      }
    }

    public double Y
    {
      get
      {
        return this.m_y;
      }
      set
      {
        this.m_y = value;
      }
    }

    public double Z
    {
      get
      {
        return this.m_z;
      }
      set
      {
        this.m_z = value;
      }
    }

    private double m_x;

    private double m_y;

    private double m_z;
  }

  public class ODAConsole : Form, IConsole
  {
    private TextBox m_historyTextBox;

    private TextBox m_promptTextBox;

    private Container m_components;

    private unsafe ODA_IO* m_io;

    private ODAConsole.CommandMode m_commandMode;

    /// <summary>
    /// Read once the mode is back to None, to tell a cancelled request from an answered one.
    /// </summary>
    private bool m_commandCanceled;

    public unsafe ODAConsole()
    {
      this.m_io = null;
      this.m_commandMode = ODAConsole.CommandMode.None;
      this.m_commandCanceled = false;
      bool flag = false;
      try
      {
        this.InitializeComponent();
        flag = true;
      }
      finally
      {
        if (!flag)
        {
          base.Dispose(true);
        }
      }
    }

    public virtual bool PutString(string text, bool newLine)
    {
      // The CRLF goes before the text, so a prompt starts its own line and the answer echoed after
      // it (with newLine false) lands on the same line.
      if (newLine)
      {
        this.m_historyTextBox.AppendText("\r\n");
      }
      this.m_historyTextBox.AppendText(text);
      // Moving the caret to the end before ScrollToCaret keeps the newest output in view.
      this.m_historyTextBox.SelectionStart = this.m_historyTextBox.Text.Length;
      this.m_historyTextBox.ScrollToCaret();
      return true;
    }

    public virtual bool GetString(string prompt, out string text)
    {
      text = null;
      bool result;
      // Only one request may wait at a time; a nested call returns false at once without writing a
      // prompt.
      if (this.m_commandMode != ODAConsole.CommandMode.None)
      {
        result = false;
      }
      else if (!this.Visible)
      {
        result = false;
      }
      else if (!this.PutString(prompt, true))
      {
        result = false;
      }
      else
      {
        this.m_commandMode = ODAConsole.CommandMode.GetString;
        this.m_commandCanceled = false;
        this.m_promptTextBox.Select();
        // Keeps the UI responsive while this call blocks; it only ends once m_commandMode is None
        // again.
        do
        {
          Application.DoEvents();
        }
        while (this.m_commandMode != ODAConsole.CommandMode.None);
        if (this.m_commandCanceled)
        {
          this.PutString(" *Cancel*", false);
          result = false;
        }
        else
        {
          text = this.m_promptTextBox.Text;
          // The prompt box is cleared only on success, so a cancelled request leaves its typed
          // text in place.
          this.m_promptTextBox.Text = "";
          this.PutString(text, false);
          result = true;
        }
      }
      return result;
    }

    public virtual bool GetPoint(string prompt, out Point3D point)
    {
      point = null;
      if (this.m_commandMode != ODAConsole.CommandMode.None)
      {
        return false;
      }
      if (!this.Visible)
      {
        return false;
      }
      if (!this.PutString(prompt, true))
      {
        return false;
      }
      // Invalid input prints "Invalid point" and re-prompts on a new line; the loop ends on a
      // valid point, a cancel, or PutString returning false.
      do
      {
        this.m_commandMode = ODAConsole.CommandMode.GetPoint;
        this.m_commandCanceled = false;
        this.m_promptTextBox.Select();
        do
        {
          Application.DoEvents();
        }
        while (this.m_commandMode != ODAConsole.CommandMode.None);
        if (this.m_commandCanceled)
        {
          this.PutString(" *Cancel*", false);
          return false;
        }
        if (this.getPointFromString(this.m_promptTextBox.Text, out point))
        {
          this.m_promptTextBox.Text = "";
          string text = string.Format("{0}, {1}, {2}", point.X, point.Y, point.Z);
          this.PutString(text, false);
          return true;
        }
        this.PutString("Invalid point", false);
      }
      while (this.PutString(prompt, true));
      return false;
    }

    public virtual unsafe void Connect(ODA_IO* io)
    {
      this.m_io = io;
    }

    public void SendCommand(string command, bool pressEnter)
    {
      this.m_promptTextBox.Text = command;
      if (pressEnter)
      {
        // SendKeys sends the key to whichever window is active, so the console should have focus
        // for the command to be entered.
        SendKeys.Send("{ENTER}");
      }
    }

    public ODAConsole.CommandMode CmdMode
    {
      get
      {
        return this.m_commandMode;
      }
    }

    private void DisposeComponents()
    {
      Container components = this.m_components;
      if (components != null)
      {
        ((IDisposable)components).Dispose();
      }
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      // Cancelling the close keeps the form and its state alive for later requests; it can be
      // shown again.
      this.Hide();
      e.Cancel = true;
    }

    private bool getPointFromString(string strPoint, out Point3D point)
    {
      point = null;
      char[] separator = new char[]
      {
        ',',
        ' '
      };
      // Commas and spaces both separate values and empty entries are dropped, so "1, 2" yields
      // ["1","2"], giving X=1, Y=2 and Z left at 0.
      string[] array = strPoint.Split(separator, StringSplitOptions.RemoveEmptyEntries);
      bool result;
      if (array.Length < 2)
      {
        result = false;
      }
      else
      {
        point = new Point3D();
        try
        {
          point.X = Convert.ToDouble(array[0]);
          point.Y = Convert.ToDouble(array[1]);
          // Tokens after the third are ignored.
          if (array.Length > 2)
          {
            point.Z = Convert.ToDouble(array[2]);
          }
          result = true;
        }
        catch (FormatException)
        {
          result = false;
        }
      }
      return result;
    }

    private void InitializeComponent()
    {
      this.m_historyTextBox = new TextBox();
      this.m_promptTextBox = new TextBox();
      base.SuspendLayout();
      this.m_historyTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top);
      this.m_historyTextBox.BackColor = SystemColors.Window;
      this.m_historyTextBox.BorderStyle = BorderStyle.None;
      this.m_historyTextBox.Cursor = Cursors.Arrow;
      this.m_historyTextBox.Location = new Point(0, -1);
      this.m_historyTextBox.Multiline = true;
      this.m_historyTextBox.Name = "m_historyTextBox";
      this.m_historyTextBox.ReadOnly = true;
      this.m_historyTextBox.ScrollBars = ScrollBars.Vertical;
      this.m_historyTextBox.Size = new Size(701, 143);
      this.m_historyTextBox.TabIndex = 1;
      this.m_historyTextBox.TabStop = false;
      this.m_promptTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom);
      this.m_promptTextBox.BorderStyle = BorderStyle.None;
      this.m_promptTextBox.Location = new Point(0, 143);
      this.m_promptTextBox.Name = "m_promptTextBox";
      this.m_promptTextBox.Size = new Size(701, 19);
      this.m_promptTextBox.TabIndex = 0;
      base.ClientSize = new Size(701, 167);
      base.ControlBox = false;
      base.Controls.Add(this.m_promptTextBox);
      base.Controls.Add(this.m_historyTextBox);
      this.Cursor = Cursors.Default;
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "ODAConsole";
      this.Text = "Command console";
      base.ResumeLayout(false);
      base.PerformLayout();
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // finally makes the base disposal run even if disposing the components throws.
        try
        {
          this.DisposeComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

    public enum CommandMode
    {
      None,
      GetString,
      GetPoint
    }
  }
}
