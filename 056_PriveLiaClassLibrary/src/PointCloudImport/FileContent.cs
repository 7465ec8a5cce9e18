/*
 * Holds the lines of a text file as FileLine entries that the format steps split in place, with
 * helpers to build it from strings or from another content, to take a preview copy, and to find
 * the widest split line. Every copy made here is rebuilt from each line's Line text, so split
 * results are not carried over.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriveLiaClassLibrary.PointCloudImport
{
  /// <summary>
  /// Describes the line of textual content of the file
  /// </summary>
  /// 
  public class FileContent : List<FileLine>
  {
    public FileContent()
    {
    }

    public FileContent(List<string> lines)
    {
      AddRange(lines);
    }

    /// <summary>
    /// With 10 lines, 3 top and 2 bottom give indices 0, 1, 2, 8, 9; when the two counts together
    /// exceed the line count, all lines are copied instead.
    /// </summary>
    public FileContent CloneForPreview(int numTopLines, int numBottomLines)
    {
      FileContent tmp = new FileContent();

      if ((numTopLines + numBottomLines) > this.Count)
      {
        foreach (FileLine line in this)
        {
          tmp.Add(line.Line);
        }
      }
      else
      {
        // add top:
        for (int i = 0; i < numTopLines; ++i)
        {
          if (this.Count > i)
          {
            tmp.Add(this[i].Line);
          }
        }

        // add bottom:
        for (int i = (this.Count - numBottomLines); i < this.Count; ++i)
        {
          if (this.Count > i)
          {
            tmp.Add(this[i].Line);
          }
        }
      }

      return tmp;
    }

    public FileContent(FileContent content)
    {
      foreach (FileLine line in content)
      {
        this.Add(line.Line);
      }
    }

    public void Add(string line)
    {
      // The new FileLine's Result starts as that single text.
      FileLine tmp = new FileLine(line);
      this.Add(tmp);
    }

    public void AddRange(List<string> lines)
    {
      foreach (string line in lines)
      {
        FileLine tmp = new FileLine(line);
        this.Add(tmp);
      }
    }

    /// <summary>
    /// Returns the largest Result count over all lines, or 0 for empty content.
    /// </summary>
    public int FindMaxColumns()
    {
      int max = 0;
      foreach (FileLine line in this)
      {
        if (line.Result.Count > max)
        {
          max = line.Result.Count;
        }
      }
      return max;
    }
  }
}
