namespace App.Responses
{
    using System.Threading.Tasks;
    using System.Text;
#if NET461 || NET6_0 || NET6_0_OR_GREATER
    using System.Security.Authentication;
#endif
internal static class ResponseBodyReader
    {
        public static async Task<IResponse> ReadResponseAsync(GalsaZa.WebDAV.Client.IWebResponse response, System.Uri requestUri)
        {
            string body;
            using (System.IO.Stream stream = await response.GetResponseStreamAsync())
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream, response.Encoding))
            {
                body = await reader.ReadToEndAsync();
            }
            if (string.IsNullOrEmpty(body) || !response.Status.Equals(GalsaZa.WebDAV.Client.HttpStatus.MultiStatus))
                return new global::App.WebDav.ErrorResponse(response);
            return await MultistatusResponse.LoadAsync(body, requestUri);
        }
    }
}
