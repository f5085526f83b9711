/*
 * Gathers WebDAV status codes, namespace strings and PropertyName values built from calls on
 * DavNames. Each StandardPropertyNN pairs a name from DavNames with the namespace from
 * DavNames.ab(), and AlternateNamespace and ResourceNamespace come from further calls.
 * AllProperties lists eleven of the twenty-one properties in a fixed order that differs from their
 * numbering.
 */
using System.Net;
using System.Collections.Generic;
using GalsaZa.WebDAV.Client;

namespace App.Responses
{
    using Dav;
    internal class WebDavPropertyNames
    {
        /// <summary>
        /// A const, unlike the namespace fields further down, which are computed at type
        /// initialization.
        /// </summary>
        public const string DefaultNamespace = "DAV:";

        /// <summary>
        /// Cast from numeric codes that HTTP defines as 424 Failed Dependency, 423 Locked and 308
        /// Permanent Redirect.
        /// </summary>
        public const HttpStatusCode FailedDependencyStatus = (HttpStatusCode)424;
        public const HttpStatusCode LockedStatus = (HttpStatusCode)423;
        public const HttpStatusCode PermanentRedirectStatus = (HttpStatusCode)308;

        /// <summary>
        /// These are static readonly rather than const because they are built by calling DavNames
        /// during type initialization, and all of them share the namespace DavNames.ab().
        /// </summary>
        public static readonly PropertyName StandardProperty01 = new PropertyName(DavNames.bd(), DavNames.ab());
        public static readonly PropertyName StandardProperty02 = new PropertyName(DavNames.bE(), DavNames.ab());
        public static readonly PropertyName StandardProperty03 = new PropertyName(DavNames.be(), DavNames.ab());
        public static readonly PropertyName StandardProperty04 = new PropertyName(DavNames.bF(), DavNames.ab());
        public static readonly PropertyName StandardProperty05 = new PropertyName(DavNames.bf(), DavNames.ab());
        public static readonly PropertyName StandardProperty06 = new PropertyName(DavNames.bG(), DavNames.ab());
        public static readonly PropertyName StandardProperty07 = new PropertyName(DavNames.bg(), DavNames.ab());
        public static readonly PropertyName StandardProperty08 = new PropertyName(DavNames.bH(), DavNames.ab());
        public static readonly PropertyName StandardProperty09 = new PropertyName(DavNames.bh(), DavNames.ab());
        public static readonly PropertyName StandardProperty10 = new PropertyName(DavNames.bI(), DavNames.ab());
        public static readonly PropertyName StandardProperty11 = new PropertyName(DavNames.bi(), DavNames.ab());
        public static readonly PropertyName StandardProperty12 = new PropertyName(DavNames.bJ(), DavNames.ab());
        public static readonly PropertyName StandardProperty13 = new PropertyName(DavNames.bj(), DavNames.ab());
        public static readonly PropertyName StandardProperty14 = new PropertyName(DavNames.bK(), DavNames.ab());
        public static readonly PropertyName StandardProperty15 = new PropertyName(DavNames.bk(), DavNames.ab());
        public static readonly PropertyName StandardProperty16 = new PropertyName(DavNames.bL(), DavNames.ab());
        public static readonly PropertyName StandardProperty17 = new PropertyName(DavNames.bl(), DavNames.ab());
        public static readonly PropertyName StandardProperty18 = new PropertyName(DavNames.bM(), DavNames.ab());
        public static readonly PropertyName StandardProperty19 = new PropertyName(DavNames.bm(), DavNames.ab());
        public static readonly PropertyName StandardProperty20 = new PropertyName(DavNames.bN(), DavNames.ab());
        public static readonly PropertyName StandardProperty21 = new PropertyName(DavNames.bn(), DavNames.ab());

        public static readonly string AlternateNamespace = DavNames.bO();
        public static readonly string ResourceNamespace = DavNames.bo();

        /// <summary>
        /// This list must stay below the StandardProperty fields, because static initializers run
        /// in textual order and placing it above them would fill it with nulls. The list is mutable
        /// and shared, so one caller's Add or Remove changes it for every caller.
        /// </summary>
        public static readonly List<PropertyName> AllProperties = new List<PropertyName>(new PropertyName[] {
        StandardProperty08,
        StandardProperty06,
        StandardProperty12,
        StandardProperty09,
        StandardProperty10,
        StandardProperty11,
        StandardProperty15,
        StandardProperty02,
        StandardProperty03,
        StandardProperty13,
        StandardProperty18
        });
    }
}
