namespace Melviria.EvriroXML
{
	/// <summary>
	/// Summary description for Structs
	/// </summary>
	public class Structs
	{

		#region Constructors and Destructors

		public Structs()
		{
		}

		#endregion Constructors and Destructors

		#region ChoiceType

		/// <summary>
		/// Struktuur met alle relevante velden van het ChoiceType element
		/// </summary>
		public struct ChoiceType
		{
			// Constructors
			public ChoiceType(string choiceName, string choiceTextLeft, string choiceTextCentre, string choiceTextRight)
				: this()
			{
				// The key-less constructor leaves ChoiceKey null, since this() only zeroes the
				// fields.
				this.ChoiceName = choiceName;
				this.ChoiceTextLeft = choiceTextLeft;
				this.ChoiceTextCentre = choiceTextCentre;
				this.ChoiceTextRight = choiceTextRight;
			}
			public ChoiceType(string choiceName, string choiceKey, string choiceTextLeft, string choiceTextCentre, string choiceTextRight)
				: this()
			{
				this.ChoiceName = choiceName;
				this.ChoiceKey = choiceKey;
				this.ChoiceTextLeft = choiceTextLeft;
				this.ChoiceTextCentre = choiceTextCentre;
				this.ChoiceTextRight = choiceTextRight;
			}

			public string ChoiceName { get; set; }
			public string ChoiceKey { get; set; }
			public string ChoiceTextLeft { get; set; }
			public string ChoiceTextCentre { get; set; }
			public string ChoiceTextRight { get; set; }

			/// <summary>
			/// Empty or null parts still add their separating space, so missing texts leave extra
			/// spaces in the result.
			/// </summary>
			public override string ToString()
			{
				return this.ChoiceTextLeft + " " + this.ChoiceTextCentre + " " + this.ChoiceTextRight;
			}
		}

		#endregion ChoiceType

		#region CodeList

		/// <summary>
		/// Struktuur met Code en Betekenis als properties
		/// </summary>
		public struct CodeList
		{
			/// <summary>
			/// Code and Betekenis are private, so they can only be set through the constructor and
			/// read through ToCode and ToString.
			/// </summary>
			private string Code { get; set; }
			private string Betekenis { get; set; }
			public CodeList(string code, string betekenis)
				: this()
			{
				this.Code = code;
				this.Betekenis = betekenis;
			}

			/// <summary>
			/// Throws NullReferenceException when the record was built with a null meaning or via
			/// default(CodeList).
			/// </summary>
			public override string ToString()
			{
				return this.Betekenis.ToString();
			}

			/// <summary>
			/// Throws NullReferenceException when the record was built with a null code or via
			/// default(CodeList).
			/// </summary>
			public string ToCode()
			{
				return this.Code.ToString();
			}
		}
		
		#endregion CodeList

		#region Element

		/// <summary>
		///  Struktuur met alle relevante velden van het Element element
		///	 Verplicht: Geeft aan of het element verplicht is
		///  Format: het formaat van het element
		///	 Controle: Geeft aan wat voor controle er over het opgegeven element moet worden uitgevoerd.
		/// </summary>
		public struct Element
		{
			// Constructors
			public Element(bool verplicht, string format)
				: this()
			{
				this.Verplicht = verplicht;
				this.Format = format;
			}
			public Element(bool verplicht, Enums.Controle controle)
				: this()
			{
				this.Verplicht = verplicht;
				this.Controle = controle;
			}
			/// <summary>
			/// Without a control argument, Controle keeps the enum's zero value.
			/// </summary>
			public Element(bool verplicht, string format, Enums.Controle controle)
				: this()
			{
				this.Verplicht = verplicht;
				this.Format = format;
				this.Controle = controle;
			}
			/// <summary>
			/// UnlawfulChars stays null unless this constructor is used.
			/// </summary>
			public Element(bool verplicht, string format, Enums.Controle controle, string unlawfulChars)
				: this()
			{
				this.Verplicht = verplicht;
				this.Format = format;
				this.Controle = controle;
				this.UnlawfulChars = unlawfulChars;
			}

			public bool Verplicht { get; set; }
			public string Format { get; set; }
			public Enums.Controle Controle { get; set; }
			public string UnlawfulChars { get; set; }
		}

		#endregion Element

		#region FondsenTabel

		/// <summary>
		/// Fondsen en deelfondsen
		/// 
		/// Code Fonds: de 3 de en 4de positie op het veld Fonds van een sluitend salaris
		/// Code DeelFonds: de 5de positie op het veld Fonds van een sluitend salaris
		/// Naam DeelFondsen: Naam van het maatschappijtak van het deelfonds bij Evriro
		/// Toelichting: Omschrijving fonds
		/// </summary>
		public struct FondsenTabel
		{
			/// <summary>
			/// All four fields are private and fixed by the constructor; each one is read through
			/// its own To method below.
			/// </summary>
			private string CodeFonds { get; set; }
			private string CodeDeelFonds { get; set; }
			private string NaamDeelFonds { get; set; }
			private string Toelichting { get; set; }

			public FondsenTabel(string codeFonds, string codeDeelFonds, string naamDeelFonds, string toelichting)
				: this()
			{
				this.CodeFonds = codeFonds;
				this.CodeDeelFonds = codeDeelFonds;
				this.NaamDeelFonds = naamDeelFonds;
				this.Toelichting = toelichting;
			}

			/// <summary>
			/// Like the other accessors here, this throws on a null field, including on
			/// default(FondsenTabel).
			/// </summary>
			public string ToFonds()
			{
				return this.CodeFonds.ToString();
			}

			public string ToDeelFonds()
			{
				return this.CodeDeelFonds.ToString();
			}

			public string ToNaam()
			{
				return this.NaamDeelFonds.ToString();
			}

			public override string ToString()
			{
				return this.Toelichting.ToString();
			}
		}

		#endregion FondsenTabel
	}
}
