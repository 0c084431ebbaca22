/*
 * Provides fixed lookup tables of codes and their Dutch descriptions, each built as its own
 * subclass of Dictionary. Each constructor fills the new instance with its entries, so creating
 * the instance is the only step needed before a lookup. Tables keyed by int also store each code's
 * decimal text inside the CodeList value, while string-keyed tables repeat the same literal as key
 * and code. No state is shared between tables or instances: each construction builds a separate,
 * mutable copy. The fund table is the exception: its values are four-string structs, and it adds a
 * search over those values by a chosen field.
 */
using System.Collections.Generic;
using static Melviria.EvriroXML.Enums;
using static Melviria.EvriroXML.Structs;

namespace Melviria.EvriroXML
{
    /// <summary>
    /// The outer class has no members of its own and serves only as a naming scope for the nested
    /// tables, as in new CodeDictionary.Geslacht(); CodeList and FondsenTabelVelden are reached
    /// without qualification through the static usings above.
    /// </summary>
    public class CodeDictionary
    {
        /// <summary>
        /// Int-keyed table whose numbering has gaps: 15, 16 and 20 through 77 have no entry. A
        /// lookup of 15 through the indexer throws KeyNotFoundException, while TryGetValue returns
        /// false, so callers holding a code that has not been checked should use TryGetValue or
        /// ContainsKey.
        /// </summary>
        public class AardArbeidsverhouding : Dictionary<int, CodeList>
        {
            /// <summary>
            /// The constructor is the only place entries come from, and it runs again for every
            /// instance. Dictionary.Add throws ArgumentException on a repeated key, so adding a
            /// line whose code already exists makes the whole construction fail, not just that one
            /// lookup.
            /// </summary>
            public AardArbeidsverhouding()
            {
                // The CodeList gets the key's decimal text, so key 1 is paired with "1". The int
                // key and the text inside the value are written separately on each line and must
                // be changed together, or a lookup by key would return a value carrying a
                // different code.
                this.Add(1, new CodeList(1.ToString(), "Arbeidsovereenkomst"));
                this.Add(2, new CodeList(2.ToString(), "Aanneming van werk"));
                this.Add(3, new CodeList(3.ToString(), "Bestuur coöperatieve vereniging met werknemerszelfbestuur"));
                this.Add(4, new CodeList(4.ToString(), "Deelvisser"));
                this.Add(5, new CodeList(5.ToString(), "Dienstplichtige militair"));
                this.Add(6, new CodeList(6.ToString(), "Musical / artiest"));
                this.Add(7, new CodeList(7.ToString(), "Stagiair"));
                this.Add(8, new CodeList(8.ToString(), "Thuiswerker"));
                this.Add(9, new CodeList(9.ToString(), "Vertegenwoordiger / provisiewerker"));
                this.Add(10, new CodeList(10.ToString(), "Wet sociale werkvoorziening (WSW)"));
                this.Add(11, new CodeList(11.ToString(), "Uitzendkracht"));
                this.Add(12, new CodeList(12.ToString(), "Persoonlijke arbeid tegen beloning"));
                this.Add(13, new CodeList(13.ToString(), "Ambtenaar / ABP’er"));
                this.Add(14, new CodeList(14.ToString(), "A-Topsporter"));
                // The table jumps from 14 to 17 here. A caller that expects consecutive codes, for
                // example one filling a list by counting up from 1, would hit the missing keys 15
                // and 16.
                this.Add(17, new CodeList(17.ToString(), "Vutter"));
                this.Add(18, new CodeList(18.ToString(), "Publiekrechtelijke aanstelling"));
                this.Add(19, new CodeList(19.ToString(), "Ontslag uitkering"));
                // 78 stands alone after the run ending at 19. Because the key is an int, a caller
                // holding the text "78" must parse it before looking it up, since this table has
                // no string lookup.
                this.Add(78, new CodeList(78.ToString(), "Werk als zelfstandige"));
            }
        }

        /// <summary>
        /// Keys run from 601 to 648 and from 651 to 681, so 649 and 650 are absent. The prefix at
        /// the start of many descriptions, such as "11.01" or "AS.1", is part of the display text
        /// only. Nothing here parses it, and it is unrelated to the int key.
        /// </summary>
        public class Beroep : Dictionary<int, CodeList>
        {
            /// <summary>
            /// Builds the table by filling the instance; the same duplicate-key rule as in the
            /// other constructors applies.
            /// </summary>
            public Beroep()
            {
                // Key 601 yields a CodeList built with "601" and the description text. A lookup by
                // the prefix "11.01" finds nothing, because only the int 601 is a key.
                this.Add(601, new CodeList(601.ToString(), "11.01 WN ALG SCHOONM OH"));
                this.Add(602, new CodeList(602.ToString(), "11.02 ALLR WN ALG SCHOONM OH"));
                this.Add(603, new CodeList(603.ToString(), "11.03 WN ALG SCHOONM OH SP"));
                this.Add(604, new CodeList(604.ToString(), "11.04 ALLR WN ALG SCHOONM OH SP"));
                this.Add(605, new CodeList(605.ToString(), "12.01A GLAZENWASSER A"));
                this.Add(606, new CodeList(606.ToString(), "12.01B GLAZENWASSER B"));
                this.Add(607, new CodeList(607.ToString(), "12.02 ZELFSTANDIG GLAZENWASSER"));
                this.Add(608, new CodeList(608.ToString(), "12.03 ALLROUND GLAZENWASSER"));
                this.Add(609, new CodeList(609.ToString(), "12.04 GEVELREINIGER"));
                this.Add(610, new CodeList(610.ToString(), "12.05 ZELFSTANDIG GEVELREINIGER"));
                this.Add(611, new CodeList(611.ToString(), "12.06 ALLROUND GEVELREINIGER"));
                this.Add(612, new CodeList(612.ToString(), "13.01 WERKNEMER REINIGING INDUST"));
                this.Add(613, new CodeList(613.ToString(), "13.02 ALLR WN REINIGING INDUST"));
                this.Add(614, new CodeList(614.ToString(), "13.03 ALLR WN ASBESTVERWIJDERING"));
                this.Add(615, new CodeList(615.ToString(), "13.04 WN REINIGING-DESINFECT"));
                this.Add(616, new CodeList(616.ToString(), "13.05 WN REINIGING DG FOODINDUST"));
                this.Add(617, new CodeList(617.ToString(), "14.01 MW INBOEDELREINIGING IGK"));
                this.Add(618, new CodeList(618.ToString(), "14.02 MEDEWERKER IGK"));
                this.Add(619, new CodeList(619.ToString(), "14.03 ALLR MW INBOED REINIG IGK"));
                this.Add(620, new CodeList(620.ToString(), "14.04 ZELFSTANDIG MEDEWERKER IGK"));
                this.Add(621, new CodeList(621.ToString(), "14.05 ALLROUND MEDEWERKER IGK"));
                this.Add(622, new CodeList(622.ToString(), "15.01 WN PER SCHOONM OH TREIN"));
                this.Add(623, new CodeList(623.ToString(), "15.02 WN SCHOONM OH AUTOBUSSEN"));
                this.Add(624, new CodeList(624.ToString(), "15.03 WN DG SCHOONM OH VLIEGTUIG"));
                this.Add(625, new CodeList(625.ToString(), "15.06 WN DG SCHOONM OH PRN-STAT"));
                this.Add(626, new CodeList(626.ToString(), "15.07 DG-PER SCHOONM OH PRN-STAT"));
                this.Add(627, new CodeList(627.ToString(), "15.08 MW KEERP-REINIG TREIN"));
                this.Add(628, new CodeList(628.ToString(), "15.09 MW MOD KEERP-REINIG TREIN"));
                this.Add(629, new CodeList(629.ToString(), "16.03 WN SCHOONM OH KANTINE"));
                this.Add(630, new CodeList(630.ToString(), "16.04 WN SCHOONM OH CLEANROOM"));
                this.Add(631, new CodeList(631.ToString(), "21.01 OBJLEIDER ALG SCHOONM OH"));
                this.Add(632, new CodeList(632.ToString(), "21.02 A OBJLEIDER ALG SCHOONM OH"));
                // From here to 647 the prefixes change from dotted numbers to letter-and-number
                // forms. The keys continue the same int sequence, so the change has no effect on
                // lookups.
                this.Add(633, new CodeList(633.ToString(), "AS.1 SECRETARIEEL MEDEWERKER 1"));
                this.Add(634, new CodeList(634.ToString(), "AS.2 SECRETARIEEL MEDEWERKER 2"));
                this.Add(635, new CodeList(635.ToString(), "AS.3 SECRETARIEEL MEDEWERKER 3"));
                this.Add(636, new CodeList(636.ToString(), "AS.4 SECRETARIEEL MEDEWERKER 4"));
                this.Add(637, new CodeList(637.ToString(), "BB.1 MEDEWERKER BEDRIJFSBUREAU 1"));
                this.Add(638, new CodeList(638.ToString(), "BB.2 MEDEWERKER BEDRIJFSBUREAU 2"));
                this.Add(639, new CodeList(639.ToString(), "BB.3 MEDEWERKER BEDRIJFSBUREAU 3"));
                this.Add(640, new CodeList(640.ToString(), "FA.1 MEDEWERKER ADMINISTRATIE 1"));
                this.Add(641, new CodeList(641.ToString(), "FA.2 MEDEWERKER ADMINISTRATIE 2"));
                this.Add(642, new CodeList(642.ToString(), "FA.3 MEDEWERKER ADMINISTRATIE 3"));
                this.Add(643, new CodeList(643.ToString(), "FA.4 MEDEWERKER ADMINISTRATIE 4"));
                this.Add(644, new CodeList(644.ToString(), "MA.1 MAGAZIJNMEDEWERKER 1"));
                this.Add(645, new CodeList(645.ToString(), "MA.2 MAGAZIJNMEDEWERKER 2"));
                this.Add(646, new CodeList(646.ToString(), "RL.1 RAYONLEIDER 1"));
                this.Add(647, new CodeList(647.ToString(), "RL.2 RAYONLEIDER 2"));
                // This description has no prefix, unlike its neighbours. Nothing in this class
                // relies on a prefix being present.
                this.Add(648, new CodeList(648.ToString(), "DIRECTEUR"));
                // The sequence resumes at 651 after the gap. The descriptions from here on use
                // full words instead of the abbreviated forms used for 601 to 647.
                this.Add(651, new CodeList(651.ToString(), "MEDEWERKER ALGEMEEN SCHOONMAAKONDERHOUD I"));
                this.Add(652, new CodeList(652.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD TRANSPORTMIDDELEN I"));
                this.Add(653, new CodeList(653.ToString(), "SCHOONMAAKMEDEWERKER KEUKEN/CATERING I"));
                this.Add(654, new CodeList(654.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD INDUSTRIEEL I"));
                this.Add(655, new CodeList(655.ToString(), "MEDEWERKER ALGEMEEN SCHOONMAAKONDERHOUD II"));
                this.Add(656, new CodeList(656.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD EN SERVICES I"));
                this.Add(657, new CodeList(657.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD TRANSPORTMIDDELEN II"));
                this.Add(658, new CodeList(658.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD VLOEREN I"));
                this.Add(659, new CodeList(659.ToString(), "SCHOONMAAKMEDEWERKER KEUKEN/CATERING II"));
                this.Add(660, new CodeList(660.ToString(), "GLAZENWASSER I"));
                this.Add(661, new CodeList(661.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD INDUSTRIEEL II"));
                this.Add(662, new CodeList(662.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD TRANSPORTMIDDELEN III"));
                this.Add(663, new CodeList(663.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD EN SERVICES II"));
                this.Add(664, new CodeList(664.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD VLOEREN II"));
                this.Add(665, new CodeList(665.ToString(), "MEEWERKEND VOORMAN/-VROUW ALG. SCHOONMAAKONDERHOUD I"));
                this.Add(666, new CodeList(666.ToString(), "GEVELBEHANDELAAR I"));
                this.Add(667, new CodeList(667.ToString(), "GLAZENWASSER II"));
                this.Add(668, new CodeList(668.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD INDUSTRIEEL III"));
                this.Add(669, new CodeList(669.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD NA CALAMITEITEN I"));
                this.Add(670, new CodeList(670.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD EN SERVICES III"));
                this.Add(671, new CodeList(671.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD VLOEREN III"));
                this.Add(672, new CodeList(672.ToString(), "MEEWERKEND VOORMAN/-VROUW ALG. SCHOONMAAKONDERHOUD II"));
                this.Add(673, new CodeList(673.ToString(), "GEVELBEHANDELAAR II"));
                this.Add(674, new CodeList(674.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD NA CALAMITEITEN II"));
                this.Add(675, new CodeList(675.ToString(), "MEEWERKEND VOORMAN/-VROUW SCHOONMAAKONDERHOUD BUITEN I"));
                this.Add(676, new CodeList(676.ToString(), "(AMBULANT) OBJECTLEIDER ALGEMEEN SCHOONMAAKONDERHOUD I"));
                this.Add(677, new CodeList(677.ToString(), "GEVELBEHANDELAAR III"));
                this.Add(678, new CodeList(678.ToString(), "MEDEWERKER SCHOONMAAKONDERHOUD NA CALAMITEITEN III"));
                this.Add(679, new CodeList(679.ToString(), "MEEWERKEND VOORMAN/-VROUW SCHOONMAAKONDERHOUD BUITEN II"));
                this.Add(680, new CodeList(680.ToString(), "(AMBULANT) OBJECTLEIDER ALGEMEEN SCHOONMAAKONDERHOUD II"));
                this.Add(681, new CodeList(681.ToString(), "(AMBULANT) OBJECTLEIDER ALGEMEEN SCHOONMAAKONDERHOUD III"));
            }
        }

        /// <summary>
        /// Codes start at 0 here, and 0 is a valid key. A lookup with an int that was never set,
        /// and so holds the default 0, therefore returns the first entry instead of failing.
        /// </summary>
        public class BurgerlijkeStaat : Dictionary<int, CodeList>
        {
            /// <summary>
            /// Fills three entries in key order 0, 1, 2.
            /// </summary>
            public BurgerlijkeStaat()
            {
                this.Add(0, new CodeList(0.ToString(), "onbekend"));
                this.Add(1, new CodeList(1.ToString(), "ongehuwd"));
                this.Add(2, new CodeList(2.ToString(), "gehuwd"));
            }
        }

        /// <summary>
        /// Only 18 and 19 exist, so any other code is absent from this table.
        /// </summary>
        public class CAO : Dictionary<int, CodeList>
        {
            /// <summary>
            /// Two entries; the descriptions differ only by the leading words before the shared
            /// phrase.
            /// </summary>
            public CAO()
            {
                this.Add(18, new CodeList(18.ToString(), "CAO voor het Schoonmaak- en Glazenwassersbedrijf"));
                this.Add(19, new CodeList(19.ToString(), "Niet vallend onder de CAO voor het Schoonmaak- en Glazenwassersbedrijf"));
            }
        }

        /// <summary>
        /// Uses the same 0 to 2 key layout as BurgerlijkeStaat but is a separate type. Because both
        /// hold CodeList values under identical keys, passing the wrong table would not fail and
        /// would silently return the other table's text.
        /// </summary>
        public class Geslacht : Dictionary<int, CodeList>
        {
            /// <summary>
            /// Fills three entries, with key 0 holding the first description, as in the table
            /// above.
            /// </summary>
            public Geslacht()
            {
                this.Add(0, new CodeList(0.ToString(), "Onbekend"));
                this.Add(1, new CodeList(1.ToString(), "Mannelijk"));
                this.Add(2, new CodeList(2.ToString(), "Vrouwelijk"));
            }
        }

        /// <summary>
        /// String-keyed with single capital letters. The default string comparer of Dictionary is
        /// ordinal and case-sensitive, so "A" is found and "a" is not.
        /// </summary>
        public class InvloedVerzekeringsplicht : Dictionary<string, CodeList>
        {
            /// <summary>
            /// Each key literal is repeated as the CodeList's code text, so the two must be edited
            /// together.
            /// </summary>
            public InvloedVerzekeringsplicht()
            {
                this.Add("A", new CodeList("A", "Familie van eigenaar"));
                this.Add("B", new CodeList("B", "Vorige eigenaar"));
                this.Add("C", new CodeList("C", "Directeur / grootaandeelhouder"));
                this.Add("D", new CodeList("D", "Oproepkracht / invalkracht zonder verplichting om te komen"));
                this.Add("E", new CodeList("E", "Oproepkracht / invalkracht met verplichting om te komen"));
            }
        }

        /// <summary>
        /// String-keyed by two-letter upper-case country codes. Entries are added in alphabetical
        /// order of description rather than of code, so "DZ" follows "AL". Dictionary does not
        /// promise any enumeration order, so a caller that lists entries for display should sort
        /// them explicitly.
        /// </summary>
        public class LandenCode : Dictionary<string, CodeList>
        {
            /// <summary>
            /// The constructor makes one Add call for each of the 246 entries on every
            /// construction. A caller doing repeated lookups can keep one instance instead of
            /// building a new table per lookup.
            /// </summary>
            public LandenCode()
            {
                // With the case-sensitive default comparer, "af" is not found, so input must be
                // upper-cased before lookup.
                this.Add("AF", new CodeList("AF", "AFGHANISTAN"));
                // Descriptions such as this one contain non-ASCII letters. Whatever writes them
                // out needs an encoding that can represent them.
                this.Add("AX", new CodeList("AX", "ÅLAND ISLANDS"));
                this.Add("AL", new CodeList("AL", "ALBANIA"));
                this.Add("DZ", new CodeList("DZ", "ALGERIA"));
                this.Add("AS", new CodeList("AS", "AMERICAN SAMOA"));
                this.Add("AD", new CodeList("AD", "ANDORRA"));
                this.Add("AO", new CodeList("AO", "ANGOLA"));
                this.Add("AI", new CodeList("AI", "ANGUILLA"));
                this.Add("AQ", new CodeList("AQ", "ANTARCTICA"));
                this.Add("AG", new CodeList("AG", "ANTIGUA AND BARBUDA"));
                this.Add("AR", new CodeList("AR", "ARGENTINA"));
                this.Add("AM", new CodeList("AM", "ARMENIA"));
                this.Add("AW", new CodeList("AW", "ARUBA"));
                this.Add("AU", new CodeList("AU", "AUSTRALIA"));
                this.Add("AT", new CodeList("AT", "AUSTRIA"));
                this.Add("AZ", new CodeList("AZ", "AZERBAIJAN"));
                this.Add("BS", new CodeList("BS", "BAHAMAS"));
                this.Add("BH", new CodeList("BH", "BAHRAIN"));
                this.Add("BD", new CodeList("BD", "BANGLADESH"));
                this.Add("BB", new CodeList("BB", "BARBADOS"));
                this.Add("BY", new CodeList("BY", "BELARUS"));
                this.Add("BE", new CodeList("BE", "BELGIUM"));
                this.Add("BZ", new CodeList("BZ", "BELIZE"));
                this.Add("BJ", new CodeList("BJ", "BENIN"));
                this.Add("BM", new CodeList("BM", "BERMUDA"));
                this.Add("BT", new CodeList("BT", "BHUTAN"));
                this.Add("BO", new CodeList("BO", "BOLIVIA, PLURINATIONAL STATE OF"));
                this.Add("BA", new CodeList("BA", "BOSNIA AND HERZEGOVINA"));
                this.Add("BW", new CodeList("BW", "BOTSWANA"));
                this.Add("BV", new CodeList("BV", "BOUVET ISLAND"));
                this.Add("BR", new CodeList("BR", "BRAZIL"));
                this.Add("IO", new CodeList("IO", "BRITISH INDIAN OCEAN TERRITORY"));
                this.Add("BN", new CodeList("BN", "BRUNEI DARUSSALAM"));
                this.Add("BG", new CodeList("BG", "BULGARIA"));
                this.Add("BF", new CodeList("BF", "BURKINA FASO"));
                this.Add("BI", new CodeList("BI", "BURUNDI"));
                this.Add("KH", new CodeList("KH", "CAMBODIA"));
                this.Add("CM", new CodeList("CM", "CAMEROON"));
                this.Add("CA", new CodeList("CA", "CANADA"));
                this.Add("CV", new CodeList("CV", "CAPE VERDE"));
                this.Add("KY", new CodeList("KY", "CAYMAN ISLANDS"));
                this.Add("CF", new CodeList("CF", "CENTRAL AFRICAN REPUBLIC"));
                this.Add("TD", new CodeList("TD", "CHAD"));
                this.Add("CL", new CodeList("CL", "CHILE"));
                this.Add("CN", new CodeList("CN", "CHINA"));
                this.Add("CX", new CodeList("CX", "CHRISTMAS ISLAND"));
                this.Add("CC", new CodeList("CC", "COCOS (KEELING) ISLANDS"));
                this.Add("CO", new CodeList("CO", "COLOMBIA"));
                this.Add("KM", new CodeList("KM", "COMOROS"));
                this.Add("CG", new CodeList("CG", "CONGO"));
                this.Add("CD", new CodeList("CD", "CONGO, THE DEMOCRATIC REPUBLIC OF THE"));
                this.Add("CK", new CodeList("CK", "COOK ISLANDS"));
                this.Add("CR", new CodeList("CR", "COSTA RICA"));
                this.Add("CI", new CodeList("CI", "CÔTE D'IVOIRE"));
                this.Add("HR", new CodeList("HR", "CROATIA"));
                this.Add("CU", new CodeList("CU", "CUBA"));
                this.Add("CY", new CodeList("CY", "CYPRUS"));
                this.Add("CZ", new CodeList("CZ", "CZECH REPUBLIC"));
                this.Add("DK", new CodeList("DK", "DENMARK"));
                this.Add("DJ", new CodeList("DJ", "DJIBOUTI"));
                this.Add("DM", new CodeList("DM", "DOMINICA"));
                this.Add("DO", new CodeList("DO", "DOMINICAN REPUBLIC"));
                this.Add("EC", new CodeList("EC", "ECUADOR"));
                this.Add("EG", new CodeList("EG", "EGYPT"));
                this.Add("SV", new CodeList("SV", "EL SALVADOR"));
                this.Add("GQ", new CodeList("GQ", "EQUATORIAL GUINEA"));
                this.Add("ER", new CodeList("ER", "ERITREA"));
                this.Add("EE", new CodeList("EE", "ESTONIA"));
                this.Add("ET", new CodeList("ET", "ETHIOPIA"));
                this.Add("FK", new CodeList("FK", "FALKLAND ISLANDS (MALVINAS)"));
                this.Add("FO", new CodeList("FO", "FAROE ISLANDS"));
                this.Add("FJ", new CodeList("FJ", "FIJI"));
                this.Add("FI", new CodeList("FI", "FINLAND"));
                this.Add("FR", new CodeList("FR", "FRANCE"));
                this.Add("GF", new CodeList("GF", "FRENCH GUIANA"));
                this.Add("PF", new CodeList("PF", "FRENCH POLYNESIA"));
                this.Add("TF", new CodeList("TF", "FRENCH SOUTHERN TERRITORIES"));
                this.Add("GA", new CodeList("GA", "GABON"));
                this.Add("GM", new CodeList("GM", "GAMBIA"));
                this.Add("GE", new CodeList("GE", "GEORGIA"));
                this.Add("DE", new CodeList("DE", "GERMANY"));
                this.Add("GH", new CodeList("GH", "GHANA"));
                this.Add("GI", new CodeList("GI", "GIBRALTAR"));
                this.Add("GR", new CodeList("GR", "GREECE"));
                this.Add("GL", new CodeList("GL", "GREENLAND"));
                this.Add("GD", new CodeList("GD", "GRENADA"));
                this.Add("GP", new CodeList("GP", "GUADELOUPE"));
                this.Add("GU", new CodeList("GU", "GUAM"));
                this.Add("GT", new CodeList("GT", "GUATEMALA"));
                this.Add("GG", new CodeList("GG", "GUERNSEY"));
                this.Add("GN", new CodeList("GN", "GUINEA"));
                this.Add("GW", new CodeList("GW", "GUINEA-BISSAU"));
                this.Add("GY", new CodeList("GY", "GUYANA"));
                this.Add("HT", new CodeList("HT", "HAITI"));
                this.Add("HM", new CodeList("HM", "HEARD ISLAND AND MCDONALD ISLANDS"));
                this.Add("VA", new CodeList("VA", "HOLY SEE (VATICAN CITY STATE)"));
                this.Add("HN", new CodeList("HN", "HONDURAS"));
                this.Add("HK", new CodeList("HK", "HONG KONG"));
                this.Add("HU", new CodeList("HU", "HUNGARY"));
                this.Add("IS", new CodeList("IS", "ICELAND"));
                this.Add("IN", new CodeList("IN", "INDIA"));
                this.Add("ID", new CodeList("ID", "INDONESIA"));
                this.Add("IR", new CodeList("IR", "IRAN, ISLAMIC REPUBLIC OF"));
                this.Add("IQ", new CodeList("IQ", "IRAQ"));
                this.Add("IE", new CodeList("IE", "IRELAND"));
                this.Add("IM", new CodeList("IM", "ISLE OF MAN"));
                this.Add("IL", new CodeList("IL", "ISRAEL"));
                this.Add("IT", new CodeList("IT", "ITALY"));
                this.Add("JM", new CodeList("JM", "JAMAICA"));
                this.Add("JP", new CodeList("JP", "JAPAN"));
                this.Add("JE", new CodeList("JE", "JERSEY"));
                this.Add("JO", new CodeList("JO", "JORDAN"));
                this.Add("KZ", new CodeList("KZ", "KAZAKHSTAN"));
                this.Add("KE", new CodeList("KE", "KENYA"));
                this.Add("KI", new CodeList("KI", "KIRIBATI"));
                this.Add("KP", new CodeList("KP", "KOREA, DEMOCRATIC PEOPLE'S REPUBLIC OF"));
                this.Add("KR", new CodeList("KR", "KOREA, REPUBLIC OF"));
                this.Add("KW", new CodeList("KW", "KUWAIT"));
                this.Add("KG", new CodeList("KG", "KYRGYZSTAN"));
                this.Add("LA", new CodeList("LA", "LAO PEOPLE'S DEMOCRATIC REPUBLIC"));
                this.Add("LV", new CodeList("LV", "LATVIA"));
                this.Add("LB", new CodeList("LB", "LEBANON"));
                this.Add("LS", new CodeList("LS", "LESOTHO"));
                this.Add("LR", new CodeList("LR", "LIBERIA"));
                this.Add("LY", new CodeList("LY", "LIBYAN ARAB JAMAHIRIYA"));
                this.Add("LI", new CodeList("LI", "LIECHTENSTEIN"));
                this.Add("LT", new CodeList("LT", "LITHUANIA"));
                this.Add("LU", new CodeList("LU", "LUXEMBOURG"));
                this.Add("MO", new CodeList("MO", "MACAO"));
                this.Add("MK", new CodeList("MK", "MACEDONIA, THE FORMER YUGOSLAV REPUBLIC OF"));
                this.Add("MG", new CodeList("MG", "MADAGASCAR"));
                this.Add("MW", new CodeList("MW", "MALAWI"));
                this.Add("MY", new CodeList("MY", "MALAYSIA"));
                this.Add("MV", new CodeList("MV", "MALDIVES"));
                this.Add("ML", new CodeList("ML", "MALI"));
                this.Add("MT", new CodeList("MT", "MALTA"));
                this.Add("MH", new CodeList("MH", "MARSHALL ISLANDS"));
                this.Add("MQ", new CodeList("MQ", "MARTINIQUE"));
                this.Add("MR", new CodeList("MR", "MAURITANIA"));
                this.Add("MU", new CodeList("MU", "MAURITIUS"));
                this.Add("YT", new CodeList("YT", "MAYOTTE"));
                this.Add("MX", new CodeList("MX", "MEXICO"));
                this.Add("FM", new CodeList("FM", "MICRONESIA, FEDERATED STATES OF"));
                this.Add("MD", new CodeList("MD", "MOLDOVA, REPUBLIC OF"));
                this.Add("MC", new CodeList("MC", "MONACO"));
                this.Add("MN", new CodeList("MN", "MONGOLIA"));
                this.Add("ME", new CodeList("ME", "MONTENEGRO"));
                this.Add("MS", new CodeList("MS", "MONTSERRAT"));
                this.Add("MA", new CodeList("MA", "MOROCCO"));
                this.Add("MZ", new CodeList("MZ", "MOZAMBIQUE"));
                this.Add("MM", new CodeList("MM", "MYANMAR"));
                this.Add("NA", new CodeList("NA", "NAMIBIA"));
                this.Add("NR", new CodeList("NR", "NAURU"));
                this.Add("NP", new CodeList("NP", "NEPAL"));
                // "NL" and the separate "AN" on the next line are distinct keys with their own
                // descriptions; neither depends on the other.
                this.Add("NL", new CodeList("NL", "NETHERLANDS"));
                this.Add("AN", new CodeList("AN", "NETHERLANDS ANTILLES"));
                this.Add("NC", new CodeList("NC", "NEW CALEDONIA"));
                this.Add("NZ", new CodeList("NZ", "NEW ZEALAND"));
                this.Add("NI", new CodeList("NI", "NICARAGUA"));
                this.Add("NE", new CodeList("NE", "NIGER"));
                this.Add("NG", new CodeList("NG", "NIGERIA"));
                this.Add("NU", new CodeList("NU", "NIUE"));
                this.Add("NF", new CodeList("NF", "NORFOLK ISLAND"));
                this.Add("MP", new CodeList("MP", "NORTHERN MARIANA ISLANDS"));
                this.Add("NO", new CodeList("NO", "NORWAY"));
                this.Add("OM", new CodeList("OM", "OMAN"));
                this.Add("PK", new CodeList("PK", "PAKISTAN"));
                this.Add("PW", new CodeList("PW", "PALAU"));
                this.Add("PS", new CodeList("PS", "PALESTINIAN TERRITORY, OCCUPIED"));
                this.Add("PA", new CodeList("PA", "PANAMA"));
                this.Add("PG", new CodeList("PG", "PAPUA NEW GUINEA"));
                this.Add("PY", new CodeList("PY", "PARAGUAY"));
                this.Add("PE", new CodeList("PE", "PERU"));
                this.Add("PH", new CodeList("PH", "PHILIPPINES"));
                this.Add("PN", new CodeList("PN", "PITCAIRN"));
                this.Add("PL", new CodeList("PL", "POLAND"));
                this.Add("PT", new CodeList("PT", "PORTUGAL"));
                this.Add("PR", new CodeList("PR", "PUERTO RICO"));
                this.Add("QA", new CodeList("QA", "QATAR"));
                this.Add("RE", new CodeList("RE", "RÉUNION"));
                this.Add("RO", new CodeList("RO", "ROMANIA"));
                this.Add("RU", new CodeList("RU", "RUSSIAN FEDERATION"));
                this.Add("RW", new CodeList("RW", "RWANDA"));
                this.Add("BL", new CodeList("BL", "SAINT BARTHÉLEMY"));
                this.Add("SH", new CodeList("SH", "SAINT HELENA"));
                this.Add("KN", new CodeList("KN", "SAINT KITTS AND NEVIS"));
                this.Add("LC", new CodeList("LC", "SAINT LUCIA"));
                this.Add("MF", new CodeList("MF", "SAINT MARTIN"));
                this.Add("PM", new CodeList("PM", "SAINT PIERRE AND MIQUELON"));
                this.Add("VC", new CodeList("VC", "SAINT VINCENT AND THE GRENADINES"));
                this.Add("WS", new CodeList("WS", "SAMOA"));
                this.Add("SM", new CodeList("SM", "SAN MARINO"));
                this.Add("ST", new CodeList("ST", "SAO TOME AND PRINCIPE"));
                this.Add("SA", new CodeList("SA", "SAUDI ARABIA"));
                this.Add("SN", new CodeList("SN", "SENEGAL"));
                this.Add("RS", new CodeList("RS", "SERBIA"));
                this.Add("SC", new CodeList("SC", "SEYCHELLES"));
                this.Add("SL", new CodeList("SL", "SIERRA LEONE"));
                this.Add("SG", new CodeList("SG", "SINGAPORE"));
                this.Add("SK", new CodeList("SK", "SLOVAKIA"));
                this.Add("SI", new CodeList("SI", "SLOVENIA"));
                this.Add("SB", new CodeList("SB", "SOLOMON ISLANDS"));
                this.Add("SO", new CodeList("SO", "SOMALIA"));
                this.Add("ZA", new CodeList("ZA", "SOUTH AFRICA"));
                this.Add("GS", new CodeList("GS", "SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS"));
                this.Add("ES", new CodeList("ES", "SPAIN"));
                this.Add("LK", new CodeList("LK", "SRI LANKA"));
                this.Add("SD", new CodeList("SD", "SUDAN"));
                this.Add("SR", new CodeList("SR", "SURINAME"));
                this.Add("SJ", new CodeList("SJ", "SVALBARD AND JAN MAYEN"));
                this.Add("SZ", new CodeList("SZ", "SWAZILAND"));
                this.Add("SE", new CodeList("SE", "SWEDEN"));
                this.Add("CH", new CodeList("CH", "SWITZERLAND"));
                this.Add("SY", new CodeList("SY", "SYRIAN ARAB REPUBLIC"));
                this.Add("TW", new CodeList("TW", "TAIWAN, PROVINCE OF CHINA"));
                this.Add("TJ", new CodeList("TJ", "TAJIKISTAN"));
                this.Add("TZ", new CodeList("TZ", "TANZANIA, UNITED REPUBLIC OF"));
                this.Add("TH", new CodeList("TH", "THAILAND"));
                this.Add("TL", new CodeList("TL", "TIMOR-LESTE"));
                this.Add("TG", new CodeList("TG", "TOGO"));
                this.Add("TK", new CodeList("TK", "TOKELAU"));
                this.Add("TO", new CodeList("TO", "TONGA"));
                this.Add("TT", new CodeList("TT", "TRINIDAD AND TOBAGO"));
                this.Add("TN", new CodeList("TN", "TUNISIA"));
                this.Add("TR", new CodeList("TR", "TURKEY"));
                this.Add("TM", new CodeList("TM", "TURKMENISTAN"));
                this.Add("TC", new CodeList("TC", "TURKS AND CAICOS ISLANDS"));
                this.Add("TV", new CodeList("TV", "TUVALU"));
                this.Add("UG", new CodeList("UG", "UGANDA"));
                this.Add("UA", new CodeList("UA", "UKRAINE"));
                this.Add("AE", new CodeList("AE", "UNITED ARAB EMIRATES"));
                this.Add("GB", new CodeList("GB", "UNITED KINGDOM"));
                this.Add("US", new CodeList("US", "UNITED STATES"));
                this.Add("UM", new CodeList("UM", "UNITED STATES MINOR OUTLYING ISLANDS"));
                this.Add("UY", new CodeList("UY", "URUGUAY"));
                this.Add("UZ", new CodeList("UZ", "UZBEKISTAN"));
                this.Add("VU", new CodeList("VU", "VANUATU"));
                this.Add("VE", new CodeList("VE", "VENEZUELA, BOLIVARIAN REPUBLIC OF"));
                this.Add("VN", new CodeList("VN", "VIET NAM"));
                this.Add("VG", new CodeList("VG", "VIRGIN ISLANDS, BRITISH"));
                this.Add("VI", new CodeList("VI", "VIRGIN ISLANDS, U.S."));
                this.Add("WF", new CodeList("WF", "WALLIS AND FUTUNA"));
                this.Add("EH", new CodeList("EH", "WESTERN SAHARA"));
                this.Add("YE", new CodeList("YE", "YEMEN"));
                this.Add("ZM", new CodeList("ZM", "ZAMBIA"));
                // Last Add of the country table. A new country needs a key not already used above,
                // or construction throws.
                this.Add("ZW", new CodeList("ZW", "ZIMBABWE"));
            }
        }

        /// <summary>
        /// Only key 17 exists. AardArbeidsverhouding also uses 17 with an unrelated description, so
        /// an int code has meaning only together with the table it is looked up in.
        /// </summary>
        public class Opdrachtgever : Dictionary<int, CodeList>
        {
            /// <summary>
            /// Single-entry table; any code other than 17 is absent.
            /// </summary>
            public Opdrachtgever()
            {
                this.Add(17, new CodeList(17.ToString(), "BPF voor het Schoonmaak- en Glazenwassersbedrijf"));
            }
        }

        /// <summary>
        /// Keys are three upper-case letters matched case-sensitively, so "obv" is not found.
        /// </summary>
        public class SoortRegel : Dictionary<string, CodeList>
        {
            /// <summary>
            /// Six entries, each with a key literal repeated as the code text.
            /// </summary>
            public SoortRegel()
            {
                this.Add("OBV", new CodeList("OBV", "Onbetaald Verlof"));
                this.Add("OVW", new CodeList("OVW", "Ouderschapsverlof"));
                this.Add("LLR", new CodeList("LLR", "Levensloopuitkering"));
                this.Add("ZKG", new CodeList("ZKG", "Ziekengeld"));
                this.Add("WAO", new CodeList("WAO", "Arbeidsongeschiktheid volgens WAO"));
                this.Add("WIA", new CodeList("WIA", "Arbeids(on)geschiktheid volgens WGA en IVA"));
            }
        }

        /// <summary>
        /// The only key is the two-character string "01". Because the table is string-keyed, "1" is
        /// a different key and is not found, so a caller must keep the leading zero.
        /// </summary>
        public class SoortZending : Dictionary<string, CodeList>
        {
            public SoortZending()
            {
                // Key and code text are both "01", so the zero-padded form is also what the
                // CodeList carries.
                this.Add("01", new CodeList("01", "OLP"));
            }
        }

        /// <summary>
        /// Single-letter keys "P" and "T", matched case-sensitively.
        /// </summary>
        public class TypeZending : Dictionary<string, CodeList>
        {
            /// <summary>
            /// Two entries; any other letter is absent.
            /// </summary>
            public TypeZending()
            {
                this.Add("P", new CodeList("P", "Productiezending"));
                this.Add("T", new CodeList("T", "Testzending (alleen in samenspraak met Evriro)"));
            }
        }

        /// <summary>
        /// Only "EUR" is present, so any other currency code fails lookup.
        /// </summary>
        public class ValutaCode : Dictionary<string, CodeList>
        {
            /// <summary>
            /// Single entry keyed by the upper-case text.
            /// </summary>
            public ValutaCode()
            {
                this.Add("EUR", new CodeList("EUR", "Euro"));
            }
        }

        /// <summary>
        /// Unlike the other tables, the values here are Structs.FondsenTabel structs with four
        /// string arguments. The qualified name is needed because, inside this nested class, the
        /// bare name FondsenTabel refers to the class itself rather than the struct.
        /// </summary>
        public class FondsenTabel : Dictionary<string, Structs.FondsenTabel>
        {
            /// <summary>
            /// Each key repeats the second constructor argument. The first argument could not serve
            /// as the key, because "VBC" appears in two entries and Add would throw on the second.
            /// </summary>
            public FondsenTabel()
            {
                // The four arguments are strings in a fixed order, so keeping their positions
                // matches what the struct's accessors in ContainsKey below read.
                this.Add("FBORAS", new Structs.FondsenTabel("FBO SGB", "FBORAS", "Fin. Brancheorg. RAS", "Financiering Brancheorganisatie Stichting Raad voor Arbeidsverhoudingen"));
                this.Add("BPFSGB", new Structs.FondsenTabel("BPF SGB", "BPFSGB", "Pensioenfonds SGB", "Pensioenfonds Schoonmaak- en Glazenwassersbranche"));
                // This entry and the next share "VBC" as their first argument and differ in the
                // other three, so only their keys tell them apart.
                this.Add("VBCNV", new Structs.FondsenTabel("VBC", "VBCNV", "Vakbondscontrb. CNV", "Vakbondscontributie CNV"));
                this.Add("VBFNV", new Structs.FondsenTabel("VBC", "VBFNV", "Vakbondscontrb. FNV", "Vakbondscontributie FNV"));
            }

            /// <summary>
            /// This overloads Dictionary.ContainsKey rather than replacing it, because its
            /// parameter list differs. A call with one argument still tests the dictionary keys,
            /// while this version scans the values and compares Key against the field that Veld
            /// selects. The cost grows with the number of entries, and string == compares ordinally
            /// and case-sensitively.
            /// </summary>
            public bool ContainsKey(string Key, FondsenTabelVelden Veld)
            {
                // Looks at the values rather than the keys, so the result depends only on what the
                // struct accessors return for each entry.
                foreach (Structs.FondsenTabel value in this.Values)
                {
                    // The switch is inside the loop, so Veld is checked again for each value. A
                    // Veld with no matching case causes no comparison for any value, and the
                    // method ends with false.
                    switch (Veld)
                    {
                        // Returns at the first value that matches, so repeated field contents
                        // across entries do not matter. The method reports only whether a match
                        // exists, not which entry matched.
                        case FondsenTabelVelden.CodeFonds: if (Key == value.ToFonds()) return true; break;
                        // A null Key does not throw here: string == returns false against a
                        // non-null string and true only against null.
                        case FondsenTabelVelden.CodeDeelfonds: if (Key == value.ToDeelFonds()) return true; break;
                        // Compares against the value returned by ToNaam for this entry, using the
                        // same first-match return as the two cases above.
                        case FondsenTabelVelden.NaamDeelfonds: if (Key == value.ToNaam()) return true; break;
                    }
                }
                // Reached when no value matched, which includes an empty table and a Veld outside
                // the three handled cases.
                return false;
            }
        }
    }
}
