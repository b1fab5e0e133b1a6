/*
 * Wraps an HTTP status code, optionally with a typed body. ResponseInfo holds the service's own
 * status, error text and code inside each body.
 */
using System.Net;

namespace Callera.Core.Model
{
	public class HttpResponse
	{
		public HttpStatusCode StatusCode { get; set; }
	}

	public class HttpResponse<T> : HttpResponse
	{
		public HttpResponse(HttpStatusCode statusCode, T data)
		{
			StatusCode = statusCode;
			Data = data;
		}

		public T Data { get; set; }
	}

	public static class StatusCode
	{
		public const HttpStatusCode Ok = HttpStatusCode.OK;
	}

	/// <summary>
	/// Base of every answer from the service.
	/// </summary>
	public class ResponseInfo
	{
		public ResponseStatus Status { get; set; }
		public string Error { get; set; }
		public int TaskSpecificCode { get; set; }
	}
}
