/*
 * Asynchronously delivers lexicon entries for a query parameter.
 */
using System.Collections.Generic;

using System.Threading.Tasks;
using FenriVan.Models;

namespace FenriVan.Services
{
	public interface ILexItemManager
	{
		Task<List<LexItem>> GetTasksAsync(string param);
	}
}
