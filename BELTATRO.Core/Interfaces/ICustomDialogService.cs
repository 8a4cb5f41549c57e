/*
 * Extends Prism's IDialogService with ShowOrphan, which takes the same name, parameters and
 * callback as Show.
 */
using Prism.Services.Dialogs;
using System;

namespace BELTATRO.Core.Interfaces
{
    public interface ICustomDialogService : IDialogService
    {
        void ShowOrphan(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }
}
