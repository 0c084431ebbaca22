/*
 * Declares the data side of a declaration: a DataSet property plus loader methods, each taking a
 * DataAccessLayer and a year or period bounds.
 */
using Melviria;
using System.Data;

namespace Melviria.EvriroXML
{
    public interface IDeclarationData
    {
        DataSet DeclarationData { get; set; }

        void Arbeidsverhouding(DataAccessLayer dal,string LoonNr_Selection, int period_First, int periode_Selected);
        void KenmerkenAV(DataAccessLayer dal, string LoonNr_Selection, int period_First, int periode_Selected);
        void LoonPeriode(DataAccessLayer dal, int year, int period_First, int periode_Selected, string loonNr_Selection);
        void Persoon(DataAccessLayer dal, int year);
        /// <summary>
        /// Same as the overload above, but the result is narrowed by a loonNr selection string.
        /// </summary>
        void Persoon(DataAccessLayer dal, string loonNr_Selection, int year);
        void Inzender(DataAccessLayer dal, int year);
        void Premie(DataAccessLayer dal, int year, int period_First, int periode_Selected, string loonNr_Selection);
        void Werkgever(DataAccessLayer dal, int year);

    }
}
