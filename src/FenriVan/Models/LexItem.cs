/*
 * Plain data holder for one lexicon entry. ILexRestService and ILexItemManager deliver lists of
 * these.
 */
namespace FenriVan.Models
{
  public class LexItem
  {
    public string Id { get; set; }

		/// <summary>
		/// Most fields come as a pair, one named with an L suffix and one without. Id, Head and
		/// CanformPlus have no such pair, and no code here fills any of them.
		/// </summary>
		public string CanformL { get; set; }
    public string Canform { get; set; }

		public string CanformPlus { get; set; }
		    
		public string Head { get; set; }

		public string DefinitionL { get; set; }
		public string Definition { get; set; }

    public string PartofspL { get; set; }
    public string Partofsp { get; set; }

    public string EntryformL { get; set; }
    public string Entryform { get; set; }

    public string PatternL { get; set; }
    public string Pattern { get; set; }

    public string BauplanL { get; set; }
    public string Bauplan { get; set; }

    public string NatclauseL { get; set; }
    public string Natclause { get; set; }

    public string SynframeL { get; set; }
    public string Synframe { get; set; }

    public string SemtypeL { get; set; }
    public string Semtype { get; set; }

    public string RegpolL { get; set; }
    public string Regpol { get; set; }

    public string DomtopL { get; set; }
    public string Domtop { get; set; }

    public string JakcodeL { get; set; }
    public string Jakcode { get; set; }

    public string DescriptionL { get; set; }
    public string Description { get; set; }

		public string Constr1L { get; set; }
		public string Constr1 { get; set; }
	}
}
