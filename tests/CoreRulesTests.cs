// Core's message and status-code rules, without the service.
using System.Net;
using Callera.Core;
using Callera.Core.Extensions;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Calls Core's extension methods directly, with no service or device, so these tests need
    /// neither the fixture nor a launched app.
    /// </summary>
    public class CoreRulesTests
    {
        [Fact]
        public void MessageInfo_NoneForOkOrAWarningWithoutText_AnErrorWithoutTextStillShows()
        {
            // An Ok status gives no message even though Error holds text, so the status alone
            // decides whether anything is shown.
            Assert.Null(new ResponseInfo { Status = ResponseStatus.Ok, Error = "ignored" }.GetMessageInfo("Title"));
            Assert.Null(new ResponseInfo { Status = ResponseStatus.Warning, Error = "" }.GetMessageInfo("Title"));
            // GetMessageInfo is called as an extension method, so a null ResponseInfo still
            // reaches it and gets null back instead of an exception.
            Assert.Null(((ResponseInfo)null).GetMessageInfo("Title"));
            foreach (var status in new[] { ResponseStatus.Error, ResponseStatus.UnknownError })
            {
                // When Error is null, both error statuses still build a dictionary, and the
                // message falls back to a fixed text with a single Ok button.
                var error = new ResponseInfo { Status = status, Error = null }.GetMessageInfo("Title");
                Assert.Equal("An unknown error occurred.", error["message"]);
                Assert.Equal("Ok", error["positive_button"]);
            }
        }

        [Fact]
        public void MessageInfo_WarningOffersBothButtons_ErrorsOfferOk()
        {
            var warning = new ResponseInfo { Status = ResponseStatus.Warning, Error = "Low stock" }.GetMessageInfo("Basket");
            Assert.Equal("Basket", warning["title"]);
            Assert.Equal("Low stock", warning["message"]);
            Assert.Equal("Continue", warning["positive_button"]);
            Assert.Equal("Fix Issue", warning["negative_button"]);

            // Unauthorised is grouped with the error statuses: one Ok button and no
            // negative_button key. Only Warning offers a second button.
            foreach (var status in new[] { ResponseStatus.Error, ResponseStatus.UnknownError, ResponseStatus.Unauthorised })
            {
                var error = new ResponseInfo { Status = status, Error = "Failed" }.GetMessageInfo("Basket");
                Assert.Equal("Failed", error["message"]);
                Assert.Equal("Ok", error["positive_button"]);
                Assert.False(error.ContainsKey("negative_button"));
            }
        }

        [Fact]
        public void StatusCodeType_GroupsByFirstDigit()
        {
            // Each case takes a code from a different hundred (100, 200, 204, 301, 401, 503), so
            // every named group is covered.
            Assert.Equal(HttpExtensions.HttpStatusCodeType.Information, HttpStatusCode.Continue.GetStatusCodeType());
            Assert.Equal(HttpExtensions.HttpStatusCodeType.Success, HttpStatusCode.OK.GetStatusCodeType());
            Assert.Equal(HttpExtensions.HttpStatusCodeType.Success, HttpStatusCode.NoContent.GetStatusCodeType());
            Assert.Equal(HttpExtensions.HttpStatusCodeType.Redirection, HttpStatusCode.Moved.GetStatusCodeType());
            Assert.Equal(HttpExtensions.HttpStatusCodeType.ClientError, HttpStatusCode.Unauthorized.GetStatusCodeType());
            Assert.Equal(HttpExtensions.HttpStatusCodeType.ServerError, HttpStatusCode.ServiceUnavailable.GetStatusCodeType());
            // Values outside the five hundreds, 0 below and 600 above, both give Unknown.
            Assert.Equal(HttpExtensions.HttpStatusCodeType.Unknown, ((HttpStatusCode)0).GetStatusCodeType());
            Assert.Equal(HttpExtensions.HttpStatusCodeType.Unknown, ((HttpStatusCode)600).GetStatusCodeType());
        }
    }
}
