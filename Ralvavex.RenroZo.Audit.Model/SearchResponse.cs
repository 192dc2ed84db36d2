/*
 * Returns a list of Filter rows with RecordCount, which is set independently of the list's length.
 */
using System.Collections.Generic;

namespace Ralvavex.RenroZo.Audit.Model
{
    public class SearchResponse
    {
        public List<Filter> Result { get; set; }

        public int RecordCount { get; set; }
    }
}
