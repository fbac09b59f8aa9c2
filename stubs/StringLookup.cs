// Stand-in for the program's hidden string table, which is not part of this repository.
// By the owner's rule no hidden string is decoded or written out here: each lookup returns
// its offset as a decimal number, so the program opens resources and files under those
// placeholder names (shipped as blank art and silent sound, see README.md).
using System.Globalization;

namespace StringTable
{
    public static class StringLookup
    {
        public static string CO8IeqmSDG(int offset)
        {
            return offset.ToString(CultureInfo.InvariantCulture);
        }
    }
}
