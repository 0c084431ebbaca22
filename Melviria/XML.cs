/*
 * Validates XML against an XSD file, taking the XML either from an in-memory StringBuilder or from
 * a file on disk, and collects readable error messages. Both Validate overloads follow the same
 * path. They check the inputs, then load the schema, recovering the target namespace from the load
 * error when none was given. Next they build a schema-validating reader and inspect the root
 * element's namespaces, injecting the target namespace into the root tag if needed before reading
 * again. Validation problems arrive through ValidationCallBack, which shares the IsValid flag and
 * the error list with whichever Validate call is running.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Melviria
{
	public class XML
	{
		/// <summary>
		/// Set to true at the start of each Validate call and to false by ValidationCallBack on any
		/// validation event; Validate returns it when reading finishes without an exception.
		/// </summary>
		bool IsValid;
		/// <summary>
		/// Error list for the current call; Validate hands this same list object to the caller
		/// through Errors, so messages the callback adds later also show up there.
		/// </summary>
		private List<string> _Errors;

		/// <summary>
		/// Fill in as xmlData a String/StringBuilder with the XML-data
		/// </summary>
		/// <param name="xsd_TargetNameSpace">Targetnamespace of the xsd-file if you don't know it put xsd_TargetNameSpace == ""</param>
		/// <param name="xsd_Path">xsd-file PathName</param>
		/// <param name="xsd_Name">Nam of the xsd-file to validate</param>
		/// <param name="xmlData">xmlData as an StringBuilder</param>
		/// <param name="Errors">Output Errors</param>
		/// <returns>True if OK/False if not OK</returns>
		public bool Validate(String xsd_TargetNameSpace, String xsd_Path, String xsd_Name, StringBuilder xmlData, ref List<String> Errors)
		{
			// Becomes true only when some namespace in scope on the root element equals the schema
			// target namespace.
			bool targetNameSpaceInScope = false;
			_Errors = new List<string>();
			// Replaces whatever list the caller passed in with a fresh one, so errors from earlier
			// calls are not carried over.
			Errors = _Errors;
			IsValid = true;

			try
			{
				if (xsd_Path == "")
				{
					Errors.Add("XSD_Path is not filled");
					return false;
				}
				if (xsd_Name == "")
				{
					Errors.Add("XSD_Name is not filled");
					return false;
				}
				if (xmlData == null)
				{
					Errors.Add("xmlData is null");
					return false;
				}

				// Makes sure the folder ends with a backslash so the file name can be appended
				// directly, for example "C:\Schemas" becomes "C:\Schemas\".
				if (xsd_Path.LastIndexOf("\\") != xsd_Path.Length - 1)
				{
					xsd_Path = xsd_Path + "\\";
				}

				XmlSchemaSet schemas = new XmlSchemaSet();
				try
				{
					// When the target namespace argument is empty and the schema declares its own
					// targetNamespace, Add throws, and the catch below uses that error to learn
					// the namespace.
					schemas.Add(xsd_TargetNameSpace, xsd_Path + xsd_Name);
				}
				catch (XmlSchemaException ex2)
				{
					if (xsd_TargetNameSpace == "")
					{
						// Only a load error that mentions targetNamespace can be recovered from;
						// any other schema error, or any error when a namespace was supplied, ends
						// the call with that message.
						if (ex2.Message.IndexOf("targetNamespace") > -1)
						{
							String errorMessage = ex2.Message;
							int Start = errorMessage.LastIndexOf("targetNamespace");
							int End = 0;
							// The end marker is looked for in English wording first and Dutch
							// wording second; if neither is found, an exception is thrown and
							// reported through the outer catch.
							if (errorMessage.LastIndexOf("of the schema") > -1)
							{
								End = errorMessage.LastIndexOf("of the schema");
							}
							else
								if (errorMessage.LastIndexOf("van het schema") > -1)
								{
									End = errorMessage.LastIndexOf("van het schema");
								}
								else
								{
									throw new Exception("Can not retrieve TargetNamespace out of Error Message");
								}
							// Takes the text between "targetNamespace" and the end marker, then
							// trims it and strips quotes; for a message "... targetNamespace
							// 'urn:x' of the schema ..." this gives " 'urn:x' ", then "'urn:x'",
							// then "urn:x".
							xsd_TargetNameSpace = errorMessage.Substring(Start + "targetNamespace".Length, End - (Start + "targetNamespace".Length));
							xsd_TargetNameSpace = xsd_TargetNameSpace.Trim();
							xsd_TargetNameSpace = xsd_TargetNameSpace.Replace("'", "");
							// A new set is created so the failed add leaves nothing behind; if
							// this second add also fails, the exception goes to the outer catches.
							schemas = new XmlSchemaSet();
							schemas.Add(xsd_TargetNameSpace, xsd_Path + xsd_Name);
						}
						else
						{
							_Errors.Add(ex2.Message);
							return false;
						}
					}
					else
					{
						_Errors.Add(ex2.Message);
						return false;
					}
				}
				XmlReaderSettings Read_Settings = new XmlReaderSettings();
				Read_Settings.ValidationType = ValidationType.Schema;
				Read_Settings.Schemas = schemas;
				Read_Settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

				// Loading the XPathDocument reads the whole input through the validating reader,
				// so schema violations already reach ValidationCallBack here and malformed XML
				// raises an XmlException.
				XmlReader XMLreder = XmlReader.Create(new StringReader(xmlData.ToString()), Read_Settings);
				System.Xml.XPath.XPathDocument Doc = new System.Xml.XPath.XPathDocument(XMLreder);
				System.Xml.XPath.XPathNavigator nav = Doc.CreateNavigator();
				// Moves to the root element so its namespace and in-scope declarations can be
				// checked.
				nav.MoveToFollowing(System.Xml.XPath.XPathNodeType.Element);

				IDictionary<String, String> namespacesInScope = nav.GetNamespacesInScope(XmlNamespaceScope.All);
				foreach (KeyValuePair<string, string> kvp in namespacesInScope)
				{
					if (kvp.Value.CompareTo(xsd_TargetNameSpace) == 0)
					{
						targetNameSpaceInScope = true;
					}
				}
				// A root in some other namespace cannot be matched against this schema, so it is
				// reported as an error instead of being validated.
				if (!targetNameSpaceInScope && nav.NamespaceURI != "")
				{
					throw new Exception("Can not validate the XML-file the TargetNameSpace(" + nav.NamespaceURI + ") of the XML-file is not the same as the parste xsd_TargetNameSpace(" + xsd_TargetNameSpace + ")");
				}
				else
					if (!targetNameSpaceInScope && nav.NamespaceURI == "")
					{
						// A root in no namespace is given the target namespace as its default
						// namespace, and the data is read again.
						String rootElement = nav.Name;
						XMLreder.Close();
						XMLreder = null;
						String Oud = "<" + rootElement + ">";
						String Nieuw = "<" + rootElement + " xmlns=\"" + xsd_TargetNameSpace + "\">";
						// Edits the caller's StringBuilder in place and only matches a start tag
						// written exactly as "<name>", with no attributes or spaces; every such
						// occurrence is replaced, for example "<order>" becomes "<order
						// xmlns="urn:x">".
						xmlData.Replace(Oud, Nieuw);
						XMLreder = XmlReader.Create(new StringReader(xmlData.ToString()), Read_Settings);
					}
				// Drains the reader so every node passes through validation; the loop needs no
				// body because the handler collects the errors.
				while (XMLreder.Read()) { }

				// False if the callback fired at any point during loading or reading.
				return IsValid;
			}
			catch (XmlException XmlEx)
			{
				// Malformed XML is reported with its line and position, in the same layout the
				// callback uses.
				_Errors.Add("LineNr: " + XmlEx.LineNumber + ", Position: " + XmlEx.LinePosition + ": \r\nValidation Error: " + XmlEx.Message + "\r\n");
				return false;
			}
			catch (Exception ex)
			{
				// Any other failure becomes a single error message and a false result, including
				// the namespace mismatch and the unreadable schema message thrown above.
				_Errors.Add(ex.Message);
				return false;
			}
		}

		/// <param name="xsd_TargetNameSpace">Targetnamespace of the xsd-file if you don't know it put xsd_TargetNameSpace == ""</param>
		/// <param name="xsd_Path">xsd-file PathName</param>
		/// <param name="xsd_Name">Nam of the xsd-file to validate</param>
		/// <param name="xml_Path">xml-file PathName</param>
		/// <param name="xml_Name">Nam of the xml-file to validate</param>
		/// <param name="Errors">Output Errors</param>
		/// <returns>True if OK/False if not OK</returns>
		public bool Validate(String xsd_TargetNameSpace, String xsd_Path, String xsd_Name, String xml_Path, String xml_Name, ref List<String> Errors)
		{
			bool targetNameSpaceInScope = false;
			_Errors = new List<string>();
			Errors = _Errors;
			IsValid = true;

			try
			{
				if (xsd_Path == "")
				{
					Errors.Add("XSD_Path is not filled");
					return false;
				}
				if (xsd_Name == "")
				{
					Errors.Add("XSD_Name is not filled");
					return false;
				}
				// Unlike the schema folder, the XML folder is not given a trailing backslash, so
				// it must already end with one.
				if (xml_Path == "")
				{
					Errors.Add("XML_Path is not filled");
					return false;
				}
				if (xml_Name == "")
				{
					Errors.Add("XML_Name is not filled");
					return false;
				}

				if (xsd_Path.LastIndexOf("\\") != xsd_Path.Length - 1)
				{
					xsd_Path = xsd_Path + "\\";
				}

				XmlSchemaSet schemas = new XmlSchemaSet();
				try
				{
					schemas.Add(xsd_TargetNameSpace, xsd_Path + xsd_Name);
				}
				catch (XmlSchemaException ex2)
				{
					if (xsd_TargetNameSpace == "")
					{
						if (ex2.Message.IndexOf("targetNamespace") > -1)
						{
							String errorMessage = ex2.Message;
							int Start = errorMessage.LastIndexOf("targetNamespace");
							int End = 0;
							if (errorMessage.LastIndexOf("of the schema") > -1)
							{
								End = errorMessage.LastIndexOf("of the schema");
							}
							else
								if (errorMessage.LastIndexOf("van het schema") > -1)
								{
									End = errorMessage.LastIndexOf("van het schema");
								}
								else
								{
									throw new Exception("Can not retrieve TargetNamespace out of Error Message");
								}
							xsd_TargetNameSpace = errorMessage.Substring(Start + "targetNamespace".Length, End - (Start + "targetNamespace".Length));
							xsd_TargetNameSpace = xsd_TargetNameSpace.Trim();
							xsd_TargetNameSpace = xsd_TargetNameSpace.Replace("'", "");
							schemas = new XmlSchemaSet();
							schemas.Add(xsd_TargetNameSpace, xsd_Path + xsd_Name);
						}
						else
						{
							_Errors.Add(ex2.Message);
							return false;
						}
					}
					else
					{
						_Errors.Add(ex2.Message);
						return false;
					}
				}
				XmlReaderSettings Read_Settings = new XmlReaderSettings();
				Read_Settings.ValidationType = ValidationType.Schema;
				Read_Settings.Schemas = schemas;
				Read_Settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

				// Reads the XML straight from the file path built from the folder and the name.
				XmlReader XMLreder = XmlReader.Create(xml_Path + xml_Name, Read_Settings);
				System.Xml.XPath.XPathDocument Doc = new System.Xml.XPath.XPathDocument(XMLreder);
				System.Xml.XPath.XPathNavigator nav = Doc.CreateNavigator();
				nav.MoveToFollowing(System.Xml.XPath.XPathNodeType.Element);

				IDictionary<String, String> namespacesInScope = nav.GetNamespacesInScope(XmlNamespaceScope.All);
				foreach (KeyValuePair<string, string> kvp in namespacesInScope)
				{
					if (kvp.Value.CompareTo(xsd_TargetNameSpace) == 0)
					{
						targetNameSpaceInScope = true;
					}
				}
				if (!targetNameSpaceInScope && nav.NamespaceURI != "")
				{
					throw new Exception("Can not validate the XML-file the TargetNameSpace(" + nav.NamespaceURI + ") of the XML-file is not the same as the parste xsd_TargetNameSpace(" + xsd_TargetNameSpace + ")");
				}
				else
					if (!targetNameSpaceInScope && nav.NamespaceURI == "")
					{
						String rootElement = nav.Name;
						XMLreder.Close();
						XMLreder = null;
						// The file on disk is left unchanged; the namespace is injected into an
						// in-memory copy of the text, and that copy is validated instead.
						String tmpString = File.ReadAllText(xml_Path + xml_Name);
						String Oud = "<" + rootElement + ">";
						String Nieuw = "<" + rootElement + " xmlns=\"" + xsd_TargetNameSpace + "\">";
						tmpString = tmpString.Replace(Oud, Nieuw);
						XMLreder = XmlReader.Create(new StringReader(tmpString), Read_Settings);
					}
				while (XMLreder.Read()) { }

				return IsValid;
			}
			catch (XmlException XmlEx)
			{
				_Errors.Add("LineNr: " + XmlEx.LineNumber + ", Position: " + XmlEx.LinePosition + ": \r\nValidation Error: " + XmlEx.Message + "\r\n");
				return false;
			}
			catch (Exception ex)
			{
				_Errors.Add(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Create Validatiton Methode
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void ValidationCallBack(object sender, ValidationEventArgs e)
		{
			// Called by the validating reader for each validation event; any single event marks
			// the whole run invalid and adds its line, position and message to the error list.
			IsValid = false;
			_Errors.Add("LineNr: " + e.Exception.LineNumber + ", Position: " + e.Exception.LinePosition + ": \r\nValidation Error: " + e.Message + "\r\n");
		}

	}
}
