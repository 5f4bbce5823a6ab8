/*
 * Passes each search request straight to the injected REST service and returns its item list
 * unchanged; it keeps no state besides that service.
 */
using FenriVan.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenriVan.Services
{
    public class LexItemManager : ILexItemManager
    {
        ILexRestService restService;

        public LexItemManager (ILexRestService service)
        {
            restService = service;
        }

        public Task<List<LexItem>> GetTasksAsync(string suchbegriff)
        {
            return restService.RefreshDataAsync(suchbegriff);
        }

    }
}
