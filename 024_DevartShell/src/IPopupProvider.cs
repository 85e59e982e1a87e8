using System;
using System.Collections.Generic;
using Devart.Shell.Core.Interfaces.Services.Command;

namespace Devart.Shell
{
    /// <summary>
    /// The context-menu commands of the objects of one type.
    /// </summary>
    public interface IPopupProvider
    {
        string Title { get; }

        IList<CommandInfo> GetPopupCommands(object target, ICommand command);
    }

    public interface IPopupService
    {
        IPopupProvider GetPopupProvider(Type type);
    }
}
