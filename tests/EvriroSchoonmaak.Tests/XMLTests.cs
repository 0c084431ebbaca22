/*
 * Checks that XML.Validate accepts text matching a small XSD written to disk and rejects text
 * whose Nr is not an integer.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Melviria;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    public class XMLTests
    {
        /// <summary>
        /// Schema and both XML texts share this namespace; elementFormDefault qualified means Nr
        /// and Naam need it too, which the default xmlns on Periode gives them.
        /// </summary>
        const string Ns = "urn:test:periode";

        static string WriteXsd()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmltest");
            // CreateDirectory tolerates an existing folder and WriteAllText overwrites the schema,
            // so repeated runs reuse one file.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Periode.xsd"),
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + Ns + "' elementFormDefault='qualified'>" +
                "<xs:element name='Periode'><xs:complexType><xs:sequence>" +
                "<xs:element name='Nr' type='xs:int'/><xs:element name='Naam' type='xs:string'/>" +
                "</xs:sequence></xs:complexType></xs:element></xs:schema>");
            return folder;
        }

        [Fact]
        public void ValidatesXmlTextAgainstXsd()
        {
            string folder = WriteXsd();
            List<string> errors = null;

            bool valid = new XML().Validate(Ns, folder, "Periode.xsd",
                new StringBuilder("<Periode xmlns='" + Ns + "'><Nr>1</Nr><Naam>januari</Naam></Periode>"), ref errors);
            Assert.True(valid, string.Join("\n", errors));

            // Nr "een" is not an xs:int, so Validate must return false and leave at least one
            // error in the list.
            bool invalid = new XML().Validate(Ns, folder, "Periode.xsd",
                new StringBuilder("<Periode xmlns='" + Ns + "'><Nr>een</Nr><Naam>januari</Naam></Periode>"), ref errors);
            Assert.False(invalid);
            Assert.NotEmpty(errors);
        }
    }
}
