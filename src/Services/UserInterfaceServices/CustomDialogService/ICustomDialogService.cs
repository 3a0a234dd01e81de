/*
 * Register takes a view-model type and a view type, and ShowDialog takes a view model and returns
 * a nullable bool. Both generic methods require the view model to implement ICustomDialogClose.
 */
using Installer.Services.UserInterfaceServices.CustomDialogService;
using System.Windows;

namespace Installer.Services.UserInterfaceServices.CustomDialogService
{
    public interface ICustomDialogService
    {
        void Register<TViewModel, TView>()
          where TViewModel : ICustomDialogClose
          where TView : ICustomDialog;


        bool? ShowDialog<TViewModel>(TViewModel viewModel)
            where TViewModel : ICustomDialogClose;


        void SetOwner(Window owner);
    }
}
