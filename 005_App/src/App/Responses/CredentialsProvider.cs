/*
 * Holds one ICredentials value and hands it back from GetCredential as a NetworkCredential,
 * whatever uri or authType is asked for.
 */
using GalsaZa.WebDAV.Client.Logger;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace App.Responses
{
    internal class CredentialsProvider : ICredentials
    {
        private ICredentials credentials;

        public ICredentials Credentials
        {
            get
            {
                return credentials;
            }
            set
            {
                credentials = value;
            }
        }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            // Any other stored ICredentials type makes this cast throw; a null value passes
            // through.
            return (NetworkCredential)credentials;
        }
    }
}
