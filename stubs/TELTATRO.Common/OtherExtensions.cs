// Stand-in for the maker's shared library (TELTATRO.Common.OtherExtensions): only the members
// that the Tenancy libraries call.
namespace TELTATRO.Common.OtherExtensions;

public static class StringExtensions
{
    /// <summary>
    /// Appends "/" unless the text already ends with one, so relative paths resolve under it.
    /// </summary>
    public static string EnsureLastSlash(this string text) => text.EndsWith('/') ? text : text + "/";

    public static Uri ToAbsoluteUri(this string text) => new Uri(text, UriKind.Absolute);
}
