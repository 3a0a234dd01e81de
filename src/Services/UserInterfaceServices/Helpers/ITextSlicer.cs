/*
 * Declares slicing one string at a list of integer positions, returning a list of strings.
 */
using System.Collections.Generic;

namespace Installer.Services.UserInterfaceServices.Helpers
{
    public interface ITextSlicer
    {
        IList<string> SliceAtGivenIndexes(string textToSlice, IList<int> slicingPositions);
    }
}
