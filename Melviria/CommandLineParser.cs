/*
 * Fills the public properties of a caller-supplied object from the process command line, using
 * reflection. The whole command line is split on ";" into segments, and each segment is split on
 * ":=" into a name and an optional value. A segment's name is matched to property names without
 * regard to case, and only Boolean, Int32 and String properties are assigned.
 */
using System;
using System.Reflection;

namespace Melviria
{
    /// <summary>
    /// Version information for the current CommandLineParser.dll
    /// </summary>
    static public class VersionInfo_CommandLineParser
    {
        /// <summary>
        /// Returns the assembly that contains this code, so callers can read its version metadata.
        /// </summary>
        static public Assembly GetInfo()
        {
            return Assembly.GetExecutingAssembly();
        }
    }
}

namespace Melviria
{
    public class CommandLineParser
    {
        /// <summary>
        /// Input de commandline properties
        /// </summary>
        /// <param name="CommandLinePropertyClass">class met commandline properties</param>
        public void Parse(object CommandLinePropertyClass)
        {
            Type objType = CommandLinePropertyClass.GetType();
            PropertyInfo[] objPropertyInfo = objType.GetProperties();

            string[] CommandlinePropertySplitter = { ";" };
            string[] CommandlinePropertyPropSplitter = { ":=" };
            string[] CommandlineProperties = Environment.CommandLine.Split(CommandlinePropertySplitter, StringSplitOptions.None);

            // An upper bound of 0 means the split gave one segment, so the command line had no
            // ";". For example, a bare "app.exe" throws here.
            if (CommandlineProperties.GetUpperBound(0) == 0)
            {
                throw new Exception("CommmandLine properties zijn niet gevuld.");
            }

            foreach(string Prop in CommandlineProperties)
            {
                string[] nameAndValue = Prop.Split(CommandlinePropertyPropSplitter, StringSplitOptions.None);
                foreach(PropertyInfo oProp in objPropertyInfo)
                {
                    // Case is ignored, so a segment "debug:=true" sets a property named Debug.
                    if(oProp.Name.ToLower()== nameAndValue[0].ToLower() )
                    {
                        // A matching property of any other type is left unchanged.
                        switch(oProp.PropertyType.ToString())
                        {
                            case "System.Boolean":
                                // A bare name such as "Verbose", with no ":=", sets the Boolean to
                                // true.
                                if (nameAndValue.GetUpperBound(0) == 1)
                                {
                                    oProp.SetValue(CommandLinePropertyClass, Convert.ToBoolean(nameAndValue[1]), null);
                                }
                                else
                                {
                                    oProp.SetValue(CommandLinePropertyClass, true, null);
                                }
                                break;
                            case "System.Int32":
                                // The Int32 and String cases read the text after ":=", so they
                                // expect the segment to have one.
                                oProp.SetValue(CommandLinePropertyClass, Convert.ToInt32(nameAndValue[1]), null);
                                break;
                            case "System.String":
                                oProp.SetValue(CommandLinePropertyClass, nameAndValue[1], null);
                                break;
                        }
                    }
                }
            }
        }
    }
}
