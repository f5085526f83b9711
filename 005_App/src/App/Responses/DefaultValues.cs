/*
 * Stores one string, read from Dav.DavNames.b() once when the class initializes.
 */
using System.Security.Cryptography.X509Certificates;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Logger;

namespace App.Responses
{
	internal static class DefaultValues
	{
		public static string DefaultSetting = Dav.DavNames.b();
	}
}
