// Stand-in for the COM library ADOX (Microsoft ADO Ext. for DDL and Security), which
// DBFunctions_Access uses to create Access files and rename tables, views and columns.
// ADOX and the Access engine exist only on Windows; no registry serves them. This stand-in holds
// just the members DBFunctions_Access calls, and every call that would reach the Access engine throws
// PlatformNotSupportedException, which DBFunctions_Access catches and records in Exceptions.
using System;

namespace ADOX
{
    public class Catalog
    {
        public object ActiveConnection { get; private set; }

        public Tables Tables { get { throw NoAccess(); } }

        public object Create(string connectionString) { throw NoAccess(); }

        public void let_ActiveConnection(object connection) { throw NoAccess(); }

        internal static Exception NoAccess()
        {
            return new PlatformNotSupportedException("ADOX (Access) is not available on this machine.");
        }
    }

    public class Tables
    {
        public Table this[object index] { get { throw Catalog.NoAccess(); } }
    }

    public class Table
    {
        public string Name { get; set; }
        public Columns Columns { get; } = new Columns();
    }

    public class Columns
    {
        public Column this[object index] { get { throw Catalog.NoAccess(); } }
    }

    public class Column
    {
        public string Name { get; set; }
    }
}
