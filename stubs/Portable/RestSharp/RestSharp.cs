// Stands in for RestSharp.Portable: requests with parameters, a JSON body and Basic authentication, sent over one HttpClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RestSharp.Portable
{
    /// <summary>
    /// RestSharp.Portable has more parameter kinds than these two, such as URL segments and
    /// headers.
    /// </summary>
    public enum ParameterType
    {
        GetOrPost,
        RequestBody
    }

    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public ParameterType Type { get; set; }
        public string ContentType { get; set; }
    }

    public interface ISerializer
    {
        string ContentType { get; }
        byte[] Serialize(object obj);
    }

    public class JsonSerializer : ISerializer
    {
        public string ContentType => "application/json";

        public byte[] Serialize(object obj) => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj));
    }

    public interface IAuthenticator
    {
        void Authenticate(RestClient client, HttpRequestMessage request);
    }

    public interface IRestRequest
    {
        string Resource { get; }
        HttpMethod Method { get; }
        IList<Parameter> Parameters { get; }
        ISerializer Serializer { get; }
    }

    public class RestRequest : IRestRequest
    {
        public RestRequest(string resource, HttpMethod method)
        {
            Resource = resource;
            Method = method;
        }

        public string Resource { get; private set; }
        public HttpMethod Method { get; private set; }
        public IList<Parameter> Parameters { get; } = new List<Parameter>();
        public ISerializer Serializer { get; set; } = new JsonSerializer();

        public IRestRequest AddParameter(Parameter parameter)
        {
            Parameters.Add(parameter);
            return this;
        }

        public IRestRequest AddBody(object obj)
            => AddParameter(new Parameter
            {
                Name = string.Empty,
                Type = ParameterType.RequestBody,
                Value = Serializer.Serialize(obj),
                ContentType = Serializer.ContentType
            });
    }

    public interface IRestResponse
    {
        HttpStatusCode StatusCode { get; }
        byte[] RawBytes { get; }
    }

    class RestResponse : IRestResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public byte[] RawBytes { get; set; }
    }

    public class RestClient
    {
        static readonly HttpClient _http = new HttpClient();

        public RestClient(string baseUrl)
        {
            BaseUrl = new Uri(baseUrl);
        }

        public Uri BaseUrl { get; set; }
        public IAuthenticator Authenticator { get; set; }

        public async Task<IRestResponse> Execute(IRestRequest request)
        {
            // A phone's network call never completes before the caller awaits it; a fast local answer could.
            await Task.Yield();
            using (var message = new HttpRequestMessage(request.Method, BuildUri(request)))
            {
                var body = request.Parameters.FirstOrDefault(p => p.Type == ParameterType.RequestBody);
                if (body != null && body.Value != null)
                {
                    var bytes = body.Value as byte[] ?? (body.Value is string text
                        ? Encoding.UTF8.GetBytes(text) : request.Serializer.Serialize(body.Value));
                    message.Content = new ByteArrayContent(bytes);
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(body.ContentType ?? request.Serializer.ContentType);
                }
                Authenticator?.Authenticate(this, message);
                // Every status, 4xx and 5xx included, comes back here as a response.
                // RestSharp.Portable by default throws for a status that is not a success unless
                // IgnoreResponseStatusCode is set.
                using (var response = await _http.SendAsync(message).ConfigureAwait(false))
                {
                    return new RestResponse
                    {
                        StatusCode = response.StatusCode,
                        RawBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false)
                    };
                }
            }
        }

        // An absolute http(s) resource is used as it is; a relative one is put after BaseUrl.
        // Every parameter that is not the body goes in the query string.
        Uri BuildUri(IRestRequest request)
        {
            string url;
            if (Uri.TryCreate(request.Resource, UriKind.Absolute, out var absolute)
                && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
                url = request.Resource;
            else
                url = BaseUrl.ToString().TrimEnd('/') + "/" + (request.Resource ?? "").TrimStart('/');

            // RestSharp sends the GetOrPost parameters of a POST that has no body as a
            // form-encoded body. This stub puts them in the query string whatever the method.
            var query = string.Join("&", request.Parameters
                .Where(p => p.Type != ParameterType.RequestBody && p.Value != null)
                .Select(p => Uri.EscapeDataString(p.Name ?? "") + "="
                    + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
            if (query.Length > 0)
                url += (url.Contains("?") ? "&" : "?") + query;
            return new Uri(url);
        }
    }
}

namespace RestSharp.Portable.Authenticators
{
    public class HttpBasicAuthenticator : IAuthenticator
    {
        readonly string _header;

        public HttpBasicAuthenticator(string username, string password)
        {
            _header = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
        }

        public void Authenticate(RestClient client, HttpRequestMessage request)
            => request.Headers.Authorization = new AuthenticationHeaderValue("Basic", _header);
    }
}
