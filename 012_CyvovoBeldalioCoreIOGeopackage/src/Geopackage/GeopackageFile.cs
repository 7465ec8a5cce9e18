using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace Cyvovo.Beldalio.Core.IO.Geopackage
{
    /// <summary>
    /// What the GeoPackage reader, writer and catalogue maker share: a GeoPackage is an SQLite database whose
    /// feature tables gpkg_contents lists and gpkg_geometry_columns gives the geometry column of.
    /// </summary>
    internal static class GeopackageFile
    {
        /// <summary>The column of a feature table that holds the feature's name.</summary>
        public const string NameColumn = "name";

        /// <summary>A feature table: its name, geometry column, geometry type name and coordinate system id.</summary>
        public class FeatureTable
        {
            public string Name;
            public string GeometryColumn;
            public string GeometryType;
            public int SrsId;
        }

        public static SqliteConnection Open(string file, SqliteOpenMode mode)
        {
            InitLibrary.EnsureInit();
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = mode, Pooling = false }.ToString());
            connection.Open();
            return connection;
        }

        public static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        public static SqliteCommand Command(SqliteConnection connection, string sql, params object[] parameters)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < parameters.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), parameters[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>The feature tables of the GeoPackage, in the order gpkg_contents lists them.</summary>
        public static List<FeatureTable> FeatureTables(SqliteConnection connection)
        {
            var tables = new List<FeatureTable>();
            using (SqliteCommand command = Command(connection,
                "SELECT c.table_name, g.column_name, g.geometry_type_name, g.srs_id FROM gpkg_contents c " +
                "JOIN gpkg_geometry_columns g ON g.table_name = c.table_name WHERE c.data_type = 'features' ORDER BY c.rowid"))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    tables.Add(new FeatureTable { Name = reader.GetString(0), GeometryColumn = reader.GetString(1), GeometryType = reader.GetString(2).ToUpperInvariant(), SrsId = reader.GetInt32(3) });
                }
            }
            return tables;
        }

        /// <summary>The columns of a table other than its key and geometry column: name and declared type.</summary>
        public static List<KeyValuePair<string, string>> AttributeColumns(SqliteConnection connection, FeatureTable table)
        {
            var columns = new List<KeyValuePair<string, string>>();
            using (SqliteCommand command = Command(connection, "PRAGMA table_info(" + Quote(table.Name) + ")"))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    string name = reader.GetString(1);
                    if (reader.GetInt32(5) == 0 && !string.Equals(name, table.GeometryColumn, StringComparison.OrdinalIgnoreCase))
                    {
                        columns.Add(new KeyValuePair<string, string>(name, reader.IsDBNull(2) ? string.Empty : reader.GetString(2).ToUpperInvariant()));
                    }
                }
            }
            return columns;
        }
    }
}
