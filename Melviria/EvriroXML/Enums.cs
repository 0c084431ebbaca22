/*
 * Nests several enums in one class, so callers name them as Enums.Controle, Enums.VersionState and
 * so on. Most members take implicit values counted from zero in declaration order, so each enum's
 * first member is also the value of any unset field of that type.
 */
namespace Melviria.EvriroXML
{
    public class Enums
    {
        /// <summary>
        /// Geen is first, so it is the default value 0 and an unset Controle means no check.
        /// </summary>
        public enum Controle
        {
            Geen,
            /// <summary>
            /// Values are positional, so inserting or moving a member renumbers every later one and
            /// changes what any stored integer maps to.
            /// </summary>
            Poortcontrole_TypeZending,
            ValidatieControle_Aansluitnummer,
            Poortcontrole_Rekeningnummer,
            Poortcontrole_BSN,
            Poortcontrole_3,
            Poortcontrole_MaximumDagen,
            LijstControle_Cao,
            Poortcontrole_DatumUitDienstAfterDatumInDienst,
            Poortcontrole_CaoAfwBestaat,
            LijstControle_Beroep,
            Poortcontrole_AantalDagenWFSV,
            Poortcontrole_CaoAlgemeenBestaat,
            ValidatieControle_Opdrachtgever,
            LijstControle_AardArbeidsverhouding,
            LijstControle_BurgelijkeStaat,
            LijstControle_Geslacht,
            LijstControle_InvloedVerzekeringsplicht,
            LijstControle_LandenTabel,
            LijstControle_SoortRegel,
            ValidatieControle_Soortzending,
            ValidatieControle_Valuta,
            LijstControle_FondsenTabel,
            ValidatieControle_Email,
            ValideDatum_DDMMEEJJ,
            ValidatieControle_Huisnummer,
            ValidatieControle_Loonheffingennummer,
            ValidatieControle_IllegalChars,
            ValidatieControle_Postcode,
            ValidatieControle_UUMM,
            ValidatieControle_Voorletters
        }

        /// <summary>
        /// An unset DeclarationTypes field reads as Week, the zero value.
        /// </summary>
        public enum DeclarationTypes
        {
            Week,
            FourWeeks,
            Month
        }

        /// <summary>
        /// An unset DateType field reads as StartDate.
        /// </summary>
        public enum DateType
        {
            StartDate,
            EndDate
        }
        /// <summary>
        /// Members are pinned explicitly to 0, 1 and 2, so reordering them here does not change
        /// their numbers.
        /// </summary>
        public enum FondsenTabelVelden
        {
            CodeFonds = 0,
            CodeDeelfonds = 1,
            NaamDeelfonds = 2
        }

        /// <summary>
        /// An unset PayperiodType field reads as WithPension.
        /// </summary>
        public enum PayperiodType
        {
            WithPension,
            Withoutpension,
            PartlyWithpension
        }

        /// <summary>
        /// NoUpdateRequired is last, so it is not the default; an unset VersionState reads as UpdateRequired.
        /// </summary>
        public enum VersionState
        {
            UpdateRequired,
            ProgamHasToUpdate,
            NoUpdateRequired
        }
    }
}
