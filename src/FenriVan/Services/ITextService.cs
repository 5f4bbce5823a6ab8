/*
 * Asynchronously delivers the list of intro texts.
 */
using FenriVan.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenriVan.Services
{
	public interface ITextService
	{
		Task<List<IntroText>> GetIntroTexts();

	}
}
