

/*
 * Translates incoming code strings into other code strings through four independent static
 * lookups, each a switch over fixed cases. No state is shared, so calls can come in any order.
 * Unmatched input gives an empty string from CodeDeelfonds and SoortRegel, and "0" from Geslacht
 * and BurgerlijkeStaat.
 */
namespace Melviria.EvriroXML.DorroDex
{
    public static class Association
    {
        /// <summary>
        /// Vertaling
        /// Hulpfonds
        /// </summary>
        public static string CodeDeelfonds(string codeFonds)
        {
            // Stays empty for any unlisted fund code, null included; three different codes all
            // yield the same result.
            string result = "";

            switch (codeFonds)
            {
                case "1400":
                    result = "BPFSGB";
                    break;
                case "3100":
                    result = "BPFSGB";
                    break;
                case "3130":
                    result = "BPFSGB";
                    break;
                case "3110":
                    result = "FBORAS";
                    break;


            }
            return result;
        }

        public static string Geslacht(string geslacht)
        {
            // Swaps "1" and "2"; anything else, null or empty included, becomes "0", so "1"
            // returns "2".
            switch (geslacht)
            {
                case "1":
                    return "2";
                case "2":
                    return "1";
                default:
                    return "0";
            }
        }

        public static string BurgerlijkeStaat(string burgerlijkeStaat)
        {
            // Output "1" can come from input "1" or "3", and "2" from "2" or "4", so the original
            // value cannot be recovered.
            switch (burgerlijkeStaat)
            {
                case "1":
                    return burgerlijkeStaat; // ongehuwd
                case "2":
                    return burgerlijkeStaat; // gehuwd
                case "3":
                    return "1"; // gescheiden
                case "4":
                    return "2"; // weduwe
                default:
                    return "0"; // onbekend
            }
        }

        public static string SoortRegel(string code)
        {
            string result = "";

            // "OBV" and "OVW" pass through unchanged, digits "1" to "4" become letter codes, and
            // anything else returns "".
            switch (code)
            {
                case "OBV":
                    result = "OBV";
                    break;
                case "OVW":
                    result = "OVW";
                    break;
                case "4":
                    result = "LLR";
                    break;
                case "1":
                    result = "ZKG";
                    break;
                case "2":
                    result = "WAO";
                    break;
                case "3":
                    result = "WIA";
                    break;
            }
            return result;
        }

    }
}
