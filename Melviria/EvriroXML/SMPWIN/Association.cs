/*
 * Translates raw code values read from the payroll tables into the codes the declaration uses.
 * Each method matches the input as an exact, case-sensitive string and has a fixed fallback for
 * unmatched input.
 */
namespace Melviria.EvriroXML.SMPWIN 
{
    public static class Association
    {
        /// <summary>
        /// Only "3" is rewritten, to "1"; every other value, including null or empty, is returned
        /// unchanged.
        /// </summary>
        public static string BurgerlijkeStaat(string BurgerlijkeStaat)
        {
            if (BurgerlijkeStaat == "3")
            {
                return "1";
            }
            return BurgerlijkeStaat;
        }

        /// <summary>
        /// Maps fund codes "1" and "3" to BPFSGB and "15" to FBORAS, the same three codes
        /// Data.Premie keeps as CodeFonds; any other input, null included, gives an empty string.
        /// </summary>
        public static string CodeDeelfonds(string codeFonds)
        {
            string result = "";
            switch (codeFonds)
            {
                case "1":
                case "3":
                    result = "BPFSGB";
                    break;
                case "15":
                    result = "FBORAS";
                    break;
                default:
                    break;
            }
            return result;
        }

        public static string SoortRegel(string code)
        {
            string result = "";

            switch (code)
            {
                case "OBV":
                    result = "OBV";
                    break;
                case "OVW":
                    result = "OVW";
                    break;
                case "LLR":
                    result = "LLR";
                    break;
                // Z is the only code renamed; the other listed codes pass through, and anything
                // unlisted, including lowercase or null, yields an empty string.
                case "Z":
                    result = "ZKG";
                    break;
                case "WAO":
                    result = "WAO";
                    break;
                case "WIA":
                    result = "WIA";
                    break;
                default:
                    break;
            }

            return result;
        }
    }
}
