/*
 * Connects a Syncfusion GridControl to a list of GridEntry rows. Grid row 0 is the header, row r
 * shows m_Entries[r-1], and column c uses m_Columns[c-1]. Reading, saving and validating are
 * delegated to a GridEntryMaker. Feature IDs of deleted rows are collected so the next save
 * removes them from the RefLine. Sort state is also kept here. For each process code name, a table
 * maps each code to one template entry, and rows that take that code copy their process data from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using structure;
using Syncfusion.Windows.Forms.Grid;
using System.Windows.Forms;
using System.Drawing;

namespace PriveLiaClassLibrary.RockSupport
{
  /// <summary>
  /// The data source links a collection of GridEntry objects to a GridControl
  /// </summary>
  public class GridDataSource
  {
    /// <summary>
    /// The internal name doubles as the local name.
    /// </summary>
    public GridDataSource(string name, List<AbstractColumn> columns, GridEntryMaker entryMaker)
        : this(name, name, columns, entryMaker)
    {
    }

    public GridDataSource(string name, string localName, List<AbstractColumn> columns, GridEntryMaker entryMaker)
    {
      m_Name = name;
      m_LocalName = localName;
      m_Columns = columns;
      m_EntryMaker = entryMaker;
    }

    public string Name { get { return m_Name; } }
    public string LocalName { get { return m_LocalName; } set { m_LocalName = value; } }

    public int NumberOfErrors
    {
      get { return m_NumberOfErrors; }
      set { m_NumberOfErrors = value; }
    }

    /// <summary>
    /// The number of rows in the grid including the header rows
    /// </summary>
    public int RowCount
    {
      // An empty list still gives 1 for the header row.
      get { return m_Entries.Count + 1; }
    }

    public int ColumnCount
    {
      get { return m_Columns.Count; }
    }

    public bool IsSaveButtonPushed
    {
      get { return m_IsSaveButtonPushed; }
      set { m_IsSaveButtonPushed = value; }
    }

    /// <summary>
    /// 0 means unsorted, and any other value is a 1-based column number. Setting the already sorted
    /// column toggles it, for example column 2 Ascending becomes Descending. Choosing another
    /// column sets the old one to None and restores the new one's PreviousSortOrder. While
    /// IsSaveButtonPushed is true, a set changes nothing except clearing that flag.
    /// </summary>
    public int SortedColumnIndex
    {
      get { return m_SortedColumnIndex; }
      set
      {
        if (!IsSaveButtonPushed)
        {
          if (m_SortedColumnIndex == value && value != 0)
          {
            m_Columns[value - 1].SortOrder = m_Columns[value - 1].SortOrder == AbstractColumn.SortOrderType.Ascending
                ? AbstractColumn.SortOrderType.Descending
                : AbstractColumn.SortOrderType.Ascending;
          }
          else
          {
            if (m_SortedColumnIndex != 0)
            {
              m_Columns[m_SortedColumnIndex - 1].SortOrder = AbstractColumn.SortOrderType.None;
            }

            if (value != 0)
            {
              m_Columns[value - 1].SortOrder = m_Columns[value - 1].PreviousSortOrder;
            }
          }
          m_SortedColumnIndex = value;
          SortEntries();
        }
        IsSaveButtonPushed = false;
      }
    }

    public List<AbstractColumn> Columns { get { return m_Columns; } }

    public bool HasChanges { get { return m_HasChanges; } set { m_HasChanges = value; } }


    private int m_FirstDataColumn = 1;
    private List<AbstractColumn> m_Columns = new List<AbstractColumn>();
    private List<GridEntry> m_Entries = new List<GridEntry>();
    /// <summary>
    /// Feature IDs of removed rows that came from the RefLine, waiting for SaveEntries.
    /// </summary>
    private List<string> m_DeletedEntries = new List<string>();
    private Hashtable m_ReferenceEntries = new Hashtable();
    /// <summary>
    /// Process code name, then code, then the entry whose process data is the template for that
    /// code.
    /// </summary>
    private Dictionary<string, Dictionary<string, GridEntry>> m_ProcessCodeTemplates = new Dictionary<string, Dictionary<string, GridEntry>>();

    public List<GridEntry> GetGridEntries
    {
      get { return m_Entries; }
    }

    public List<string> GetProcessCodes(string processCodeName)
    {
      Dictionary<string, GridEntry> codes;
      if (m_ProcessCodeTemplates.TryGetValue(processCodeName, out codes))
      {
        // A new list is returned, so callers cannot change the table through it.
        return new List<string>(codes.Keys);
      }

      return new List<string>();
    }

    public List<GridEntry> GetProcessCodeTemplates(string processCodeName)
    {
      Dictionary<string, GridEntry> codes;
      if (m_ProcessCodeTemplates.TryGetValue(processCodeName, out codes))
      {
        return new List<GridEntry>(codes.Values);
      }

      return new List<GridEntry>();
    }

    /// <summary>
    /// Returns null when either the name or the code is unknown.
    /// </summary>
    public GridEntry GetProcessCodeTemplate(string processCodeName, string processCode)
    {
      Dictionary<string, GridEntry> codes;
      if (m_ProcessCodeTemplates.TryGetValue(processCodeName, out codes))
      {
        GridEntry template;
        if (!codes.TryGetValue(processCode, out template))
        {
          return null;
        }

        return template;
      }

      return null;
    }

    /// <summary>
    /// Commas become dots first, so "1,5" and "1.5" share one slot. The inner table is created on
    /// first use, and an existing template for the code is replaced.
    /// </summary>
    public void SetProcessCodeTemplate(string processCodeName, string processCode, GridEntry template)
    {
      processCode = ChangeCommasIntoDots(processCode);
      Dictionary<string, GridEntry> codes;
      if (!m_ProcessCodeTemplates.TryGetValue(processCodeName, out codes))
      {
        m_ProcessCodeTemplates[processCodeName] = codes = new Dictionary<string, GridEntry>();
      }
      codes[processCode] = template;
    }

    public void RemoveProcessCodeTemplate(string processCodeName, string processCode)
    {
      Dictionary<string, GridEntry> codes;
      if (m_ProcessCodeTemplates.TryGetValue(processCodeName, out codes))
      {
        codes.Remove(processCode);
      }
    }

    /// <summary>
    /// Replaces all rows, then sorts by the first column through the setter, which sorts itself and
    /// can toggle or be skipped as described there. The template table is then filled in sorted
    /// order. When several rows share a code, the last one visited becomes the template.
    /// </summary>
    public void ReadEntries(RefLine rl)
    {
      m_Entries = m_EntryMaker.ReadEntries(rl);
      SortedColumnIndex = 1;
      SortEntries();
      // populate process code template table
      foreach (GridEntry entry in m_Entries)
      {
        foreach (string processCodeName in entry.ProcessCodePropertyNames)
        {
          string processCode = ChangeCommasIntoDots(entry.GetPropertyValue(processCodeName) as string);
          if (processCode != null && processCode != "")
          {
            SetProcessCodeTemplate(processCodeName, processCode, entry);
          }
        }
      }
    }

    /// <summary>
    /// Writes the current rows first, then removes the deleted feature IDs from the RefLine and
    /// forgets them.
    /// </summary>
    public void SaveEntries(RefLine rl)
    {
      m_EntryMaker.SaveEntries(rl, m_Entries);
      for (int i = 0; i < m_DeletedEntries.Count; i++) rl.RemoveRockSupportElementByFeatureID(m_DeletedEntries[i]);
      m_DeletedEntries.Clear();
    }

    /// <summary>
    /// Stores the error count so NumberOfErrors and the per-row edits below stay in step.
    /// </summary>
    public bool ValidateEntries(RefLine rl)
    {
      m_NumberOfErrors = m_EntryMaker.ValidateEntries(rl, m_Entries);
      return m_NumberOfErrors == 0;
    }

    public virtual void QueryStyleAtLocation(GridControl sender, GridStyleInfo styleInfo, int row, int col)
    {
      // We always use color coding for rows independent of if we're in an abstract or specific version (row > 0)
      // or concrete (row >= 1)
      if (row >= 1)
      {
        // Alternating data rows: row 1 is white, row 2 is light blue, and so on. The header row is
        // not coloured here.
        if (((row - 1) % 2) == 0)
        {
          styleInfo.BackColor = Color.White;
        }
        else
        {
          styleInfo.BackColor = Color.FromArgb(245, 245, 255);
        }
      }

      // Specific columns visualize specific entry property
      if (0 < col && col <= m_Columns.Count)
      {
        // The entry stays null for the header and for rows past the last entry, letting the column
        // render the empty new-row line.
        GridEntry entry = null;
        if (row > 0 && row <= m_Entries.Count)
        {
          entry = m_Entries[row - 1];
        }
        m_Columns[col - 1].QueryStyle(styleInfo, this, row, entry);
      }
    }

    public virtual void SaveStyleAtLocation(GridControl grid, GridStyleInfo styleInfo, int row, int col)
    {
      // Specific columns visualize specific entry property
      if (0 < col && col <= m_Columns.Count)
      {
        // Editing below the last row grows the list. For example, with 3 entries and an edit on
        // row 6, the loop adds blanks until there are 5. The edited entry is then appended as the
        // sixth, so it lands on row 6.
        if (row > m_Entries.Count)
        {
          while (row - 1 > m_Entries.Count)
          {
            m_Entries.Add(m_EntryMaker.MakeEntry());
          }
          // A new row copies values from the previously appended row when there is one.
          GridEntry entry = m_MostRecentEntry == null ? m_EntryMaker.MakeEntry() : m_EntryMaker.MakeEntry(m_MostRecentEntry);
          m_Columns[col - 1].SaveStyle(styleInfo, this, row, entry);
          m_Entries.Add(entry);
          m_MostRecentEntry = entry;
          grid.Refresh();
          m_HasChanges = true;
        }
        else if (row > 0)
        {
          GridEntry entry = m_Entries[row - 1];
          int previousNumberOfErrors = entry.NumberOfErrors;
          m_Columns[col - 1].SaveStyle(styleInfo, this, row, entry);
          // The total drops by one only when the row's own error count goes down, however large
          // the drop.
          if (previousNumberOfErrors > entry.NumberOfErrors)
          {
            m_NumberOfErrors--;
          }
          m_HasChanges = true;
        }

        // Editing the sorted column clears the sort. The setter marks that column None, sets the
        // index to 0, and leaves the rows unsorted. Only the header cell is repainted.
        if (SortedColumnIndex == col)
        {
          // Resort on change in this column, but don't retain the order
          SortedColumnIndex = 0;
          grid.RefreshRange(GridRangeInfo.Cell(0, col));
        }
      }
    }

    /// <summary>
    /// A new code with no template makes this entry its template. A new code whose template is
    /// another entry copies that entry's process data into this one. If this entry was the template
    /// for its previous code, the role passes to the entry with the newest process data for that
    /// code, or the code is dropped when none is found.
    /// </summary>
    public void ProcessCodeChanged(GridControl grid, string processCodeName, int row, GridEntry entry, string prevCode, string newCode)
    {
      if (newCode != null)
      {
        GridEntry template = GetProcessCodeTemplate(processCodeName, newCode);
        if (template == null)
        {
          SetProcessCodeTemplate(processCodeName, newCode, entry);
          grid.RefreshRange(GridRangeInfo.Row(row));
        }
        else if (template != entry)
        {
          entry.CopyProcessData(processCodeName, template);
          grid.RefreshRange(GridRangeInfo.Row(row));
        }
      }

      if (prevCode != null && prevCode != newCode)
      {
        GridEntry template = GetProcessCodeTemplate(processCodeName, prevCode);
        if (template != null && template == entry)
        {
          GridEntry otherTemplate = FindMostRecentProcessCodeTemplate(processCodeName, prevCode);
          if (otherTemplate == null)
          {
            RemoveProcessCodeTemplate(processCodeName, prevCode);
          }
          else
          {
            SetProcessCodeTemplate(processCodeName, prevCode, otherTemplate);
          }
        }
      }
    }

    private string ChangeCommasIntoDots(string newCode)
    { // some code allows commas instead of dots
      // Null passes through unchanged.
      return newCode == null ? null : newCode.Replace(",", ".");
    }

    /// <summary>
    /// Same bookkeeping as ProcessCodeChanged, except the entry never receives data from an
    /// existing template.
    /// </summary>
    public void ProcessCodeIndependentChanged(GridControl grid, string processCodeName, int row, GridEntry entry, string prevCode, string newCode)
    {
      if (newCode != null && GetProcessCodeTemplate(processCodeName, newCode) == null)
      {
        SetProcessCodeTemplate(processCodeName, newCode, entry);
        grid.RefreshRange(GridRangeInfo.Row(row));
      }

      if (prevCode != null && prevCode != newCode)
      {
        GridEntry template = GetProcessCodeTemplate(processCodeName, prevCode);
        if (template != null && template == entry)
        {
          GridEntry otherTemplate = FindMostRecentProcessCodeTemplate(processCodeName, prevCode);
          if (otherTemplate == null)
          {
            RemoveProcessCodeTemplate(processCodeName, prevCode);
          }
          else
          {
            SetProcessCodeTemplate(processCodeName, prevCode, otherTemplate);
          }
        }
      }
    }
    /// <summary>
    /// The template for the row's code moves to this entry only when its process data timestamp is
    /// newer than the current template's.
    /// </summary>
    public void ProcessDataChanged(GridControl m_GridControl, string processCodeName, int row, GridEntry entry)
    {
      string code = entry.GetPropertyValue(processCodeName) as string;
      if (code != null)
      {
        GridEntry template = GetProcessCodeTemplate(processCodeName, code);
        if (template != null && template != entry && entry.GetProcessDataTimestamp(processCodeName) > template.GetProcessDataTimestamp(processCodeName))
        {
          SetProcessCodeTemplate(processCodeName, code, entry);
        }
      }
    }

    public void RemoveEntryOnRow(int row)
    {
      // Rows are 1-based; out-of-range rows are ignored.
      if (row > 0 && row <= m_Entries.Count)
      {
        m_NumberOfErrors -= m_Entries[row - 1].NumberOfErrors;
        // Only rows with a feature ID, meaning they exist in the RefLine, are queued for removal
        // on save.
        if (m_Entries[row - 1].DCMFeatureIDManaged.Length > 0) m_DeletedEntries.Add(m_Entries[row - 1].DCMFeatureIDManaged);
        m_Entries.RemoveAt(row - 1);
      }
    }

    /// <summary>
    /// Inserts a blank entry before the entry now on that row. A row past the end is ignored, so
    /// appending goes through SaveStyleAtLocation.
    /// </summary>
    public void InsertEntryOnRow(int row)
    {
      if (row > 0 && row <= m_Entries.Count)
      {
        GridEntry entry = m_EntryMaker.MakeEntry();
        m_Entries.Insert(row - 1, entry);
      }
    }

    private int FirstDataColumn
    {
      get { return m_FirstDataColumn; }
      set { m_FirstDataColumn = value; }
    }

    /// <summary>
    /// Inverts a permutation: for example [2,0,1] gives [1,2,0]. The input must hold each index
    /// from 0 to Count-1, otherwise the array write goes out of range.
    /// </summary>
    private static int[] GetInverseIndexList(List<int> indexList)
    {
      int[] inverseIndexList = new int[indexList.Count];
      for (int i = 0; i != indexList.Count; ++i)
      {
        inverseIndexList[indexList[i]] = i;
      }
      return inverseIndexList;
    }

    private void SortEntries()
    {
      // Nothing happens when unsorted or empty.
      if (m_SortedColumnIndex != 0 && m_Entries.Count != 0)
      {
        Dictionary<GridEntry, int> indexTable = new Dictionary<GridEntry, int>();

        // Each entry's position before sorting goes to StableEntryComparer together with the
        // column's comparer, so ties can be decided by prior order. The same entry listed twice
        // would make Add throw.
        int i = 0;

        foreach (GridEntry entry in m_Entries)
        {
          indexTable.Add(entry, i++);
        }

        // The column comparer is chosen by the first entry's runtime type.
        IComparer<GridEntry> comparer = new StableEntryComparer(indexTable, m_Columns[m_SortedColumnIndex - 1].GetComparer(m_Entries[0].GetType()));

        m_Entries.Sort(comparer);
      }
    }

    /// <summary>
    /// Among rows whose property equals the code exactly, returns the one with the newest process
    /// data timestamp. On a tie, the earliest such row wins.
    /// </summary>
    private GridEntry FindMostRecentProcessCodeTemplate(string processCodeName, string processCode)
    {
      if (m_Entries.Count == 0) return null;

      List<GridEntry> list = m_Entries.FindAll(delegate(GridEntry e) { return e.GetPropertyValue(processCodeName) as string == processCode; });

      if (list.Count == 0) return null;

      GridEntry r = list[0];
      foreach (GridEntry entry in list)
      {
        if (entry.GetProcessDataTimestamp(processCodeName) > r.GetProcessDataTimestamp(processCodeName))
        {
          r = entry;
        }
      }
      
      return r;
    }

    private bool m_IsSaveButtonPushed;

    private string m_Name;
    private string m_LocalName;
    private GridEntryMaker m_EntryMaker;

    /// <summary>
    /// Last row appended by SaveStyleAtLocation, used as the template for the next appended row.
    /// </summary>
    private GridEntry m_MostRecentEntry;

    private int m_SortedColumnIndex;
    private int m_NumberOfErrors;
    private bool m_HasChanges;
  }
}
