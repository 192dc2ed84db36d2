/*
 * The contract for the HTTP layer: typed GET, PUT, DELETE and generic send calls that return raw
 * responses, a POST that takes prepared content, and a reader that deserializes response content.
 */
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace EvriRia.Core.Services
{
    public interface IHttpService 
    {
        Task<T> ReadContentAsync<T>(HttpResponseMessage response);

        Task<HttpResponseMessage> PutAsync<T>(string url, T content);

        Task<HttpResponseMessage> SendAsync<T>(string url, T content, HttpMethod type);

        Task<HttpResponseMessage> GetAsync<T>(string url);

        Task<HttpResponseMessage> PostAsync(string url, HttpContent content);

        /// <summary>
        /// UserContextService clears this and refills it with user id, name and token after a
        /// successful login.
        /// </summary>
        Dictionary<string, string> DefaultHeader { get; set; }

        Task<byte[]> DownloadRequest(string url);

        Task<HttpResponseMessage> DeleteAsync<T>(string url);
    }
}
