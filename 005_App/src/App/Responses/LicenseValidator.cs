/*
 * Checks a license, given as an XML string, against a list of accepted product names, then decides
 * whether it has expired and whether this build falls outside its upgrade window. ValidateLicense
 * is the entry point. It caches the signature and expiry results in static fields for an hour per
 * license text, re-reads the upgrade dates on every call, and throws InvalidLicenseException when
 * the signature check fails or the upgrade window has ended. The static fields are shared
 * process-wide without locking. IsUpgradeExpired reads licenseType, which only IsSignatureValid
 * sets, so a signature check must have run first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

using GalsaZa.WebDAV.Client.Exceptions;

namespace App.Responses
{
    using Dav;
    internal class LicenseValidator
    {
        /// <summary>
        /// Time of the last full check; MinValue makes the first call always run it.
        /// </summary>
        private static DateTime lastCheckTime = DateTime.MinValue;
        /// <summary>
        /// License text of the last full check; a different text forces a new check even within the
        /// hour.
        /// </summary>
        private static string lastLicense = null;
        private static bool isSignatureValid = false;
        private static bool isEvaluation = false;
        private static bool isLicenseExpired = true;
        private static bool isUpgradeExpired = true;
        /// <summary>
        /// Set only on the subscription-date path of IsUpgradeExpired, and shown in the
        /// upgrade-expired message.
        /// </summary>
        private static DateTime upgradeExpirationDate = DateTime.MinValue;
        /// <summary>
        /// Values read from the license XML by the parsing methods, kept between calls for the
        /// error message in ValidateLicense.
        /// </summary>
        private static string productName = null;
        private static string licenseType = null;
        private static string subscriptionDate = null;
        private static string upgradeExpiration = null;

        internal static bool IsEvaluationMode
        {
            get { return isEvaluation; }
        }

        /// <summary>
        /// Builds a new B on each call and imports into it only a public exponent and modulus,
        /// decoded from base64 strings returned by DavNames.
        /// </summary>
        private static B CreateRsa()
        {
            B rsa = new B();
            rsa.ImportParameters(new RSAParameters()
            {
                Exponent = Convert.FromBase64String(DavNames.BX()),
                Modulus = Convert.FromBase64String(DavNames.Bx())
            });
            return rsa;
        }

        /// <summary>
        /// Parses the license twice. The first pass captures the outer XML of the first element
        /// named by DavNames.BY() as the payload to verify. The second walks every element and
        /// picks up the signature, product name, contact value and license type by lowercase local
        /// name. Any read failure or missing field ends in InvalidLicenseException. It then
        /// requires the product to be in productNames and the contact value not to equal
        /// DavNames.bA() before verifying. If verification itself throws, it returns false rather
        /// than throwing.
        /// </summary>
        private static bool IsSignatureValid(string license, string[] productNames)
        {
            string licenseXml = null;
            string signature = null;
            string contactEmail = null;
            bool licenseIsValid;
            bool licenseInProductList;
            B rsa;
            try
            {
                // The outer XML, tags included, is the exact text that is verified, so any change
                // of whitespace or attribute order inside it makes verification fail.
                using (StringReader stringReader = new StringReader(license))
                {
                    using (XmlReader XmlReader = XmlReader.Create(stringReader, new XmlReaderSettings()))
                    {
                        if (XmlReader.ReadToFollowing(DavNames.BY()))
                        {
                            licenseXml = XmlReader.ReadOuterXml();
                        }
                    }
                }
                using (StringReader stringReader = new StringReader(license))
                {
                    using (XmlReader XmlReader = XmlReader.Create(stringReader, new XmlReaderSettings()))
                    {
                        // The walk covers the whole document, so a later element with the same
                        // name overwrites an earlier value.
                        XmlReader.MoveToContent();
                        while (XmlReader.Read())
                        {
                            if (XmlReader.NodeType == XmlNodeType.Element)
                            {
                                // Local names are lowercased before comparison, so matching
                                // ignores case, and namespaces are not considered.
                                string elementName = XmlReader.LocalName.ToLower();
                                if (elementName == DavNames.B())
                                {
                                    signature = XmlReader.ReadString();
                                }
                                else if (elementName == DavNames.By())
                                {
                                    productName = XmlReader.ReadString().Trim();
                                }
                                else if (elementName == DavNames.BZ())
                                {
                                    contactEmail = XmlReader.ReadString().Trim();
                                }
                                else if (elementName == DavNames.Bz())
                                {
                                    licenseType = XmlReader.ReadString().Trim();
                                }
                            }
                        }
                    }
                }
                if (licenseXml == null || signature == null || productName == null || contactEmail == null || licenseType == null)
                {
                    throw new InvalidLicenseException(LocalizedStrings.LocalizedText42());
                }
            }
            catch
            {
                throw new InvalidLicenseException(LocalizedStrings.LocalizedText49());
            }

            licenseInProductList = false;
            // The match is exact and case-sensitive against the trimmed product value, and an
            // empty productNames array always fails.
            foreach (string productToCheck in productNames)
            {
                if (productName == productToCheck)
                {
                    licenseInProductList = true;
                    break;
                }
            }
            if (!licenseInProductList)
            {
                throw new InvalidLicenseException(LocalizedStrings.LocalizedText45());
            }

            // This case throws a plain Exception, not InvalidLicenseException, so callers that
            // catch only the latter will not handle it.
            if (contactEmail == DavNames.bA())
            {
                throw new Exception(LocalizedStrings.LocalizedText14());
            }
            rsa = CreateRsa();
            try
            {
                // The payload is encoded as UTF-16 (Encoding.Unicode) before being checked against
                // the base64-decoded signature; a malformed base64 signature also yields false.
                licenseIsValid = rsa.A(Encoding.Unicode.GetBytes(licenseXml), new r(), Convert.FromBase64String(signature));
            }
            catch
            {
                licenseIsValid = false;
            }
            return licenseIsValid;
        }

        /// <summary>
        /// Reads the first DavNames.ba() element under the first DavNames.BY() element, and returns
        /// false if there is none. The value DavNames.m() maps to DateTime.MaxValue; anything else
        /// is parsed with the culture named by DavNames.bB() and compared with local now, so a date
        /// equal to now is not yet expired.
        /// </summary>
        private static bool IsLicenseExpired(string license)
        {
            string expirationDateString = null;
            using (StringReader stringReader = new StringReader(license))
            {
                using (XmlReader XmlReader = XmlReader.Create(stringReader, new XmlReaderSettings()))
                {
                    if (XmlReader.ReadToFollowing(DavNames.BY()) && XmlReader.ReadToDescendant(DavNames.ba()))
                    {
                        expirationDateString = XmlReader.ReadString().Trim();
                    }
                }
            }
            if (expirationDateString != null)
            {
                DateTime licenseExpirationDate;
                try
                {
                    licenseExpirationDate = expirationDateString == DavNames.m() ? DateTime.MaxValue : DateTime.Parse(expirationDateString, CultureInfo.GetCultureInfo(DavNames.bB()));
                }
                catch
                {
                    throw new InvalidLicenseException(LocalizedStrings.LocalizedText40());
                }

                return licenseExpirationDate < DateTime.Now;
            }
            return false;
        }

        /// <summary>
        /// Compares dates against GetBuildDate, not the clock. An explicit upgrade expiration takes
        /// precedence. Otherwise, for license types other than DavNames.bc(), the window ends one
        /// year and one day after the subscription date: a subscription date S gives S plus one
        /// year plus one day, and a build dated on or after that is rejected.
        /// </summary>
        private static bool IsUpgradeExpired(string license)
        {
            // subscriptionDate and upgradeExpiration are static and are only overwritten when
            // their elements are found, so values from an earlier license can carry into this
            // call.
            using (StringReader stringReader = new StringReader(license))
            {
                using (XmlReader XmlReader = XmlReader.Create(stringReader, new XmlReaderSettings()))
                {
                    if (XmlReader.ReadToFollowing(DavNames.BY()))
                    {
                        XmlReader.MoveToContent();
                        while (XmlReader.Read())
                        {
                            if (XmlReader.NodeType == XmlNodeType.Element)
                            {
                                string elementName = XmlReader.LocalName.ToLower();
                                if (elementName == DavNames.bb())
                                {
                                    subscriptionDate = XmlReader.ReadString().Trim();
                                }
                                else if (elementName == DavNames.bC())
                                {
                                    upgradeExpiration = XmlReader.ReadString().Trim();
                                }
                            }
                        }
                    }
                }
            }

            // A missing or empty upgrade expiration falls through to the subscription rule.
            if (!string.IsNullOrEmpty(upgradeExpiration))
            {
                DateTime licenseExpirationDate;
                try
                {
                    licenseExpirationDate = DateTime.Parse(upgradeExpiration, CultureInfo.GetCultureInfo(DavNames.bB()));
                }
                catch
                {
                    throw new InvalidLicenseException(LocalizedStrings.LocalizedText41());
                }

                // A build dated exactly on the expiration date already counts as expired.
                return licenseExpirationDate <= GetBuildDate();
            }

            // For license type DavNames.bc() with no explicit date, the result is false. For other
            // types, a missing subscription date fails to parse and ends in
            // InvalidLicenseException.
            if (licenseType.ToLower() != DavNames.bc())
            {
                DateTime subscriptionExpirationDate;
                try
                {
                    subscriptionExpirationDate = subscriptionDate == DavNames.m() ? DateTime.MaxValue : DateTime.Parse(subscriptionDate, CultureInfo.GetCultureInfo(DavNames.bB()));
                }
                catch
                {
                    throw new InvalidLicenseException(LocalizedStrings.LocalizedText40());
                }
                // MaxValue is kept as it is because AddYears on it would throw.
                upgradeExpirationDate = subscriptionExpirationDate == DateTime.MaxValue
                    ? DateTime.MaxValue
                    : subscriptionExpirationDate.AddYears(1).AddDays(1);
                return upgradeExpirationDate <= GetBuildDate();
            }

            return false;
        }

        /// <summary>
        /// Parses D.A with the same culture as the license dates, giving a fixed date for every
        /// upgrade comparison.
        /// </summary>
        private static DateTime GetBuildDate()
        {
            return DateTime.Parse(D.A, CultureInfo.GetCultureInfo(DavNames.bB()));
        }

        /// <summary>
        /// Reuses the cached isSignatureValid unless it is over an hour old or the text differs.
        /// The evaluation flag is set whenever the text contains DavNames.bA() and is never
        /// cleared. After a valid signature, the upgrade check runs on every call, and its failure
        /// message embeds the upgrade expiration date and the URL-encoded product, type and
        /// subscription values.
        /// </summary>
        public static void ValidateLicense(string license, string[] productNames)
        {
            // For example, the same text checked again 61 minutes after the last check is
            // re-validated, while at 59 minutes the cached result is used.
            if (lastCheckTime.AddHours(1) < DateTime.Now || license != lastLicense)
            {
                isSignatureValid = IsSignatureValid(license, productNames);
                isLicenseExpired = IsLicenseExpired(license);
                lastLicense = license;
                lastCheckTime = DateTime.Now;
            }

            if (license.IndexOf(DavNames.bA()) >= 0)
            {
                isEvaluation = true;
            }

            if (!isSignatureValid)
            {
                throw new InvalidLicenseException(LocalizedStrings.LocalizedText48());
            }

            isUpgradeExpired = IsUpgradeExpired(license);
            if (isUpgradeExpired)
            {
                throw new InvalidLicenseException(
                    string.Format(LocalizedStrings.LocalizedText56(),
                    upgradeExpirationDate.ToString(DavNames.bD()),
                    WebUtility.UrlEncode(productName),
                    WebUtility.UrlEncode(licenseType),
                    WebUtility.UrlEncode(subscriptionDate))
                    );
            }
        }
    }
}
