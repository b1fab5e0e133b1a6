namespace Callera.Core.ViewModels
{
    public class MyTransactionsViewModel : ViewModelBase
    {
    }
}
