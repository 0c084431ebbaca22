/*
 * Checks and reshapes string field values that are addressed by dotted element paths, using a
 * table of rules keyed by "Group.Field". The constructor fills Rules through Regels_Init. Each
 * rule carries an obligatory flag, a picture such as "X(22)" or "9(7) (in centen)", an optional
 * named check and optional characters to remove. IsValid turns a path into a rule key and runs
 * three stages in order: obligatory, picture, then named check. It stops at the first stage that
 * fails. Format and Truncate reshape values to fit their picture, and failures are reported by
 * appending text to Log.Messages, or to Log.Exceptions when a step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using static Melviria.EvriroXML.Structs;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// Holds the rule table and all checks as instance members, so each instance builds and uses
    /// its own table.
    /// </summary>
    public class Validate
    {
        /// <summary>
        /// Maps a "Group.Field" key to its Element rule. The key is made of the last two path
        /// segments, with any "(n)" index removed from the group, plus an optional "[Gate...]"
        /// suffix for rules used by the array overload of IsValid. The validation stages, Format
        /// and Truncate all test ContainsKey first, so an unknown key passes validation and comes
        /// back unchanged from Format and Truncate.
        /// </summary>
        public Dictionary<string, Element> Rules { get; set; }

        #region Regels
        /// <summary>
        /// Builds a new dictionary, which replaces any earlier one. Dictionary.Add throws on a
        /// repeated key, so each key may appear only once. A picture starts with X (any text) or 9
        /// (digits), followed by the maximum length in parentheses. "'L'" joins two digit groups
        /// around a literal L, "'.'" marks a decimal number with a whole part and a decimal part,
        /// and "(in centen)" marks an amount that Format turns into whole cents.
        /// </summary>
        public void Regels_Init()
        {
            Rules = new Dictionary<string, Element>();
            Rules.Add("Zending.AantalWerkgevers", new Element(verplicht: true, format: "9(4)"));
            Rules.Add("Zending.VrijeTekst", new Element(verplicht: false, format: "X(100)"));
            Rules.Add("Zending.Opdrachtgever", new Element(verplicht: true, format: "9(3)", controle: Enums.Controle.ValidatieControle_Opdrachtgever));
            Rules.Add("Zending.SoortZending", new Element(verplicht: true, format: "9(2)", controle: Enums.Controle.ValidatieControle_Soortzending));
            Rules.Add("Zending.TypeZending", new Element(verplicht: true, format: "X(1)", controle: Enums.Controle.Poortcontrole_TypeZending));
            Rules.Add("Zending.Zendingsreferentie", new Element(verplicht: false, format: "X(15)"));


            Rules.Add("Applicatie.Applicatieversie", new Element(verplicht: false, format: "X(12)"));
            Rules.Add("Applicatie.Applicatienaam", new Element(verplicht: false, format: "X(15)"));
            Rules.Add("Applicatie.Applicatieleverancier", new Element(verplicht: false, format: "X(15)"));


            Rules.Add("Inzender.Naam", new Element(verplicht: true, format: "X(22)"));
            Rules.Add("Inzender.Email", new Element(verplicht: true, format: "X(40)", controle: Enums.Controle.ValidatieControle_Email));
            Rules.Add("Inzender.Aansluitingsnummer", new Element(verplicht: true, format: "9(15)", controle: Enums.Controle.ValidatieControle_Aansluitnummer));


            Rules.Add("Werkgever.Naam", new Element(verplicht: true, format: "X(22)"));
            Rules.Add("Werkgever.Aansluitingsnummer", new Element(verplicht: true, format: "9(9)", controle: Enums.Controle.ValidatieControle_Aansluitnummer));
            // The picture "9(9)'L'9(2)" sends this value through IsFormat_9_L: at most nine
            // digits, a literal L, then at most two digits. The named check then runs the BSN
            // weighted-sum test on the digits before the L.
            Rules.Add("Werkgever.Loonheffingennummer", new Element(verplicht: true, format: "9(9)'L'9(2)", controle: Enums.Controle.ValidatieControle_Loonheffingennummer));
            Rules.Add("Werkgever.Valutaindicatie", new Element(verplicht: true, format: "X(3)", controle: Enums.Controle.ValidatieControle_Valuta));
            Rules.Add("Werkgever.Rekeningnummer", new Element(verplicht: false, format: "9(10)", controle: Enums.Controle.Poortcontrole_Rekeningnummer));
            Rules.Add("Werkgever.Werkgeverreferentie", new Element(verplicht: false, format: "X(10)"));


            // Every date rule uses ValideDatum_DDMMEEJJ. That check reads two day digits, two
            // month digits and four year digits in that order, which is why the picture is eight
            // digits.
            Rules.Add("LoonTijdvak.BegindatumLTV", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));
            Rules.Add("LoonTijdvak.EinddatumLTV", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));


            Rules.Add("WerkgeverControletotalen.AantalPersonen", new Element(verplicht: true, format: "9(6)"));
            Rules.Add("WerkgeverControletotalen.TotalePremiesWG", new Element(verplicht: true, format: "9(9) (in centen)"));


            Rules.Add("Persoon.BSN", new Element(verplicht: true, format: "9(9)", controle: Enums.Controle.Poortcontrole_BSN));
            Rules.Add("Persoon.Geboortedatum", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));
            Rules.Add("Persoon.BurgerlijkeStaat", new Element(verplicht: true, format: "9(1)", controle: Enums.Controle.LijstControle_BurgelijkeStaat));
            Rules.Add("Persoon.Geslacht", new Element(verplicht: true, format: "9(1)", controle: Enums.Controle.LijstControle_Geslacht));
            Rules.Add("Persoon.Naam", new Element(verplicht: true, format: "X(30)"));
            // Voorletters and PartnerGeslachtsnaam carry unlawfulChars. Their named checks reject
            // a value in which IndexOfMulti finds any of these characters, and Truncate can pass
            // the same characters to Remove_UnlawfulChars before cutting.
            Rules.Add("Persoon.Voorletters", new Element(verplicht: true, format: "X(5)", controle: Enums.Controle.ValidatieControle_Voorletters, unlawfulChars: ",. "));
            Rules.Add("Persoon.Voorvoegsels", new Element(verplicht: false, format: "X(10)"));
            Rules.Add("Persoon.PartnerGeslachtsnaam", new Element(verplicht: false, format: "X(30)", controle: Enums.Controle.ValidatieControle_IllegalChars, unlawfulChars: ".,"));
            Rules.Add("Persoon.PartnerVoorvoegsel", new Element(verplicht: false, format: "X(10)"));


            Rules.Add("ArbeidsVerhouding.DatumInDienst", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));
            Rules.Add("ArbeidsVerhouding.DatumUitDienst", new Element(verplicht: false, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));
            // A key with a "[Gate...]" suffix has no picture, and its control is handled only by
            // the array overload of IsControle. A caller reaches it by passing an element path
            // whose last segment ends in that suffix, for example
            // "....ArbeidsVerhouding.DatumUitDienst[Gate2080]".
            Rules.Add("ArbeidsVerhouding.DatumUitDienst[Gate2080]", new Element(verplicht: false, controle: Enums.Controle.Poortcontrole_DatumUitDienstAfterDatumInDienst));


            Rules.Add("KenmerkenAV.CAOCode", new Element(verplicht: true, format: "9(2)", controle: Enums.Controle.LijstControle_Cao));
            Rules.Add("KenmerkenAV.Beroep", new Element(verplicht: true, format: "9(3)", controle: Enums.Controle.LijstControle_Beroep));
            Rules.Add("KenmerkenAV.CodeAardArbeidsverhouding", new Element(verplicht: true, format: "9(2)", controle: Enums.Controle.LijstControle_AardArbeidsverhouding));
            Rules.Add("KenmerkenAV.CodeInvloedVerzekeringsplicht", new Element(verplicht: false, format: "X(3)", controle: Enums.Controle.LijstControle_InvloedVerzekeringsplicht));
            // ContractUrenPerWeek is four digits checked by IsUUMM. The first two digits are hours
            // and the last two are minutes, so "3830" passes and "3860" fails.
            Rules.Add("KenmerkenAV.ContractUrenPerWeek", new Element(verplicht: true, format: "9(4)", controle: Enums.Controle.ValidatieControle_UUMM));
            Rules.Add("KenmerkenAV.DatumIngang", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));


            // A "(in centen)" picture contains neither an L nor a point, so IsFormat checks it as
            // a whole number. "12,34" fails the no-comma check, while "1234", the form Format
            // produces, passes.
            Rules.Add("LoonPeriode.FBOLoonsom", new Element(verplicht: true, format: "9(7) (in centen)"));
            Rules.Add("LoonPeriode.AantalDagenWFSV", new Element(verplicht: true, format: "9(3)"));
            Rules.Add("LoonPeriode.AantalDagenWFSV[Gate2003]", new Element(verplicht: true, controle: Enums.Controle.Poortcontrole_MaximumDagen));
            Rules.Add("LoonPeriode.AantalDagenWFSV[Gate2097]", new Element(verplicht: true, controle: Enums.Controle.Poortcontrole_AantalDagenWFSV));
            Rules.Add("LoonPeriode.PensioengevendLoon", new Element(verplicht: true, format: "9(7) (in centen)"));
            // UitbetaaldeUren is the only decimal picture. IsFormat_9_DecimalNumber requires a
            // comma separator, at most four whole digits and at most two decimals, for example
            // "38,50".
            Rules.Add("LoonPeriode.UitbetaaldeUren", new Element(verplicht: true, format: "9(4)'.'9(2)"));
            Rules.Add("LoonPeriode.SoortRegel", new Element(verplicht: false, format: "X(3)", controle: Enums.Controle.LijstControle_SoortRegel));


            Rules.Add("AfwijkendLoontijdvak.BegindatumAfwLTV", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));
            Rules.Add("AfwijkendLoontijdvak.EinddatumAfwLTV", new Element(verplicht: true, format: "9(8)", controle: Enums.Controle.ValideDatum_DDMMEEJJ));


            Rules.Add("WerknemerControletotalen.AantalPremieRecords", new Element(verplicht: true, format: "9(3)"));
            Rules.Add("WerknemerControletotalen.TotalePremiesWN", new Element(verplicht: true, format: "9(9) (in centen)"));


            // The three Premie fields share LijstControle_FondsenTabel. IsControle tells them
            // apart by rule key to choose which column of the funds table it searches.
            Rules.Add("Premie.CodeFonds", new Element(verplicht: true, format: "X(10)", controle: Enums.Controle.LijstControle_FondsenTabel));
            Rules.Add("Premie.CodeDeelfonds", new Element(verplicht: true, format: "X(10)", controle: Enums.Controle.LijstControle_FondsenTabel));
            Rules.Add("Premie.NaamDeelfonds", new Element(verplicht: false, format: "X(20)", controle: Enums.Controle.LijstControle_FondsenTabel));
            Rules.Add("Premie.Deelfondsbedrag", new Element(verplicht: true, format: "9(9) (in centen)"));


            Rules.Add("PostAdres.Straatnaam", new Element(verplicht: false, format: "X(24)"));
            Rules.Add("PostAdres.Huisnummer", new Element(verplicht: false, format: "X(5)", controle: Enums.Controle.ValidatieControle_Huisnummer));
            Rules.Add("PostAdres.Postbusnummer", new Element(verplicht: false, format: "X(5)"));
            Rules.Add("PostAdres.Postcode", new Element(verplicht: false, format: "X(6)"));
            Rules.Add("PostAdres.Woonplaatsnaam", new Element(verplicht: false, format: "X(24)"));
            // The postal country code is looked up in the country table only when filled, through
            // the non-obligatory fallback. The home address country code has no named check.
            Rules.Add("PostAdres.ISOLandencode", new Element(verplicht: false, format: "X(2)", controle: Enums.Controle.LijstControle_LandenTabel));


            Rules.Add("WoonAdres.Straatnaam", new Element(verplicht: true, format: "X(24)"));
            Rules.Add("WoonAdres.Huisnummer", new Element(verplicht: true, format: "X(5)", controle: Enums.Controle.ValidatieControle_Huisnummer));
            Rules.Add("WoonAdres.Huisnummertoevoeging", new Element(verplicht: false, format: "X(5)"));
            Rules.Add("WoonAdres.Postcode", new Element(verplicht: true, format: "X(6)"));
            Rules.Add("WoonAdres.Woonplaatsnaam", new Element(verplicht: true, format: "X(24)"));
            Rules.Add("WoonAdres.ISOLandencode", new Element(verplicht: true, format: "X(2)"));
            #endregion
        }

        /// <summary>
        /// Construction fills Rules, so a new instance can validate straight away.
        /// </summary>
        public Validate()
        {
            Regels_Init();
        }

        /// <summary>
        /// Reshapes a value to its picture for output. X pictures and the L picture return the
        /// value as is. The other digit pictures are parsed and rewritten; there is no catch here,
        /// so text that does not parse throws FormatException or OverflowException to the caller. A
        /// picture that begins with any other character yields an empty string.
        /// </summary>
        public string Format(string value, string ruleName)
        {
            string result = "";
            if (!Rules.ContainsKey(ruleName))
            {
                return value;
            }

            // Null and empty values leave here, so the parsing below never sees them, and an
            // optional numeric field stays empty instead of becoming 0.
            if(value == null || value == "")
            {
                return value;
            }

            // Only the first character of the picture chooses the branch. "9(9) (in centen)" and
            // "9(4)'.'9(2)" both start with 9 and are told apart inside the 9 branch.
            switch (Rules[ruleName].Format.Substring(0, 1))
            {
                case "X":
                    result = value;
                    break;
                case "9":
                    // The L picture is kept verbatim, because numeric parsing would throw on the
                    // letter; IsFormat_9_L checks its shape instead.
                    if(Rules[ruleName].Format.Contains("L"))
                    {
                        result = value;
                    }
                    else
                    {
                        if (Rules[ruleName].Format.Contains("."))
                        {
                            // For "9(4)'.'9(2)", the text after "'.'" is "9(2)". The next line
                            // extracts "2", so 12.5 becomes "12,50".
                            string decimaleLengte = Rules[ruleName].Format.Substring(Rules[ruleName].Format.IndexOf("'.'") + 3);
                            decimaleLengte = decimaleLengte.Substring(decimaleLengte.IndexOf('(') + 1, decimaleLengte.IndexOf(')') - 2);
                            // The dot is turned into a comma before parsing with the current
                            // culture, and the result keeps the culture's comma, as the checks
                            // expect; ToXML writes it with a point.
                            double newValue = Convert.ToDouble(value.Replace('.', ','));
                            result = newValue.ToString("0." + new string('0', Convert.ToInt32(decimaleLengte)));

                        }
                        else if (Rules[ruleName].Format.Contains("(in centen)"))
                        {

                            // Commas and points are both mapped to the current culture's decimal
                            // separator, so "12,34" and "12.34" both parse as twelve point three
                            // four under any culture.
                            value = value.Replace(',', Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            value = value.Replace('.', Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));

                            // Multiplying by 100 can give a binary value just below the whole
                            // number, such as 1233.9999 for 12.34. Convert.ToInt64 rounds to the
                            // nearest integer rather than cutting, so the result is "1234".
                            double tmp = Convert.ToDouble(value);
                            tmp = tmp * 100;
                            Int64 val = Convert.ToInt64(tmp);

                            result = val.ToString();
                        }
                        else if (value.IndexOf(',') > -1)
                        {
                            value = value.Substring(0, value.IndexOf(','));
                            result = Convert.ToInt64(value).ToString();
                        }
                        else if (value.IndexOf('.') > -1)
                        {
                            value = value.Substring(0, value.IndexOf('.'));
                            result = Convert.ToInt64(value).ToString();
                        }
                        else
                        {
                            result = Convert.ToInt64(value).ToString();
                        }
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Validates one value against the rule for an element path.
        /// "Zending.Werkgever(2).Persoon(5).BSN" gives the group "Persoon(5)", which is stripped to
        /// "Persoon", and the key "Persoon.BSN". Each later stage runs only if the earlier ones
        /// passed, so a bad value logs only the messages of the first stage that fails.
        /// </summary>
        public bool IsValid(string value, string elementName)
        {
            bool result = false;
            string[] pathSegments = elementName.Split('.');
            // The path needs at least two segments. With only one, the index becomes -1 and the
            // array access throws; nothing in this method catches it.
            string groupName = pathSegments[pathSegments.GetUpperBound(0) - 1];


            // Removing the "(n)" index lets every repeated occurrence of a group share one rule.
            if (groupName.IndexOf('(') > 0)
            {
                groupName = groupName.Substring(0, groupName.IndexOf('('));
            }

            string fieldName = pathSegments[pathSegments.GetUpperBound(0)];
            string ruleName = groupName + "." + fieldName;

            // Because of this order, an obligatory empty value stops with a single "is verplicht"
            // message instead of a string of picture messages. The named checks that convert to
            // integers only see values that already passed the digit picture.
            if (IsObligatoryAndFilled(value, elementName, ruleName))
            {
                if (IsFormat(value, elementName, ruleName))
                {
                    if (IsControle(elementName, ruleName, value))
                    {
                        result = true;
                    }
                }
            }

           return result; 
        }

        /// <summary>
        /// Use to check the checks witch has more than one value in. For example dates
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public bool IsValid(string elementName, string[] values)
        {
            // Builds the rule key the same way as the single-value overload, but skips the
            // obligatory and picture stages and runs only the multi-value check. A gate suffix on
            // the last segment stays part of the key, and the order of values depends on the check
            // chosen in the array IsControle.
            bool result = false;

            string[] pathSegments = elementName.Split('.');
            string groupName = pathSegments[pathSegments.GetUpperBound(0) - 1];


            if (groupName.IndexOf('(') > 0)
            {
                groupName = groupName.Substring(0, groupName.IndexOf('('));
            }

            string fieldName = pathSegments[pathSegments.GetUpperBound(0)];
            string ruleName = groupName + "." + fieldName;

            if (IsControle(elementName, ruleName, values))
            {
                result = true;
            }

            return result; 
        }

        #region IsObligatoryAndFilled
        /// <summary>
        /// Checks if an element is obligatory and filled
        /// </summary>
        /// <param name="value"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        private bool IsObligatoryAndFilled(string value, string elementName, string ruleName)
        {
            // Only obligatory rules can fail here. A null value throws at value.Length, which the
            // catch logs as an exception and reports as false. For a non-obligatory rule, null
            // passes because Length is never read.
            bool result = true;
            try
            {
                if (!Rules.ContainsKey(ruleName))
                {
                    return result;
                }

                if (Rules[ruleName].Verplicht)
                {
                    result = (value.Length > 0);

                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": is verplicht maar is niet gevuld");
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsObligatoryAndFilled" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }
        #endregion

        #region IsFormat
        /// <summary>
        /// A non-obligatory empty value skips the picture entirely, since an empty string would
        /// fail IsNum in every 9 picture. Otherwise the first picture character selects the text
        /// checker or the digit checker. Any other first character logs that no format is defined
        /// and fails.
        /// </summary>
        private bool IsFormat(string value, string elementName, string ruleName)
        {
            if (!Rules.ContainsKey(ruleName))
            {
                return true;
            }

            if (!Rules[ruleName].Verplicht && value == "")
            {
                return true;
            }

            switch (Rules[ruleName].Format.Substring(0, 1))
            {
                case "X":
                    return IsFormat_X(value, Rules[ruleName].Format, elementName);
                case "9":
                    return IsFormat_9(value, Rules[ruleName].Format, elementName);

            }

            Log.Messages.Add("Voor het veld " + elementName + " is geen Format gedefineerd");
            return false;

        }

        /// <summary>
        /// Text pictures limit only length; any characters are accepted. MaxLength returns the
        /// smaller of the limit and the actual length, so the comparison holds exactly when the
        /// length is within the limit. With "X(5)" and seven characters, it becomes 7 &lt;= 5,
        /// which is false.
        /// </summary>
        private bool IsFormat_X(string value, string format, string elementName)
        {
            try
            {
                bool result = true;
                result = (value.Length <= MaxLength(value.Length, format));
                if (!result)
                {
                    Log.Messages.Add(elementName + ": de waarde (" + value + ") bestaat uit meer karakters dan toegestaan (" + MaxLength(value.Length, format) + ")");
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsFormat_X" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }


        }

        private bool IsFormat_9(string value, string format, string elementName)
        {
            try
            {

                // A literal L in the picture is tested before the point. A "(in centen)" picture
                // has neither, so it ends up in the whole-number checker.
                if (format.Contains("L"))
                {
                    return IsFormat_9_L(value, format, elementName);
                }
                else if (format.Contains("."))
                {
                    /// Er is een decimaal getal verwacht
                    return IsFormat_9_DecimalNumber(value, format, elementName);
                }
                else
                {
                    /// Er is een geheel getal verwacht
                    return IsFormat_9_NoneDecimalNumber(value, format, elementName);
                }
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsFormat_9" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Unlike IsValid's stages, every sub-check here runs and is ANDed into valid, so one value
        /// can log several messages. Quotes are removed and both picture and value are split on L.
        /// "9(9)'L'9(2)" becomes "9(9)" and "9(2)", and "123456789L01" becomes "123456789" and
        /// "01", which pass with 9 &lt;= 9 and 2 &lt;= 2.
        /// </summary>
        private bool IsFormat_9_L(string value, string format, string elementName)
        {
            try
            {
                bool result = true;
                bool valid = true;

                #region Controle op amounts van voor en achter de L

                string[] formatvalue = (format.Replace("'", "")).Split('L');
                string[] valueArray = value.Split('L');

                // Without an L the part checks are skipped, because valueArray would hold only one
                // entry. If the value holds more than one L, only the first two parts are checked.
                result = (value.IndexOf("L") > -1);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": bevat geen 'L', dit is bij dit type veld verplicht (waarde=" + value + ")");
                }
                valid = valid && result;

                if (result)
                {
                    // IsNum parses with the current culture, so it is the separate comma-and-point
                    // test below that rejects a separator inside a part.
                    result = IsNum(valueArray[0]);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": is een nummeriek veld (waarde=" + valueArray[0] + ")");
                    }
                    valid = valid && result;

                    result = (valueArray[0].IndexOf(",") == -1) && (valueArray[0].IndexOf(".") == -1);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": mag geen punt of kommma bevatten (waarde=" + valueArray[0] + ")");
                    }
                    valid = valid && result;

                    // Each part is held to its own digit count from the matching picture part:
                    // nine before the L and two after it.
                    result = valueArray[0].Length <= MaxLength(valueArray[0].Length, formatvalue[0]);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": het getal (" + formatvalue[0] + ") voor de letter 'L' bestaat uit meer cijfers dan is toegestaan (" + MaxLength(valueArray[0].Length, formatvalue[0]) + ")");
                    }
                    valid = valid && result;



                    result = IsNum(valueArray[1]);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": is een nummeriek veld (waarde=" + valueArray[1] + ")");
                    }
                    valid = valid && result;

                    result = (valueArray[1].IndexOf(",") == -1) && (valueArray[1].IndexOf(".") == -1);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": mag geen punt of kommma bevatten (waarde=" + valueArray[1] + ")");
                    }
                    valid = valid && result;

                    result = valueArray[1].Length <= MaxLength(valueArray[1].Length, formatvalue[1]);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": het getal (" + formatvalue[1] + ") na de letter 'L' bestaat uit meer cijfers dan is toegestaan (" + MaxLength(valueArray[1].Length, formatvalue[1]) + ")");
                    }
                    valid = valid && result;
                } 
                #endregion

                return valid;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsFormat_9_L" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// The picture is split on the point, but the value is split on the comma, so the value
        /// must use a comma as decimal separator. "1234,50" passes. "12.5" fails both the no-point
        /// check and the must-have-comma check, and logs two messages.
        /// </summary>
        private bool IsFormat_9_DecimalNumber(string value, string format, string elementName)
        {
            try
            {
                bool result = true;
                bool valid = true;

                #region Controle op afgekapt waarden voor en achter de punt
                string[] formatvalue = (format.Replace("'", "")).Split('.');
                string[] valueArray = value.Split(',');

                result = (value.IndexOf(".") == -1);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": mag geen punt bevatten, decimalen moet met komma gescheiden worden (waarde=" + value + ")");
                }
                valid = valid && result;

                result = IsNum(value);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": is een nummeriek veld (waarde=" + value + ")");
                }
                valid = valid && result;

                result = (value.IndexOf(",") > -1);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": bevat geen decimalen, vul .0 in als er geen decimale waarde is (waarde=" + value + ")");
                }
                valid = valid && result;

                // The part lengths are compared only when a comma exists, because valueArray[1]
                // would be missing otherwise. "12345,5" fails the whole-part limit of four, and
                // "12,505" fails the two-decimal limit.
                if (result)
                {
                    result = valueArray[0].Length <= MaxLength(valueArray[0].Length, formatvalue[0]);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": het getal (" + formatvalue[0] + ") voor de decimalen bestaat uit meer cijfers dan is toegestaan (" + MaxLength(valueArray[0].Length, formatvalue[0]) + ")");
                    }
                    valid = valid && result;

                    result = valueArray[1].Length <= MaxLength(valueArray[1].Length, formatvalue[1]);
                    if (!result)
                    {
                        Log.Messages.Add(elementName + ": het getal (" + formatvalue[1] + ") bevat meer decimalen dan is toegestaan (" + MaxLength(valueArray[1].Length, formatvalue[1]) + ")");
                    }
                    valid = valid && result;
                } 
                #endregion

                return valid;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsFormat_9_DecimalNumber" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }

        /// <summary>
        /// Three checks run and each failure is logged: numeric per IsNum, no comma or point, and
        /// at most the digit count of the picture's first "(n)". For "9(4)", "12345" fails only the
        /// length check.
        /// </summary>
        private bool IsFormat_9_NoneDecimalNumber(string value, string format, string elementName)
        {
            try
            {
                bool result = true;
                bool valid = true;

                result = IsNum(value);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": is een nummeriek veld (waarde=" + value + ")");
                }
                valid = valid && result;

                result = (value.IndexOf(".") == -1) && (value.IndexOf(",") == -1);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": mag geen punt of komma bevatten gezien het een geheel getal moet zijn (waarde=" + value + ")");
                }
                valid = valid && result;

                result = value.Length <= MaxLength(value.Length, format);
                if (!result)
                {
                    Log.Messages.Add(elementName + ": het getal (" + value + ") bestaat uit meer cijfers dan is toegestaan (" + MaxLength(value.Length, format) + ")");
                }
                valid = valid && result;

                return valid;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsFormat_9_NoneDecimalNumber" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }
        #endregion

        #region IsControle
        /// <summary>
        /// Runs the named check of a rule on one value. Any exception is logged and turns into
        /// false, for example Convert.ToInt32 on text that is not digits, or IsUUMM on a value that
        /// is too short. An unknown key passes without a check.
        /// </summary>
        private bool IsControle(string elementName, string ruleName, string value)
        {
            bool result = false;
            try
            {
                if (!Rules.ContainsKey(ruleName))
                {
                    return true;
                }

                Enums.Controle controle = Rules[ruleName].Controle;

                switch (controle)
                {
                    case Enums.Controle.Geen:
                        result = true;
                        break;
                    #region Poortcontroles
                    // TypeZending passes only when the value is a key of the TypeZending table and
                    // also equals "P". A table value other than "P" is turned down in the second
                    // step, and each rejected value logs 1050 once.
                    case Enums.Controle.Poortcontrole_TypeZending:
                        result = CodeProperty.TypeZending.ContainsKey(value);
                        // This fallback, repeated in most cases below, turns a failed test into a
                        // pass only for an empty value on a non-obligatory rule. Obligatory rules
                        // never get this pass.
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("Poortcontrole:1050 (" + value + ")"); }
                        if (result && value != "P")
                        {
                            result = false;
                            if (!result) { Log.Messages.Add("Poortcontrole:1050 (" + value + ")"); }
                        }
                        break;

                    #region Aansluitingsnummer
                    case Enums.Controle.ValidatieControle_Aansluitnummer:
                        // Passes only a value of exactly nine characters, independent of the
                        // rule's picture; IsFormat checks the picture length separately.
                        result = (value.Length == 9);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("Poortcontrole:1068 (" + value + ")"); }
                        break;
                    #endregion

                    case Enums.Controle.Poortcontrole_Rekeningnummer:
                        // IsAccountNumber needs nine or ten digits, so an empty optional account
                        // number passes only through the fallback.
                        result = IsAccountNumber(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("Poortcontrole:1225 (" + value + ")"); }
                        break;

                    #region Burgerservicenummer
                    case Enums.Controle.Poortcontrole_BSN:
                        result = IsBSN(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        // The log line names the person through Subtract, which reads the index
                        // after "Persoon(" in the path.
                        if (!result) { Log.Messages.Add("Poortcontrole:1240 (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;
                    #endregion

                    #region Poortcontroles 3060/2081/2007
                    case Enums.Controle.Poortcontrole_CaoAfwBestaat:
                    case Enums.Controle.Poortcontrole_CaoAlgemeenBestaat:
                    case Enums.Controle.LijstControle_Cao:
                        // The empty test comes first, so Convert.ToInt32 never sees an empty
                        // string. The table is keyed by integer, so "05" and "5" find the same
                        // entry. All three CAO control names share this lookup.
                        result = (value == "") ? false : CodeProperty.CAO.ContainsKey(Convert.ToInt32(value));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("Poortcontrole:2007, 2081, 3060 (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;
                    #endregion

                    case Enums.Controle.LijstControle_Beroep:
                        // The same integer-keyed lookup as the CAO case, against the Beroep table.
                        result = (value == "") ? false : CodeProperty.Beroep.ContainsKey(Convert.ToInt32(value));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("Poortcontrole:2096 (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    #region Lijstcontroles
                    case Enums.Controle.ValidatieControle_Opdrachtgever:
                        // Opdrachtgever also uses integer keys; its log line does not call
                        // Subtract, as the field lies outside Persoon.
                        result = (value == "") ? false : CodeProperty.Opdrachtgever.ContainsKey(Convert.ToInt32(value));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("Poortcontrole:6029 (" + value + ")"); }
                        break;

                    case Enums.Controle.LijstControle_AardArbeidsverhouding:
                        result = (value == "") ? false : CodeProperty.AardArbeidsverhouding.ContainsKey(Convert.ToInt32(value));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:AardArbeidsverhouding (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;


                    case Enums.Controle.LijstControle_BurgelijkeStaat:
                        result = (value == "") ? false : CodeProperty.BurgerlijkeStaat.ContainsKey(Convert.ToInt32(value));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:BurgerlijkeStaat (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    case Enums.Controle.LijstControle_Geslacht:
                        result = (value == "") ? false : CodeProperty.Geslacht.ContainsKey(Convert.ToInt32(value));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:Geslacht (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    case Enums.Controle.LijstControle_InvloedVerzekeringsplicht:
                        // These tables are looked up by the string itself, without numeric
                        // conversion, so "05" and "5" are different keys here.
                        result = CodeProperty.InvloedVerzekeringsplicht.ContainsKey(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:InvloedVerzekeringsplicht (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    case Enums.Controle.LijstControle_LandenTabel:
                        result = CodeProperty.LandenCode.ContainsKey(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:LandenCode (" + value + ")"); }
                        break;

                    case Enums.Controle.LijstControle_SoortRegel:
                        result = CodeProperty.SoortRegel.ContainsKey(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:SoortRegel (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    case Enums.Controle.ValidatieControle_Soortzending:
                        result = CodeProperty.SoortZending.ContainsKey(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:SoortZending (" + value + ")"); }
                        break;

                    case Enums.Controle.ValidatieControle_Valuta:
                        result = CodeProperty.ValutaCode.ContainsKey(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("LijstControle:ValutaCode (" + value + ")"); }
                        break;

                    case Enums.Controle.LijstControle_FondsenTabel:
                        // The rule key picks which column of the funds table is searched. A rule
                        // with this control under any other key leaves result false and logs
                        // nothing.
                        switch (ruleName)
                        {
                            case "Premie.CodeFonds":
                                result = CodeProperty.FondsenTabel.ContainsKey(value, Enums.FondsenTabelVelden.CodeFonds);
                                if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                                if (!result) { Log.Messages.Add("LijstControle:CodeFonds (" + value + ") " + Subtract(elementName, "Persoon")); }
                                break;
                            case "Premie.CodeDeelfonds":
                                result = CodeProperty.FondsenTabel.ContainsKey(value, Enums.FondsenTabelVelden.CodeDeelfonds);
                                if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                                if (!result) { Log.Messages.Add("LijstControle:CodeDeelfonds (" + value + ") " + Subtract(elementName, "Persoon")); }
                                break;
                            case "Premie.NaamDeelfonds":
                                result = CodeProperty.FondsenTabel.ContainsKey(value, Enums.FondsenTabelVelden.NaamDeelfonds);
                                if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                                if (!result) { Log.Messages.Add("LijstControle:NaamDeelfonds (" + value + ") " + Subtract(elementName, "Persoon")); }
                                break;
                        }

                        break;
                    #endregion


                    #region Validatiecontroles
                    case Enums.Controle.ValidatieControle_Email:
                        result = IsEmail(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:Email (" + value + ")"); }
                        break;

                    case Enums.Controle.ValideDatum_DDMMEEJJ:
                        // Adds a calendar test to the eight-digit picture: day and month must form
                        // a real date, so day 31 in month 02 fails.
                        result = IsDDMMEEJJ(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:BegindatumLTV (" + value + ")"); }
                        break;

                    case Enums.Controle.ValidatieControle_Huisnummer:
                        // Only the exact text "0" is rejected; "00" or "0A" pass this check.
                        result = (value != "0");
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:Huisnummer"); }
                        break;


                    case Enums.Controle.ValidatieControle_Loonheffingennummer:
                        // Runs the BSN weighted-sum test on the digits before the L. On the
                        // IsValid path, IsFormat_9_L has already required an L. Without one,
                        // Substring(0, -1) throws and the catch returns false.
                        result = IsBSN(value.Substring(0, value.IndexOf('L')));
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:Loonheffingennummer (" + value + ")"); }
                        break;

                    case Enums.Controle.ValidatieControle_IllegalChars:
                        // Passes when IndexOfMulti returns -1 for the rule's UnlawfulChars, which
                        // are point and comma for PartnerGeslachtsnaam.
                        result = (value.IndexOfMulti(Rules[ruleName].UnlawfulChars) == -1) ? true : false;
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:PartnerGeslachtsnaam (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    case Enums.Controle.ValidatieControle_Postcode:
                        result = IsPostcode(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:Postcode: is geen geldige postcode (" + value + ")"); }
                        break;

                    case Enums.Controle.ValidatieControle_UUMM:
                        result = IsUUMM(value);
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:UUMM (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    case Enums.Controle.ValidatieControle_Voorletters:
                        // The same test as IllegalChars, here with the comma, point and space set
                        // on Voorletters.
                        result = (value.IndexOfMulti(Rules[ruleName].UnlawfulChars) == -1) ? true : false;
                        if (!result) { result = (Rules[ruleName].Verplicht) ? false : (value == "" ? true : false); }
                        if (!result) { Log.Messages.Add("ValidatieControle:Voorletters (" + value + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    // A control this overload does not handle passes, but logs that it cannot be
                    // run. This also happens when a gate key with a multi-value control reaches
                    // the single-value path.
                    default:
                        result = true;
                        Log.Messages.Add(elementName + ": heeft een controle genaamd " + Rules[ruleName].Controle + ", deze controle bestaat niet en kan dus niet uitgevoerd worden");
                        break;
                        #endregion
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsControle(" + Rules[ruleName].Controle + ")" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }
        /// <summary>
        /// Runs checks that compare several values of one record, and the caller must pass the
        /// values in the order each case reads them. A missing entry throws
        /// IndexOutOfRangeException and text that does not parse throws on conversion; both are
        /// logged and give false.
        /// </summary>
        private bool IsControle(string elementName, string ruleName, string[] values)
        {
            bool result = false;
            try
            {
                if (!Rules.ContainsKey(ruleName))
                {
                    return true;
                }

                Enums.Controle controle = Rules[ruleName].Controle;

                switch (controle)
                {
                    #region Validatiecontroles
                    // values[0] is an amount and values[1] a whole number of hours, and an empty
                    // entry counts as 0. A positive amount needs positive hours and a zero amount
                    // needs zero hours: (100, 5) and (0, 0) pass, while (0, 3), (100, 0) and any
                    // negative amount fail.
                    case Enums.Controle.Poortcontrole_3:
                        double bedrag = 0;
                        int uitbetaaldeuren = 0;

                        if (values[0] != "") { bedrag = Convert.ToDouble(values[0].Replace('.', ',')); }
                        if (values[1] != "") { uitbetaaldeuren = Convert.ToInt32(values[1]); }
                        result = (bedrag > 0) ? (uitbetaaldeuren > 0 ? true : false) : (bedrag == 0 && uitbetaaldeuren == 0) ? true : false;
                        if (!result) { Log.Messages.Add("Poortcontrole:2001 (" + values[0] + " - " + values[1] + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    // values[0] is a day count, and values[1] and values[2] are the begin and end
                    // dates, each as two day, two month and four year digits. The period is
                    // counted inclusively. A begin on day 1 and an end on day 31 of one month give
                    // 30 + 1 = 31 days, so 31 passes and 32 fails.
                    case Enums.Controle.Poortcontrole_MaximumDagen:
                        int dagen = Convert.ToInt32(values[0]);
                        int DDBD = Convert.ToInt32(values[1].Substring(0, 2));
                        int MMBD = Convert.ToInt32(values[1].Substring(2, 2));
                        int YYYY = Convert.ToInt32(values[1].Substring(4, 4));
                        DateTime dteBD = new DateTime(YYYY, MMBD, DDBD);

                        int DDED = Convert.ToInt32(values[2].Substring(0, 2));
                        int MMED = Convert.ToInt32(values[2].Substring(2, 2));
                        int YYYYE = Convert.ToInt32(values[2].Substring(4, 4));
                        DateTime dteED = new DateTime(YYYYE, MMED, DDED);

                        TimeSpan df = dteED - dteBD;
                        result = (dagen <= (df.Days + 1));
                        if (!result) { Log.Messages.Add("Poortcontrole:2003 (" + dagen + " - " + (df.Days + 1) + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    #region DATUM-UIT-DIENST
                    // values[0] is the leaving date and values[1] the start date. An invalid
                    // leaving date passes only when it is empty and the rule is non-obligatory,
                    // which the [Gate2080] rule is. Otherwise the start date must also be a valid
                    // date, and the leaving date must be on or after it, with the same day
                    // allowed.
                    case Enums.Controle.Poortcontrole_DatumUitDienstAfterDatumInDienst:
                        #region Datum checks
                        result = IsDDMMEEJJ(values[0]);
                        if (!result)
                        {
                            result = (Rules[ruleName].Verplicht) ? false : (values[0] == "" ? true : false);
                        }
                        else
                        {
                            result = IsDDMMEEJJ(values[1]);
                            if (result)
                            {
                                int DDUD = Convert.ToInt32(values[0].Substring(0, 2));
                                int MMUD = Convert.ToInt32(values[0].Substring(2, 2));
                                int YYYYUD = Convert.ToInt32(values[0].Substring(4, 4));
                                DateTime dteUD = new DateTime(YYYYUD, MMUD, DDUD);

                                int DDID = Convert.ToInt32(values[1].Substring(0, 2));
                                int MMID = Convert.ToInt32(values[1].Substring(2, 2));
                                int YYYYID = Convert.ToInt32(values[1].Substring(4, 4));
                                DateTime dteID = new DateTime(YYYYID, MMID, DDID);

                                result = (dteUD >= dteID);
                            }
                        } 
                        #endregion

                        if (!result) { Log.Messages.Add("Poortcontrole:2080 (" + values[0] + " - " + values[1] + ") " + Subtract(elementName, "Persoon")); }
                        break;
                    #endregion

                    // The conversion results are discarded. A value that does not convert throws
                    // and the catch returns false; when both convert, the check passes.
                    case Enums.Controle.Poortcontrole_AantalDagenWFSV:
                        Convert.ToInt32(values[0]);
                        Convert.ToDouble(values[1]);

                        result = true;
                        if (!result) { Log.Messages.Add("Poortcontrole:2097 (" + values[0] + " - " + values[1] + ") " + Subtract(elementName, "Persoon")); }
                        break;

                    #endregion
                    default:
                        result = true;
                        Log.Messages.Add(elementName + ": heeft een controle genaamd " + Rules[ruleName].Controle + ", deze controle bestaat niet en kan dus niet uitgevoerd worden");
                        break;
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Exceptions.Add(e.Message + ", " + e.Source + ", Validate.Validate:IsControle(" + Rules[ruleName].Controle + ")" + "\t");
                if (Log.StackTrace) { Log.Exceptions.Add(e.StackTrace + "\t"); }
                return false;
            }
        }
        #endregion

        #region MaxLength
        /// <summary>
        /// Returns the smaller of the picture's first "(n)" and valueLength, or valueLength when
        /// there are no parentheses. Callers test length &lt;= MaxLength to check the limit, and
        /// Truncate uses the result as a cut length. The length IndexOf(')') - 2 equals the digit
        /// count only while "(" sits at index 1, as in every picture in Rules: "X(100)" gives start
        /// 2 and length 5 - 2 = 3, which reads "100".
        /// </summary>
        private int MaxLength(int valueLength, string format)
        {
            if (format.IndexOf('(') > -1 && format.IndexOf(')') > -1)
            {
                int limit = Convert.ToInt32(format.Substring(format.IndexOf('(') + 1, format.IndexOf(')') - 2));
                return (limit < valueLength) ? limit : valueLength;
            }
            else
            {
                return valueLength;
            }
        }
        #endregion

        #region Remove_UnlawfulChars
        /// <summary>
        /// Passes the rule's UnlawfulChars to the ReplaceMulti extension. Unlike Format and
        /// Truncate, it does not test the key first, so an unknown rule name throws
        /// KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public string Remove_UnlawfulChars(string value, string ruleName)
        {
            return value.ReplaceMulti(Rules[ruleName].UnlawfulChars);
        }
        #endregion

        #region Subtract
        /// <summary>
        /// Returns the text after itemName plus one character, up to the next ")". For
        /// "Zending.Werkgever(1).Persoon(3).BSN" and "Persoon", it skips "Persoon(" and returns
        /// "3". If no ")" follows, Substring throws, and in IsControle the catch then returns
        /// false.
        /// </summary>
        private string Subtract(string value, string itemName)
        {
            string result = value.Substring(value.IndexOf(itemName) + itemName.Length + 1);
            result = result.Substring(0, result.IndexOf(')'));

            return result;
        }
        #endregion

        #region Truncate
        /// <summary>
        /// Truncates a value when it is not get fit in the defined format.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ruleName"></param>
        /// <returns></returns>
        public string Truncate(string value, string ruleName, bool remove_UnlawfulChars)
        {
            // Unknown keys pass unchanged. The optional removal runs before the cut, so the length
            // limit applies to the value as ReplaceMulti returns it. Single-part pictures keep
            // only the leftmost n characters.
            if (!Rules.ContainsKey(ruleName))
            {
                return value;
            }

            if (remove_UnlawfulChars)
            {
                value = Remove_UnlawfulChars(value, ruleName);
            }

            // MaxLength reads only the first "(n)": a picture of more parts (an L, decimals or
            // "(in centen)") would lose its suffix or decimals, so such a value is left whole.
            if (Rules[ruleName].Format.IndexOf('(') != Rules[ruleName].Format.LastIndexOf('('))
            {
                return value;
            }

            // For "Persoon.Naam" with "X(30)", a 35-character name returns its first 30
            // characters. A shorter value comes back whole, because MaxLength never exceeds the
            // value's length.
            return value.Substring(0, MaxLength(value.Length, Rules[ruleName].Format));
        }
        #endregion
        #endregion

        #region Validaties
        /// <summary>
        /// Checks the account number
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool IsAccountNumber(string Value)
        {
            // Ten-position weighted sum: weights run from 10 down to 1 starting at the first
            // digit, and the sum must be a multiple of 11. "1000000001" gives 1 x 10 + 1 x 1 = 11
            // and passes. Non-numeric text and lengths other than nine or ten fail before the
            // loop.
            int digit = 0;
            int weight = 10; // Weight of the first digit
            int weightedSum = 0; // Sum of all multiplications, this value has to be divisible by 11

            if (!IsNum(Value))
            {
                return false;
            }

            if (Value.Length != 9 && Value.Length != 10)
            {
                return false;
            }

            // A nine-digit value is padded with one leading zero so the same ten-weight loop
            // applies; its first digit then gets weight 9.
            if (Value.Length == 9)
            {
                Value = String.Format("{0:0000000000}", Convert.ToInt32(Value));
            }

            // fill array
            for (int i = 0; i < 10; i++)
            {
                digit = Convert.ToInt32(Value.Substring(i, 1));
                weightedSum += (digit * weight);
                weight -= 1;
            }

            return ((weightedSum % 11) == 0);
        }

        /// <summary>
        /// Checks the burgerservicenummer
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool IsBSN(string Value)
        {
            // Eleven test over nine digits. The first eight digits get weights 9 down to 2, and
            // their sum modulo 11 must equal the ninth digit. "100000009" gives 1 x 9 = 9,
            // remainder 9, which matches the last digit. A remainder of 10 can never match a
            // single digit.
            int digit = 0;
            int weight = 9; // Weight of the first digit
            int weightedSum = 0; // Sum of all multiplications, this value has to be divisible by 11
            if (!IsNum(Value))
            {
                return false;
            }

            // int.Parse followed by "D9" restores leading zeros lost in parsing, so "12345678" is
            // tested as "012345678". More than nine digits fails the length test, and a value
            // beyond the int range throws to the caller.
            Value = int.Parse(Value).ToString("D9"); // fill with leading 0
            if (Value.Length != 9)
            {
                return false;
            }

            // fill array
            for (int i = 0; i < 8; i++)
            {
                digit = Convert.ToInt32(Value.Substring(i, 1));
                weightedSum += digit * weight;
                weight -= 1;
            }

            return ((weightedSum % 11) == Convert.ToInt32(Value.Substring(8, 1)));
        }

        /// <summary>
        /// Controls the date based on the Value format en the format in the arrayfield
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool IsDDMMEEJJ(string Value)
        {
            // Reads two day digits, two month digits and four year digits and lets the DateTime
            // constructor decide, so month 13 or day 31 in month 02 gives false. Empty text gives
            // false at the length guard. Only the constructor sits inside the try: six or seven
            // characters make Substring(4, 4) throw, and non-digit text makes Convert.ToInt32
            // throw, with both exceptions reaching the caller's catch.
            bool result = false;

            if (Value.Length < 6)
            {
                return false;
            }

            int DD = Convert.ToInt32(Value.Substring(0, 2));
            int MM = Convert.ToInt32(Value.Substring(2, 2));
            int YYYY = Convert.ToInt32(Value.Substring(4, 4));

            try
            {
                DateTime dt = new DateTime(YYYY, MM, DD);
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Checks the emailadres
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool IsEmail(string Value)
        {
            // Null gives false. Before the @, the pattern allows letters, digits, "-", "." and
            // "_", possibly none at all. After it come domain labels of letters, digits, "-" and
            // ".", then a final point and a top-level name from the list built below.
            if (Value == null)
            {
                return false;
            }

            StringBuilder strTLDs = new StringBuilder();

            strTLDs.Append("aero|asia|biz|cat|com|coop|edu|gov|info|int|jobs|mil|mobi|museum|name|net|org|pro|tel|travel|");
            strTLDs.Append("ac|ad|ae|af|ag|ai|al|am|an|ao|aq|ar|as|at|au|aw|ax|az|");
            strTLDs.Append("ba|bb|bd|be|bf|bg|bh|bi|bj|bm|bn|bo|br|bs|bt|bv|bw|by|bz|");
            strTLDs.Append("ca|cc|cd|cf|cg|ch|ci|ck|cl|cm|cn|co|cr|cu|cv|cx|cy|cz|");
            strTLDs.Append("de|dj|dk|dm|do|dz|");
            strTLDs.Append("ec|ee|eg|er|es|et|eu|");
            strTLDs.Append("fi|fj|fk|fm|fo|fr|");
            strTLDs.Append("ga|gb|gd|ge|gf|gg|gh|gi|gl|gm|gn|gp|gq|gr|gs|gt|gu|gw|gy|");
            strTLDs.Append("hk|hm|hn|hr|ht|hu|");
            strTLDs.Append("id|ie|il|im|in|io|iq|ir|is|it|");
            strTLDs.Append("je|jm|jo|jp|");
            strTLDs.Append("ke|kg|kh|ki|km|kn|kp|kr|kw|ky|kz|");
            strTLDs.Append("la|lb|lc|li|lk|lr|ls|lt|lu|lv|ly|");
            strTLDs.Append("ma|mc|md|me|mg|mh|mk|ml|mm|mn|mo|mp|mq|mr|ms|mt|mu|mv|mw|mx|my|mz|");
            strTLDs.Append("na|nc|ne|nf|ng|ni|nl|no|np|nr|nu|nz|");
            strTLDs.Append("om|");
            strTLDs.Append("pa|pe|pf|pg|ph|pk|pl|pm|pn|pr|ps|pt|pw|py|");
            strTLDs.Append("qa|");
            strTLDs.Append("re|ro|rs|ru|rw|");
            strTLDs.Append("sa|sb|sc|sd|se|sg|sh|si|sj|sk|sl|sm|sn|so|sr|st|su|sv|sy|sz|");
            strTLDs.Append("tc|td|tf|tg|th|tj|tk|tl|tm|tn|to|tp|tr|tt|tv|tw|tz|");
            strTLDs.Append("ua|ug|uk|us|uy|uz|");
            strTLDs.Append("va|vc|ve|vg|vi|vn|vu|");
            strTLDs.Append("wf|ws|");
            strTLDs.Append("ye|yt|yu|");
            strTLDs.Append("za|zm|zw|");

            return Regex.IsMatch(Value, @"^[-.a-zA-Z0-9_]*@[-.a-zA-Z0-9]+(\.[-.a-zA-Z0-9]+)*\.(" + strTLDs.ToString() + @"[a-zA-Z]{2})$", RegexOptions.IgnorePatternWhitespace);
        }

        /// <summary>
        /// Checks if the given value is an existing number
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool IsNum(string Value)
        {
            // Uses double.TryParse with the current culture and its default number styles, so null
            // or empty text gives false.
            double num;
            return double.TryParse(Value, out num);
        }

        /// <summary>
        /// Checks the postcode
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool IsPostcode(string Value)
        {
            if (Value == null)
            {
                return false;
            }

            // Four digits, at most one whitespace character, then two letters in either case.
            // "1234AB" and "1234 ab" pass, while "1234  AB" with two spaces fails.
            return System.Text.RegularExpressions.Regex.IsMatch(Value, @"^\d{4}\s{0,1}[a-zA-Z]{2}$");
        }

        /// <summary>
        /// Checks if the value is in de format UUMM
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsUUMM(string value)
        {
            if (value == null)
            {
                return false;
            }

            // Reads the first two characters as hours and the next two as minutes, which must be
            // 00 to 59. Characters after the fourth are ignored. A value shorter than four
            // characters makes Substring throw, and the caller's catch turns that into false.
            return (Convert.ToInt32(value.Substring(0, 2)) >= 0 && Convert.ToInt32(value.Substring(0, 2)) <= 99) && (Convert.ToInt32(value.Substring(2, 2)) >= 0 && Convert.ToInt32(value.Substring(2, 2)) <= 59);
        }
        #endregion
    }
}
