/*
 * Sends the app's HTTP requests against Config.BaseUrl. Each call uses a new HttpClient built on
 * ModernHttpClient's NativeMessageHandler, which is disposed when the call ends. The headers held
 * in DefaultHeader are copied onto every request except DownloadRequest's. The request methods
 * return the HttpResponseMessage only for a success status code and null for any other status, and
 * callers such as AuditService turn that null into an InvalidSession message. Transport errors are
 * not caught here; they surface as exceptions from the returned task.
 */
using EvriRia.Core.Messages;
using ModernHttpClient;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace EvriRia.Core.Services
{
    public class HttpService : IHttpService
    {
        /// <summary>
        /// A shared, mutable header set read on every call. Keys are unique, so each header is
        /// added once per request, and changes last for the lifetime of this instance.
        /// </summary>
        public Dictionary<string, string> DefaultHeader { get; set; } = new Dictionary<string, string>();

        public async Task<T> ReadContentAsync<T>(HttpResponseMessage response)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
        public async Task<HttpResponseMessage> PutAsync<T>(string url ,T content)
        {
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                foreach (var header in DefaultHeader)
                {
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
                var jsoncontent = Newtonsoft.Json.JsonConvert.SerializeObject(content);
                var baseUrl = Config.BaseUrl + url;
                var httpContent = new StringContent(jsoncontent, Encoding.UTF8, "application/json");

                var response = await client.PutAsync(new Uri(baseUrl), httpContent);
                // HttpClient's default completion option buffers the body before the await
                // returns, so the caller can still read it after the client is disposed. A
                // non-success status falls through to the null below.
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }
            }
            return null;
        }

        public async Task<HttpResponseMessage> SendAsync<T>(string url, T content , HttpMethod type)
        {
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                var baseUrl = Config.BaseUrl + url;
                var request = new HttpRequestMessage()
                {
                    RequestUri = new Uri(baseUrl),
                    Method = type
                };
                // Accept: text/plain is set on this request. Here the headers go on the request
                // message rather than on the client, unlike the other methods.
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/plain"));

                foreach (var header in DefaultHeader)
                {
                    request.Headers.Add(header.Key, header.Value);
                }

                // The body is always serialized as JSON, even when type is GET or DELETE. A null
                // content is sent as the text null.
                var httpContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
                request.Content = httpContent;
                var response = await client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }
            }
            return null;
        }

        public async Task<HttpResponseMessage> GetAsync<T>(string url)
        {
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                client.DefaultRequestHeaders.Accept.Clear();
               
                foreach (var header in DefaultHeader)
                {
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }

                var baseUrl = Config.BaseUrl + url;
                var response = await client.GetAsync(baseUrl);
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }
            }
            return null;
        }

        public async Task<HttpResponseMessage> DeleteAsync<T>(string url)
        {
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                client.DefaultRequestHeaders.Accept.Clear();

                foreach (var header in DefaultHeader)
                {
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }

                var baseUrl = Config.BaseUrl + url;
                var response = await client.DeleteAsync(baseUrl);
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }
            }
            return null;
        }

        public async Task<HttpResponseMessage> PostAsync(string url, HttpContent content)
        {
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                client.DefaultRequestHeaders.Accept.Clear();
              
                foreach (var header in DefaultHeader)
                {
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
                var baseUrl = Config.BaseUrl + url;
                // The caller's content is sent exactly as built, so its content type and multipart
                // boundary (as in UploadAuditImages) pass through unchanged.
                var response = await client.PostAsync(baseUrl, content);
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }
            }
            return null;
        }

        public async Task<byte[]> DownloadRequest(string url)
        {
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                client.DefaultRequestHeaders.Accept.Clear();
                // The url is used as given, without Config.BaseUrl or DefaultHeader.
                // GetByteArrayAsync throws on a non-success status rather than returning null like
                // the other methods.
                return await client.GetByteArrayAsync(url);
            }
        }
    }
}
