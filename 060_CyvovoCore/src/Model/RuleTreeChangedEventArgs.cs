/*
 * Event data carrying the RuleChangeFlags that describe a rule-tree change; the constructor sets
 * them and the property can replace them.
 */
using System;

namespace Cyvovo.Core.Model
{
  public class RuleTreeChangedEventArgs : EventArgs
  {
    private RuleChangeFlags m_ChangeFlags;

    public RuleChangeFlags ChangeFlags
    {
      get { return m_ChangeFlags; }
      set { m_ChangeFlags = value; }
    }

    public RuleTreeChangedEventArgs(RuleChangeFlags changeFlags)
    {
      m_ChangeFlags = changeFlags;
    }
  }
}
