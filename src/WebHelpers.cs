using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace Zi
{
    /// <summary>
    /// HTTP requests to the center server. The answer reaches httpResCallbackHandler before the
    /// request returns.
    /// </summary>
    public static class WebHelpers
    {
        public delegate void HttpResCallback(bool isSuccess, HttpStatusCode httpStatusCode, string response);

        public static event HttpResCallback httpResCallbackHandler;

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Sends a GET (no json) or a POST of json, waits for the answer and hands it on. A failed
        /// connection gives status 0 and no response.
        /// </summary>
        public static void CreatHttpRequest(string url, string apiKey, string json = null)
        {
            bool isSuccess = false;
            HttpStatusCode httpStatusCode = (HttpStatusCode)0;
            string response = null;
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(json == null ? HttpMethod.Get : HttpMethod.Post, url))
                {
                    if (apiKey != null)
                    {
                        request.Headers.TryAddWithoutValidation("X-Api-Key", apiKey);
                    }
                    if (json != null)
                    {
                        request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                    }
                    using (HttpResponseMessage answer = client.Send(request))
                    using (StreamReader reader = new StreamReader(answer.Content.ReadAsStream(), Encoding.UTF8))
                    {
                        httpStatusCode = answer.StatusCode;
                        isSuccess = answer.IsSuccessStatusCode;
                        response = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                // No answer (refused, timed out, bad address): a failed request with no status.
                isSuccess = false;
                httpStatusCode = (HttpStatusCode)0;
                response = null;
            }

            HttpResCallback handler = httpResCallbackHandler;
            if (handler != null)
            {
                handler(isSuccess, httpStatusCode, response);
            }
        }
    }
}
