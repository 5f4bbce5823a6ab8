/*
 * Tracks recently used sentence ids so that the same sentence is not offered again too soon.
 * Repetition both checks an id and records it.
 */
using System;
using System.Collections.Generic;

namespace FenriVan.Helpers
{
    public class UsedPhrases
    {
        List<Int32> _phraselist;
        public List<int> PhraseList
        {
            get { return _phraselist; }
        }

        public UsedPhrases()
        {
            _phraselist = new List<Int32>();
        }

        /// <summary>
        /// Returns true for an id already in the list and leaves the list untouched. Otherwise it
        /// trims the list if needed, adds the id and returns false. The window is satzcount - 2,
        /// capped at 50 when satzcount &gt; 35. Example: with satzcount 10 the window is 8. Once 9
        /// ids are held, the next new id drops the oldest 5 and is then added, leaving 5. With
        /// satzcount ≤ 2 the window is ≤ 0 and the list is never trimmed.
        /// </summary>
        public bool Repetition(int satzid, int satzcount)
        {

            int steps;
            if (satzcount > 35)
            {
                steps = Math.Min(50, satzcount - 2);

            }
            else
            {
                steps = (satzcount - 2);
            }

            if (_phraselist.Contains(satzid))
            {
                return true;
            }

            if (steps > 0 && (_phraselist.Count > steps))
            {
                _phraselist.RemoveRange(0, Math.Min(5, _phraselist.Count));
            }

            _phraselist.Add(satzid);
            return false;
        }
    }
}
