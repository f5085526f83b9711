namespace GalsaZa.WebDAV.Client
{
	/// <summary>
	/// Hidden strings of the library read outside <see cref="Dav.DavNames"/>: each getter looks its own name
	/// up in the same string-table resource "Dav.DavNames" that the rights holder supplies; no values ship.
	/// </summary>
	internal static class ContentHelper
	{
		internal static string GetEncodingString() => Dav.DavNames.Get();
	}

	internal static class StringUtil
	{
		internal static string MessageSeparator() => Dav.DavNames.Get();
	}
}
