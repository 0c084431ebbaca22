namespace Melviria.EvriroXML
{
    public class Enums
    {
        /// <summary>
        /// GeenControl is first, so it is the default value 0 and an unset Controle means no check.
        /// </summary>
        public enum Controle
        {
            GeenControl,
            Gate1050,
            Gate1068,
            Gate1225,
            Gate1240,
            Gate2001,
            Gate2003,
            Gate2007,
            Gate2080,
            Gate2081,
            Gate2096,
            Gate2097,
            Gate3060,
            Gate6029,
            AardArbeidsverhouding,
            BurgerlijkeStaat,
            Geslacht,
            InvloedVerzekeringsplicht,
            LandenCode,
            SoortRegel,
            SoortZending,
            ValutaCode,
            FondsenTabel,
            Email,
            DDMMEEJJ,
            Huisnummer,
            Loonheffingennummer,
            PartnerGeslachtsnaam,
            Postcode,
            UUMM,
            Voorletters
        }

        /// <summary>
        /// Week is the default value 0, so an unset period type reads as weekly.
        /// </summary>
        public enum DeclarationTypes
        {
            Week,
            FourWeeks,
            Month
        }

        public enum DateType
        {
            StartDate,
            EndDate
        }
        /// <summary>
        /// The values are set explicitly, so reordering the members does not change their numbers.
        /// </summary>
        public enum FondsenTabelVelden
        {
            CodeFonds = 0,
            CodeDeelfonds = 1,
            NaamDeelfonds = 2
        }

        public enum PayperiodType
        {
            WithPension,
            Withoutpension,
            PartlyWithpension
        }

        /// <summary>
        /// UpToDate is last, so it is not the default; an unset VersionState reads as Newer.
        /// </summary>
        public enum VersionState
        {
            Newer,
            Older,
            UpToDate
        }
    }
}
