/*
 * Gives the rest of the program one shared instance of each CodeDictionary code table as public
 * static fields, so every caller reads the same objects instead of building its own.
 */
namespace Melviria.EvriroXML
{
	public static class CodeProperty
	{
		/// <summary>
		/// These initializers run in declaration order before the class is first used. The fields
		/// are not readonly, so assigning a new instance replaces it for every later reader.
		/// </summary>
		public static CodeDictionary.AardArbeidsverhouding	AardArbeidsverhouding	= new CodeDictionary.AardArbeidsverhouding();
		public static CodeDictionary.Beroep					Beroep					= new CodeDictionary.Beroep();
		public static CodeDictionary.BurgerlijkeStaat		BurgerlijkeStaat		= new CodeDictionary.BurgerlijkeStaat();
		public static CodeDictionary.CAO					CAO						= new CodeDictionary.CAO();
		public static CodeDictionary.Geslacht				Geslacht				= new CodeDictionary.Geslacht();
		public static CodeDictionary.InvloedVerzekeringsplicht	InvloedVerzekeringsplicht	= new CodeDictionary.InvloedVerzekeringsplicht();
		public static CodeDictionary.LandenCode				LandenCode				= new CodeDictionary.LandenCode();
		public static CodeDictionary.Opdrachtgever			Opdrachtgever			= new CodeDictionary.Opdrachtgever();
		public static CodeDictionary.SoortRegel				SoortRegel				= new CodeDictionary.SoortRegel();
		public static CodeDictionary.SoortZending			SoortZending			= new CodeDictionary.SoortZending();
		public static CodeDictionary.TypeZending			TypeZending				= new CodeDictionary.TypeZending();
		public static CodeDictionary.ValutaCode				ValutaCode				= new CodeDictionary.ValutaCode();
		public static CodeDictionary.FondsenTabel			FondsenTabel			= new CodeDictionary.FondsenTabel();
	}
}
