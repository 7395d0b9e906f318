using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using NationalInstruments.Web.ServerConfiguration.Models.Authz;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Authz
{
    /// <summary>
    /// One mapping of a role (a user, group, LDAP or Windows object), or the creator of a new one.
    /// </summary>
    public interface IRoleMappingViewModel : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        event EventHandler MappingRemoved;

        bool IsValid { get; }

        bool CanEdit { get; }

        bool HasWarning { get; }

        string Warning { get; }

        MappingType MappingType { get; }

        string MappingTypeString { get; }

        string MappingArg { get; }

        ICommand RemoveMappingCommand { get; }

        void Clear();

        Mapping CreateMapping();
    }
}
