/*
 * Declares the contract for a schema-management layer that creates, alters, checks, lists, renames
 * and removes databases, tables, columns, indexes, primary and foreign keys, stored procedures and
 * views, along with the two enums its methods take. Only signatures are given here; the file
 * imports client libraries for SQL Server, Firebird and ADOX, but nothing in it uses them. Methods
 * that change or test the schema return a bool, and listing methods return lists of strings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using ADOX;


namespace Melviria
{
    /// <summary>
    /// Column data types accepted by the ColumnType parameter of Column_Create, Column_Alter and
    /// Table_Create.
    /// </summary>
    public enum ColumnTypes
    {
        Integer,
        Double,
        String,
        Text,
        Boolean,
        Date,
        Time
    }

    /// <summary>
    /// Kind of procedure passed to StoredProcedure_Create; each member is given an explicit number
    /// from 0 to 3.
    /// </summary>
    public enum StoredProcedureTypes
    {
        Select = 0,
        Insert = 1,
        Update = 2,
        Delete = 3
    }

    /// <summary>
    /// With no access modifier this interface is internal to its assembly.
    /// </summary>
    interface iDBFunctions
    {
        bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull,
            bool CreateTableIfNotExists);

        /// <summary>
        /// Adds auto-number settings: Seed and Increment go with ColumnIsAutoNumber.
        /// </summary>
        bool Column_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull,
            bool CreateTableIfNotExists, bool ColumnIsAutoNumber, int Seed, int Increment);

        bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull);

        /// <summary>
        /// Same auto-number settings as the matching Column_Create overload, applied to an existing
        /// column.
        /// </summary>
        bool Column_Alter(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull,
            bool ColumnIsAutoNumber, int Seed, int Increment);

        bool Column_Delete(string TableName, string ColumnName);

        bool Column_Exists(string TableName, string ColumnName);

        bool Column_Rename(string TableName, string ColumnName, string ColumnNameNew);

        List<string> Column_List(string TableName);

        bool Database_Create();

        bool Database_Delete();

        bool Database_Exists();

        List<string> Database_List(bool ReturnDatabaseNameOnly);

        /// <summary>
        /// ColumnName is a params array, so one index can span several columns, passed in order.
        /// </summary>
        bool Index_Create(string TableName, string IndexName, bool UNIQUE, params string[] ColumnName);

        bool Index_Delete(string TableName, string IndexName);

        bool Index_Exists(string TableName, string IndexName);

        bool Index_Exists_ByColumnName(string TableName, string ColumnName);

        List<string> Index_List(string TableName, bool ReturnIndexNameOnly);

        bool PrimaryKey_Create(string TableName, string KeyName, params string[] ColumnName);

        bool PrimaryKey_Delete(string TableName, string KeyName);

        /// <summary>
        /// Takes only the table, unlike the overload that also names the key to look for.
        /// </summary>
        bool PrimaryKey_Exists(string TableName);

        bool PrimaryKey_Exists(string TableName, string KeyName);

        List<string> PrimaryKey_List(string TableName, bool ReturnKeyNameOnly);

        bool ForeignKey_Create(string TableName, string KeyName, string ColumnName, string ForeignTableName, string ForeignColumnName);

        bool ForeignKey_Delete(string TableName, string KeyName);

        bool ForeignKey_Exists(string TableName);

        bool ForeignKey_Exists(string TableName, string KeyName);

        List<string> ForeignKey_List(string TableName, bool ReturnKeyNameOnly);

        /// <summary>
        /// The three overloads differ by the clauses they take: this one takes parameters, return
        /// parameters and where, group by, having and order by parts; the next takes column and
        /// value arrays; the last takes set statements and a where clause.
        /// </summary>
        bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName,
            string[] Parameters, string[] ReturnsParameters, string Statement, string Where, string GroupBy, string Having,
            string OrderBy);

        bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters,
            string Statement, string[] Columns, string[] Values);

        bool StoredProcedure_Create(StoredProcedureTypes StoredProcedureType, string StoredProcedureName, string[] Parameters,
            string Statement, string[] SetStatements, string Where);

        bool StoredProcedure_Delete(string StoredProcedureName);

        bool StoredProcedure_Exists(string StoredProcedureName);

        List<string> StoredProcedure_List();

        bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull);

        /// <summary>
        /// Creates the table with its first column set up as an auto-number column using Seed and
        /// Increment.
        /// </summary>
        bool Table_Create(string TableName, string ColumnName, ColumnTypes ColumnType, int ColumnLengte, bool ColumnAllowsNull,
            bool ColumnIsAutoNumber, int Seed, int Increment);

        bool Table_Delete(string TableName);

        bool Table_Rename(string TableName, string TabelNameNew);

        bool Table_Exists(string TableName);

        List<string> Table_List();

        bool View_Create(string ViewName, string Statement);

        bool View_Delete(string ViewName);

        bool View_Rename(string ViewName, string ViewNameNew);

        bool View_Exists(string ViewName);

        List<string> View_List();

    }

}
