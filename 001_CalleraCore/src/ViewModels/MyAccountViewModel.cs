namespace Callera.Core.ViewModels
{
    public class MyAccountViewModel : ViewModelBase
    {
    }
}
