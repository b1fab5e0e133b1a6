/*
 * Turns service results into user dialogs. For a ResponseInfo, GetMessageInfo builds a dictionary
 * of title, message and button labels, or null when nothing should show, and DisplayMessageIfError
 * shows that dictionary through IUserDialogService. For an HttpResponse, the other
 * DisplayMessageIfError shows a fixed message chosen by whether the data is null or by the class
 * of the status code. Both overloads return true only when a dialog was shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.MvvmCross.Plugins.UserDialogs;
using Cirrious.CrossCore;
using Callera.Core.Extensions;
using Callera.Core.Model;
using Callera.Core.Resources;

namespace Callera.Core
{
    public static class ServiceExtensions
    {


        /// <summary>
        /// Returns null for a null status or title, for Ok, and for a Warning with no error text;
        /// otherwise title and message are always set.
        /// </summary>
        public static Dictionary<string, string> GetMessageInfo(this ResponseInfo status, string messageTitle)
        {
            if (status == null || messageTitle == null)
            {
                return (null);
            }

            var dict = new Dictionary<string, string>();
            dict["title"] = messageTitle;
            // An error without its own text still shows, with a general message.
            dict["message"] = string.IsNullOrEmpty(status.Error) ? Strings.HttpUnknownStatusMessage : status.Error;

            // This check runs after the message is filled, so a Warning without text is dropped
            // here, while an Error without text keeps the general message.
            if (status.Status == ResponseStatus.Ok || (string.IsNullOrEmpty(status.Error) && status.Status == ResponseStatus.Warning))
            {
                return (null);
            }

            // A Warning gets two buttons, Fix Issue as cancel and Continue as OK, and the three
            // error statuses get just Ok. Any other status gets no positive_button, so
            // DisplayMessageIfError shows nothing for it.
            switch (status.Status)
            {
                case ResponseStatus.Warning:

                    dict["negative_button"] = "Fix Issue";
                    dict["positive_button"] = "Continue";
                    break;
                case ResponseStatus.Error:
                case ResponseStatus.UnknownError:
                case ResponseStatus.Unauthorised:
                    dict["positive_button"] = "Ok";
                    break;
            }

            return dict;
        }

        public static bool ShouldDisplayMessage(this ResponseInfo status)
        {
            // Any status other than Ok counts here, including a Warning without text, which
            // GetMessageInfo then filters out.
            return (!(status.Status == ResponseStatus.Ok));
        }

        public static async Task<bool> DisplayMessageIfError(this HttpResponse status, string errorTitle, bool dataIsNull)
        {
            // Null data takes precedence over the status code: the dialog shows the given title as
            // its message under the server error heading, and the code is never checked.
            if (dataIsNull)
            {
                await
                    Mvx.Resolve<IUserDialogService>()
                        .ConfirmAsync(errorTitle, title: Strings.HttpServerErrorTitle, okText: "Ok");
                return(true);
            }

            //Handle any wrongness with the respond code
            var statusCodeType = status.StatusCode.GetStatusCodeType();

            // A 2xx code, say 200, needs no dialog and returns false. 4xx and 5xx get their own
            // messages, and anything else, including 1xx and 3xx, gets the unknown-status one.
            if(statusCodeType == HttpExtensions.HttpStatusCodeType.Success)
            {
                return (false);
            }

            switch (statusCodeType)
            {

                case HttpExtensions.HttpStatusCodeType.ClientError:

                    await
                        Mvx.Resolve<IUserDialogService>()
                            .ConfirmAsync(Strings.HttpClientErrorMessage, title: errorTitle, okText: "Ok");
                    break;

                case HttpExtensions.HttpStatusCodeType.ServerError:

                    await
                        Mvx.Resolve<IUserDialogService>()
                            .ConfirmAsync(Strings.HttpServerErrorMessage, title: errorTitle, okText: "Ok");
                    break;

                default:

                    await
                        Mvx.Resolve<IUserDialogService>()
                            .ConfirmAsync(Strings.HttpUnknownStatusMessage, title: errorTitle, okText: "Ok");

                    break;
            }


            return (true);

        }

        public static async Task<bool> DisplayMessageIfError(this ResponseInfo status, string messageTitle)
        {

            if (!status.ShouldDisplayMessage())
            {
                return(false);
            }

            var dict = status.GetMessageInfo(messageTitle);

            if (dict == null)
            {

                return (false);
            }

            // All three keys are required; a status that got no positive_button from the switch
            // above ends here without a dialog.
            if (!dict.TryGetValue("message", out var message) ||
                !dict.TryGetValue("title", out var title) ||
                !dict.TryGetValue("positive_button", out var positive))
            {
                return (false);
            }

            // negative_button is set only for a Warning; otherwise negative stays null and is
            // passed as cancelText.
            dict.TryGetValue("negative_button", out var negative);

            await
                Mvx.Resolve<IUserDialogService>()
                    .ConfirmAsync(message: message, title: title, okText: positive, cancelText: negative);
                
            // True means a dialog was shown; which button the user chose in ConfirmAsync is not
            // returned.
            return (true);

        }
    }
}
