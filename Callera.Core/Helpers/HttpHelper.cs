/*
 * Wraps a RestSharp.Portable client for JSON calls to one service, with optional HTTP basic
 * sign-in and reporting of failures to an error resource on the same client. The client's
 * authenticator is the only sign-in state: SetUserCredentials sets it, Logout clears it, and
 * IsSignedIn reads it. Execute builds and sends a request, posts any failure to ReportError, and
 * turns the reply into an HttpResponse of the deserialized type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.IO;

using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using System.Net;
using Callera.Core.Model;
using System.Net.Http;
using Newtonsoft.Json;

namespace Callera.Core.Helpers
{
	public class HttpHelper
	{
        /// <summary>
        /// Shared by every call, so credentials set here apply to Execute and ReportError alike.
        /// </summary>
        private RestClient _client;
        /// <summary>
        /// A null or empty value turns error reporting off.
        /// </summary>
        private string _errorResource;

        public HttpHelper(string serviceUrl, string errorResource, string username = null, string password = null)
        {
            _client = new RestClient(serviceUrl);
            SetUserCredentials(username, password);
            _errorResource = errorResource;
        }

        public void SetUserCredentials(string username, string password)
        {
            // If either value is null, any authenticator already set is left in place.
            if (username != null && password != null)
            {
                _client.Authenticator = new HttpBasicAuthenticator(username, password);
            }
        }

        public void Logout()
        {
            this._client.Authenticator = null;
        }

        /// <summary>
        /// Returns the deserialized body with the real status code. Any exception, and any reply
        /// with an empty body, comes back as InternalServerError with default(T).
        /// </summary>
        public async Task<HttpResponse<T>> Execute<T>(string resource, IList<Parameter> parameters, HttpMethod method, object data)
        {
            try
            {
                // Setup request with resource and http method
                var request = new RestRequest(Path.Combine(_client.BaseUrl.ToString(), resource), method);

                // Add all parameters that were passed in 
                if (parameters != null)
                {
                    foreach (Parameter requestParams in parameters)
                    {
                        request.Parameters.Add(requestParams);
                    }
                }

                // Add a body if there was any data passed in
                if (data != null)
                {
                    // The empty name and RequestBody type make the serialized data the whole
                    // request body, not a named field.
                    request.AddParameter(new Parameter()
                    {
                        Name = String.Empty,
                        Type = ParameterType.RequestBody,
                        Value = request.Serializer.Serialize(data),
                        ContentType = request.Serializer.ContentType
                    });
                }

                // Execute the HTTP call and get the response
                IRestResponse response = await _client.Execute (request);

                // A non-OK status is reported but does not stop processing; the body is still read
                // below.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    ReportError(response);
                }

                // Any reply that still has a body falls through to here and is returned with its
                // real status code, so callers can tell a failure from success.
                if (response.RawBytes.Length > 0)
                {

                    String responseResult = Encoding.UTF8.GetString(response.RawBytes, 0, response.RawBytes.Length);

                    T t = JsonConvert.DeserializeObject<T>(responseResult);

                    return new HttpResponse<T>(response.StatusCode, t);
                }
            }

            catch (Exception ex)
            {
                ReportError(ex);
            }
                      
            // Example: a 204 reply with no body lands here and is returned as InternalServerError
            // with a null or default value.
            return new HttpResponse<T>(HttpStatusCode.InternalServerError, default(T));
        }

        public void ReportError(object data)
        {
            if (string.IsNullOrEmpty(_errorResource))
            {
                return;
            }
            else
            {
                try
                {
                    RestRequest request = new RestRequest(_errorResource, HttpMethod.Post);
                    // The request or exception object is posted as the body. The send is not
                    // awaited, and any exception raised while setting it up is swallowed.
                    request.AddBody(data);
                    _client.Execute(request);
                }
                catch
                {
                    //keep silent
                }
            }
        }

        public static async Task<byte[]> DownloadImage(string url)
        {
            try
            {
                Uri uri = null;
                // A relative or malformed URL, or any download failure, yields an empty array
                // rather than an exception.
                if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                {
                    using HttpClient client = new HttpClient();
                    return await client.GetByteArrayAsync(uri);
                }
            }
            catch
            {
            }

            return new byte[0];
        }

        public bool IsSignedIn
        {
            get
            {
                // Only reflects whether credentials are set locally; the server is not consulted.
                return this._client.Authenticator != null;
            }
        }
    }
}
