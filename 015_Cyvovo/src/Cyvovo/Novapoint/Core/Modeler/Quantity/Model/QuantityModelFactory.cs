/*
 * Builds the quantity model's concrete tables, columns, rows and properties and hands them back
 * through their interfaces, so callers never name the concrete types. The typed column builders
 * create a named column and append one row per argument, in order, through the row builders below.
 * Row and property builders set the value, and the name for properties, on a new instance.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public class QuantityModelFactory
  {
    public static ITable CreateTable()
    {
      ITable table = new Table();
      return table;
    }

    public static IColumn CreateColumn(string name)
    {
      IColumn column = new Column(name);
      return column;
    }

    /// <summary>
    /// An empty argument list yields a column with no rows; the int row builder takes a long, so
    /// each int value widens without loss.
    /// </summary>
    public static IColumn CreateIntColumn(string name , params int[] newValues)
    {
      int i;
      IColumn returnColumn = null;

      returnColumn = CreateColumn(name);
      var arrayLength = newValues.GetLength(0);
      for (i = 0; i < arrayLength; i++)
        returnColumn.AppendRow(CreateIntRow(newValues[i]));

      return returnColumn;
    }

    public static IColumn CreateDoubleColumn(string name , params double[] newValues)
    {
      int i;
      IColumn returnColumn = null;

      returnColumn = CreateColumn(name);
      var arrayLength = newValues.GetLength(0);
      for (i = 0; i < arrayLength; i++)
        returnColumn.AppendRow(CreateDoubleRow(newValues[i]));

      return returnColumn;
    }

    public static IColumn CreateStringColumn(string name , params string[] newValues)
    {
      int i;
      IColumn returnColumn = null;

      returnColumn = CreateColumn(name);
      var arrayLength = newValues.GetLength(0);
      for (i = 0; i < arrayLength; i++)
        returnColumn.AppendRow(CreateStringRow(newValues[i]));

      return returnColumn;
    }

    public static IColumn CreateFormulaColumn(string name , params string[] newValues)
    {
      int i;
      IColumn returnColumn = null;

      returnColumn = CreateColumn(name);
      var arrayLength = newValues.GetLength(0);
      for (i = 0; i < arrayLength; i++)
        returnColumn.AppendRow(CreateFormulaRow(newValues[i]));

      return returnColumn;
    }

    public static IRow CreateIntRow(long value)
    {
      IntRow row = null;

      row = new IntRow();
      row.Value = value;

      return row;
    }

    public static IRow CreateDoubleRow(double value)
    {
      DoubleRow row = null;

      row = new DoubleRow();
      row.Value = value;

      return row;
    }

    public static IRow CreateStringRow(string value)
    {
      StringRow row = null;

      row = new StringRow();
      row.Value = value;

      return row;
    }

    /// <summary>
    /// Strips every leading and trailing '=' before storing, so =A1+B1 is stored as A1+B1 and ==A1=
    /// as A1; a null value throws NullReferenceException.
    /// </summary>
    public static IRow CreateFormulaRow(string value)
    {
      FormulaRow row = null;

      row = new FormulaRow();
      row.Value = value.Trim(new char[] { '=' });

      return row;
    }

    public static ICompositeRow CreateCompositeRow()
    {
      ICompositeRow compositeRow = new CompositeRow();
      return compositeRow;
    }

    /// <summary>
    /// Takes a long, so the int CreateProperty overload in the plugin base widens its value without
    /// loss.
    /// </summary>
    public static IProperty CreateIntProperty(string name , long value)
    {
      IntProperty property = null;

      property = new IntProperty();
      property.Name = name;
      property.Value = value;

      return property;
    }

    public static IProperty CreateDoubleProperty(string name , double value)
    {
      DoubleProperty property = null;

      property = new DoubleProperty();
      property.Name = name;
      property.Value = value;

      return property;
    }

    public static IProperty CreateStringProperty(string name , string value)
    {
      StringProperty property = null;

      property = new StringProperty();
      property.Name = name;
      property.Value = value;

      return property;
    }

    public static IProperty CreateFormulaProperty(string name , string value)
    {
      FormulaProperty property = null;

      property = new FormulaProperty();
      property.Name = name;
      // Applies the same '=' trimming as CreateFormulaRow, so a formula property and a formula row
      // store the same text.
      property.Value = value.Trim(new char[] { '=' });

      return property;
    }

    public static IProperties CreateProperties()
    {
      Properties properties = null;

      properties = new Properties();

      return properties;
    }
  }
}
