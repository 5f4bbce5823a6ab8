/*
 * Contract for the REST access layer: given a query parameter, asynchronously fetch a fresh list
 * of lexicon entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using FenriVan.Models;
using FenriVan.Services;

namespace FenriVan.Services
{
    //RefreshDataAsync ListCollection asynchrone anstossen
    public interface ILexRestService
    {
        Task<List<LexItem>> RefreshDataAsync(string param);

    }
}
