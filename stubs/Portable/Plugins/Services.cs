// Stands in for the portable service interfaces of the Acr UserDialogs/Settings/DeviceInfo plug-ins and Beezy SecureStorage.
using System.Threading.Tasks;

namespace Acr.MvvmCross.Plugins.UserDialogs
{
    public interface IUserDialogService
    {
        // cancelText null: no cancel button. True when OK was chosen.
        Task<bool> ConfirmAsync(string message, string title = null, string okText = "OK", string cancelText = "Cancel");
        void ShowLoading(string title = "Loading");
        void HideLoading();
    }
}

namespace Acr.MvvmCross.Plugins.Settings
{
    public interface ISettingsService
    {
        int GetInt(string key, int defaultValue = 0);
    }
}

namespace Acr.MvvmCross.Plugins.DeviceInfo
{
    public interface IDeviceInfoService
    {
        bool IsRearCameraAvailable { get; }
    }
}

namespace Beezy.MvvmCross.Plugins.SecureStorage
{
    public interface IMvxProtectedData
    {
        void Protect(string key, string value);
        string Unprotect(string key);
        void Remove(string key);
    }
}
