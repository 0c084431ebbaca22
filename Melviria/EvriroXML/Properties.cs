/*
 * Holds shared state for a declaration run as plain settable properties, with no checks or
 * required call order. It covers the binding source, the parser, two data-access objects, the
 * chosen declaration and type, period numbers and XSD location, plus the command-line values
 * gathered in a separate object. The two provider properties turn a short database name into a
 * data provider namespace string. A third type pairs an action name with an optional argument
 * array.
 */
using System;
using System.Windows.Forms;

namespace Melviria.EvriroXML
{
    
    public class Properties
    { 
        public BindingSource BindingSourcePerson { get; set; }
        public Melviria.CommandLineParser CommandLineParser { get; set; }
        public CommandLineProperties CommandLineProperties { get; set; }
        public Melviria.DataAccessLayer Dal { get; set; }
        public Melviria.DataAccessLayer DalCor { get; set; }
        public IDeclaration Declaration { get; set; }
        public Enums.DeclarationTypes DeclarationType { get; set; }
        public string Import_FileName { get; set; }
        public int Period_First { get; set; }
        public int Period_Last { get; set; }
        public int Period_New { get; set; }
        public bool StepNext_ByCode { get; set; }
        public bool Supplementary { get; set; }
        public bool UnLocked { get; set; }
        public Validate Validate { get; set; }
        public string XSD_Name { get; set; }
        public string XSD_Path { get; set; }
        public string XSD_TargetNameSpace { get; set; }
        
        public Properties() { }
    }
    
    public class CommandLineProperties
    {
        /// <summary>
        /// Starts as an empty string, so Provider reads as "" rather than null until it is
        /// assigned.
        /// </summary>
        private string _Provider = "";
        
        public string ParentApp { get; set; }
        public int Year { get; set; }
        public string Provider
        {
            get { return _Provider; }
            set
            {
                // Matching is case-insensitive because of ToLower: "Firebird" and "FIREBIRD" both
                // store "FirebirdSql.Data.FirebirdClient". A null value throws
                // NullReferenceException before any match.
                switch (value.ToLower())
                {
                    case "access":
                        _Provider = "System.Data.OleDb";
                        break;
                    case "firebird":
                        _Provider = "FirebirdSql.Data.FirebirdClient";
                        break;
                    case "sql":
                        _Provider = "System.Data.SqlClient";
                        break;
                    // Any unrecognised name, such as "oracle", clears the stored value to ""
                    // instead of keeping the previous one.
                    default:
                        _Provider = "";
                        break;
                }
            }
        }
        public string DataSource { get; set; }
        public string Database { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string Port { get; set; }
        public string Dialect { get; set; }
        public string Charset { get; set; }
        public string ServerType { get; set; }
        
        /// <summary>
        /// Starts empty for the same reason as _Provider, so ProviderCor never reads as null.
        /// </summary>
        private string _ProviderCor = "";
        
        public string ProviderCor
        {
            get { return _ProviderCor; }
            set
            {
                // Uses the same three mappings and empty-string fallback as Provider, but stores
                // the result in its own field so the two settings stay independent.
                switch (value.ToLower())
                {
                    case "access":
                        _ProviderCor = "System.Data.OleDb";
                        break;
                    case "firebird":
                        _ProviderCor = "FirebirdSql.Data.FirebirdClient";
                        break;
                    case "sql":
                        _ProviderCor = "System.Data.SqlClient";
                        break;
                    default:
                        _ProviderCor = "";
                        break;
                }
            }
        }
        public string DataSourceCor { get; set; }
        public string DatabaseCor { get; set; }
        public string UserIdCor { get; set; }
        public string PasswordCor { get; set; }
        public string PortCor { get; set; }
        public string DialectCor { get; set; }
        public string CharsetCor { get; set; }
        public string ServerTypeCor { get; set; }
        
        public bool Report { get; set; }
        public bool StackTrace { get; set; }
        public bool Support { get; set; }
        public string UitgifteDatumEvriroNr { get; set; }
    }
    
    public class Action
    {
        public string Name { get; set; }
        public object[] Arguments { get; set; }

        /// <summary>
        /// Leaves Arguments null rather than an empty array, so callers must test for null before
        /// indexing.
        /// </summary>
        public Action(string name)
        {
            Name = name;
            Arguments = null;
        }

        public Action(string name, object[] arguments)
        {
            Name = name;
            // Keeps the caller's array reference, so later changes to that array show through
            // Arguments.
            Arguments = arguments;
        }
    }

}
