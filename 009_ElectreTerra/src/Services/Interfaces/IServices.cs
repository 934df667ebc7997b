/*
 * Declares contracts for showing and closing windows tied to a view model and for asking the user
 * to confirm, read information or see an error.
 */
using System;

namespace Electre_Terra.Services.Interfaces
{
    public interface IWindowService
    {
        void Close();
        void SetDialogResult(bool? result);
        bool? ShowDialog<TViewModel>(TViewModel viewModel, string fullWindowTypeName, Action<TViewModel> initialize = null) where TViewModel : class;
    }

    public interface IUserDialogService
    {
        bool Confirm(string message);
        bool Info(string message);
        bool ShowError(string message);
    }
}
