/*
 * Simple text item with an id, returned in lists by ITextService.
 */
namespace FenriVan.Models
{
  public class IntroText
	{
	  public string Id { get; set; }

	  public string Text { get; set; }

  }

}
