/*
 * Checks the premium settling, amount formatting and truncation steps on a small tree built by
 * Tree, holding one Zendingen entry, one Werkgever, one Persoon, one KenmerkenAV and the given
 * LoonPeriodes. Each test builds its own tree, runs one step's Zendingen method (or
 * Validate.Truncate) and asserts on the strings it leaves. Log is static and shared between tests,
 * so Tree resets its lists and a test sets Log.NegativePremiumKeys before running the step.
 */
using System.Collections.Generic;
using Melviria.EvriroXML;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    public class AuditTests
    {
        /// <summary>One employer, one employee with the BPFSGB premium of the given periods.</summary>
        static Zendingen Tree(params (int period, string begin, string end, string premium)[] periods)
        {
            Zendingen zendingen = new Zendingen();
            Werkgever w = zendingen.Add(1).Werkgevers.Add("123456789");
            Persoon p = w.Personen.Add("111222333");
            KenmerkenAV k = p.ArbeidsVerhoudingen.Add("01012020").KenmerkenAVen.Add("01012020");
            foreach (var lp in periods)
            {
                // Periods are keyed by begin and end joined with "|", as Key1 and Key2 show, and
                // Period looks them up by that key.
                LoonPeriode l = k.Loonperiodes.Add(lp.begin, lp.end);
                l.AfwijkendLoontijdvak.Periode = lp.period.ToString();
                // Amounts use a comma as decimal separator, as the input ApplyFormat turns into
                // cents.
                l.FBOLoonsom = "2500,5";
                l.PensioengevendLoon = "2400";
                l.AantalDagenWFSV = "21";
                l.UitbetaaldeUren = "160,5";
                // The premium goes both into the BPFSGB Deelfondsbedrag and the employee total, so
                // either can be checked afterwards.
                l.Premies.Add("BPFSGB").Deelfondsbedrag = lp.premium;
                l.WerknemerControletotalen.TotalePremiesWN = lp.premium;
            }
            // Reset after building, so nothing logged before this point, by the build or an
            // earlier test, reaches Assert.Empty or Assert.Single.
            Log.Messages = new List<string>();
            Log.Exceptions = new List<string>();
            return zendingen;
        }

        static LoonPeriode Period(Zendingen z, string key) =>
            z[1].Werkgevers["123456789"].Personen["111222333"].ArbeidsVerhoudingen["01012020"].KenmerkenAVen["01012020"].Loonperiodes[key];

        const string Key1 = "01012024|31012024", Key2 = "01022024|29022024";
        /// <summary>
        /// The same path Tree builds (zending 1, employer, person and both "01012020" keys), each
        /// part followed by ";"; a test appends a period key and ";BPFSGB" to name one premium.
        /// </summary>
        const string Prefix = "1;123456789;111222333;01012020;01012020;";

        [Fact]
        public void NegativePremiumIsSettledAgainstTheEarlierPeriod()
        {
            Zendingen z = Tree((1, "01012024", "31012024", "100"), (2, "01022024", "29022024", "-40"));
            // Marks the second period's BPFSGB premium as the negative one to settle.
            Log.NegativePremiumKeys = new List<string> { Prefix + Key2 + ";BPFSGB" };

            Assert.True(new NegativePremium().Zendingen(z));
            // 100 + (−40) = 60 stays on the earlier period and the later one drops to 0; the
            // employer total is expected at 60 and nothing is logged.
            Assert.Equal("60", Period(z, Key1).Premies["BPFSGB"].Deelfondsbedrag);
            Assert.Equal("0", Period(z, Key2).Premies["BPFSGB"].Deelfondsbedrag);
            Assert.Equal("60", z[1].Werkgevers["123456789"].WerkgeverControletotalen.TotalePremiesWG);
            Assert.Empty(Log.Messages);
        }

        [Fact]
        public void NegativePremiumThatCannotBeSettledIsReported()
        {
            Zendingen z = Tree((1, "01012024", "31012024", "30"), (2, "01022024", "29022024", "-40"));
            Log.NegativePremiumKeys = new List<string> { Prefix + Key2 + ";BPFSGB" };

            Assert.False(new NegativePremium().Zendingen(z));
            // Only 30 can be taken: period 1 goes to 0, 30 − 40 leaves −10 on period 2, the step
            // returns false and logs one message.
            Assert.Equal("0", Period(z, Key1).Premies["BPFSGB"].Deelfondsbedrag);
            Assert.Equal("-10", Period(z, Key2).Premies["BPFSGB"].Deelfondsbedrag);
            Assert.Single(Log.Messages);
        }

        [Fact]
        public void ApplyFormatGivesWholeCentsAndTwoDecimalHours()
        {
            Zendingen z = Tree((1, "01012024", "31012024", "-12,34"));
            z[1].Werkgevers["123456789"].WerkgeverControletotalen.TotalePremiesWG = "-12,34";

            Assert.True(new ApplyFormat(new Validate()).Zendingen(z));
            LoonPeriode l = Period(z, Key1);
            // Amounts become whole cents with no separator ("2500,5" → "250050", "-12,34" →
            // "-1234"), hours keep two decimals after a comma, and the day count is left as it
            // was.
            Assert.Equal("250050", l.FBOLoonsom);
            Assert.Equal("240000", l.PensioengevendLoon);
            Assert.Equal("21", l.AantalDagenWFSV);
            Assert.Equal("160,50", l.UitbetaaldeUren);
            Assert.Equal("-1234", l.Premies["BPFSGB"].Deelfondsbedrag);
            Assert.Equal("-1234", l.WerknemerControletotalen.TotalePremiesWN);
            Assert.Equal("-1234", z[1].Werkgevers["123456789"].WerkgeverControletotalen.TotalePremiesWG);
        }

        [Fact]
        public void TruncateCutsANameToItsLengthAndLeavesNumbersOfMorePartsWhole()
        {
            Validate validate = new Validate();

            // The name is cut to 22 characters, while the two number-like values come back
            // unchanged.
            Assert.Equal("Schoonmaakbedrijf De B", validate.Truncate("Schoonmaakbedrijf De Bezem BV", "Werkgever.Naam", false));
            Assert.Equal("123456789L01", validate.Truncate("123456789L01", "Werkgever.Loonheffingennummer", false));
            Assert.Equal("38,50", validate.Truncate("38,50", "LoonPeriode.UitbetaaldeUren", false));
        }
    }
}
