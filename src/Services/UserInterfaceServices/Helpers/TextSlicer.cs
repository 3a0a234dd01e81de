using System.Collections.Generic;
using System.Linq;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    /// <summary>
    /// Cuts a text into consecutive parts at the given positions, e.g. "ab cd" at [2] gives
    /// "ab" and " cd". Positions outside the text or repeated are ignored; no part is empty.
    /// </summary>
    public class TextSlicer : ITextSlicer
    {
        public IList<string> SliceAtGivenIndexes(string textToSlice, IList<int> slicingPositions)
        {
            var parts = new List<string>();
            if (string.IsNullOrEmpty(textToSlice))
            {
                return parts;
            }

            IEnumerable<int> cuts = (slicingPositions ?? new List<int>())
                .Where(position => position > 0 && position < textToSlice.Length)
                .Distinct()
                .OrderBy(position => position);

            int start = 0;
            foreach (int cut in cuts)
            {
                parts.Add(textToSlice.Substring(start, cut - start));
                start = cut;
            }

            parts.Add(textToSlice.Substring(start));
            return parts;
        }
    }
}
