namespace SolleFen.ImportBehavior
{
	/// <summary>
	/// Holds the parsed parts of a case-handling number as integers; it does no parsing or
	/// validation of its own.
	/// </summary>
	public class Fallbearbeitungsnummer
	{
		public int SozialleistungstraegerId { get; set; }
		public int GemeindeId { get; set; }
		public int LeistungstypId { get; set; }
		public int Jahr { get; set; }
		public int Neubezueger { get; set; }
		public int Dossiernummer { get; set; }
	}

}
