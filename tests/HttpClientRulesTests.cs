// The app's own client rules (HttpHelper, MagentoHelper), against the service replacement.
using System.Net;
using System.Threading.Tasks;
using Callera.Core;
using Callera.Core.Helpers;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    public class HttpClientRulesTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own fresh
        /// account from the fixture.
        /// </summary>
        readonly string _email = ServiceFixture.NewAccount();

        /// <summary>
        /// Stores the new client in the static App.HttpHelper as well as returning it. Every helper
        /// call in a test is made after this assignment.
        /// </summary>
        static HttpHelper Client(string email, string password) => App.HttpHelper = new HttpHelper(Constants.ServiceUrl, "", email, password);

        [Fact]
        public async Task NonOkAnswerWithBodyKeepsItsStatus()
        {
            Client(_email, "password1");
            // The service leaves out cart/status/v1: 404 with a ResponseInfo body.
            var r = await new MagentoHelper().IsProductInCart(1, "003112488407");
            // A non-OK answer that carries a body keeps the service's real status code, and its
            // body is still parsed into Data.
            Assert.Equal(HttpStatusCode.NotFound, r.StatusCode);
            Assert.Equal(ResponseStatus.UnknownError, r.Data.Status);
        }

        [Fact]
        public async Task EmptyBodyComesBackAsServerErrorWithoutData()
        {
            Client(null, null);
            var unauthorised = await new MagentoHelper().GetCart();     // 401, empty body
            var noStore = await MagentoHelper.FindStore("No Such Store"); // 404, empty body
            // Compare this with the 404 that has a body, above: with an empty body, both the 401
            // and the 404 come back as 500 with null Data.
            Assert.Equal(HttpStatusCode.InternalServerError, unauthorised.StatusCode);
            Assert.Null(unauthorised.Data);
            Assert.Equal(HttpStatusCode.InternalServerError, noStore.StatusCode);
            Assert.Null(noStore.Data);
        }

        [Fact]
        public async Task CredentialsApplyOnlyWhenBothPartsAreGiven()
        {
            // With only the email given, the client does not count as signed in, and the cart
            // request returns no data.
            var client = Client(_email, null);
            Assert.False(client.IsSignedIn);
            Assert.Null((await new MagentoHelper().GetCart()).Data);

            client.SetUserCredentials(_email, "password1");
            // This call has a null email. The assertions below show that it leaves the earlier
            // full pair in place.
            client.SetUserCredentials(null, "other");
            Assert.True(client.IsSignedIn);
            var cart = await new MagentoHelper().GetCart();
            Assert.Equal(HttpStatusCode.OK, cart.StatusCode);
            Assert.Empty(cart.Data.Items);
        }

        [Fact]
        public async Task LogoutDropsCredentials()
        {
            var client = Client(_email, "password1");
            Assert.NotNull((await new MagentoHelper().GetCart()).Data);
            client.Logout();
            Assert.False(client.IsSignedIn);
            // After Logout the cart request gets the empty-body 401, which surfaces as 500.
            Assert.Equal(HttpStatusCode.InternalServerError, (await new MagentoHelper().GetCart()).StatusCode);
        }
    }
}
