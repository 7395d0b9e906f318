/*
 * Wraps the Windows Firewall COM policy object and hands out ISystemFirewallRule objects for a
 * named rule. GetRule binds to a rule that already exists. CreateRule returns a placeholder that
 * adds an inbound TCP allow rule for an application only when it is first committed enabled, and
 * from then on it delegates to the same wrapper GetRule uses. Both wrappers keep IsEnabled and
 * IsPublicAllowed in memory: Load copies them from the firewall and CommitAsync writes them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Remote
{
    internal sealed class WindowsFirewall
    {
        private const string NetFwPolicy2ProgId = "HNetCfg.FwPolicy2";

        private readonly NetFwTypeLib.INetFwPolicy2 _firewall;

        public WindowsFirewall()
        {
            // Passing true makes an unknown ProgID throw here, so construction fails instead of
            // producing an unusable instance.
            var fwType = Type.GetTypeFromProgID(NetFwPolicy2ProgId, true);
            _firewall = (NetFwTypeLib.INetFwPolicy2)Activator.CreateInstance(fwType);
        }

        public ISystemFirewallRule GetRule(string name)
        {
            return new WindowsFirewallRule(_firewall.Rules.Item(name));
        }

        public ISystemFirewallRule CreateRule(string name, string application)
        {
            return new NewWindowsFirewallRule(name, application, _firewall);
        }

        /// <summary>
        /// The defaults are disabled and not allowed on public networks; only the in-memory flags
        /// change until a commit follows.
        /// </summary>
        private static void ResetToDefault(ISystemFirewallRule rule)
        {
            rule.IsEnabled = false;
            rule.IsPublicAllowed = false;
        }

        private class WindowsFirewallRule : ISystemFirewallRule
        {
            private readonly NetFwTypeLib.INetFwRule _rule;

            public WindowsFirewallRule(NetFwTypeLib.INetFwRule rule)
            {
                _rule = rule;
            }

            public bool IsEnabled { get; set; }

            public bool IsReadOnly => false;

            public bool IsPublicAllowed { get; set; }

            public IEnumerable<ILoadError> Load()
            {
                try
                {
                    this.IsEnabled = _rule.Enabled;
                    var profiles = (NetFwTypeLib.NET_FW_PROFILE_TYPE2_)_rule.Profiles;
                    // Public access counts as allowed when the rule covers all profiles or when
                    // its profile mask includes the public bit.
                    this.IsPublicAllowed =
                        profiles == NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL
                        || profiles.HasFlag(NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC);
                }
                catch (Exception e)
                {
                    // A failure is returned as a load error instead of thrown, so any flag set
                    // before the failure keeps its new value.
                    return new[]
                    {
                        new HtParseException(Properties.Resources.FirewallRuleLoadError, e)
                    };
                }

                return Enumerable.Empty<ILoadError>();
            }

            public Task CommitAsync()
            {
                try
                {
                    // Allowing public access widens the rule to all profiles; otherwise it covers
                    // domain and private networks only, replacing whatever mask it had.
                    var profiles = this.IsPublicAllowed
                        ? NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL
                        : NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN
                          | NetFwTypeLib.NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE;
                    _rule.Profiles = (int)profiles;
                    _rule.Enabled = this.IsEnabled;
                }
                catch (Exception e)
                {
                    // Errors come back in the returned task rather than as a synchronous throw,
                    // wrapped in a COMException that carries the commit error message.
                    return Task.FromException(new COMException(
                        Properties.Resources.FirewallRuleCommitError, e));
                }

                return Task.CompletedTask;
            }

            public Task CommitDefaultsAsync()
            {
                ResetToDefault(this);
                return this.CommitAsync();
            }
        }

        private class NewWindowsFirewallRule : ISystemFirewallRule
        {
            private const string NetFwRuleProgId = "HNetCfg.FwRule";

            /// <summary>
            /// Null until a commit has created the firewall rule; after that, every call is
            /// forwarded to this wrapper.
            /// </summary>
            private WindowsFirewallRule _rule;

            private readonly string _name;
            private readonly string _application;
            private readonly NetFwTypeLib.INetFwPolicy2 _firewall;

            public NewWindowsFirewallRule(string name, string application, NetFwTypeLib.INetFwPolicy2 firewall)
            {
                _name = name;
                _application = application;
                _firewall = firewall;
            }

            public bool IsEnabled { get; set; }

            public bool IsReadOnly => false;

            public bool IsPublicAllowed { get; set; }

            public IEnumerable<ILoadError> Load()
            {
                // Before the rule exists there is nothing to read, so the flags are reset to
                // defaults and no error is reported.
                if (_rule == null)
                {
                    ResetToDefault(this);
                    return Enumerable.Empty<ILoadError>();
                }

                // The wrapper's flags are copied back so this object shows what the firewall now
                // holds.
                var loadErrors = _rule.Load();
                this.IsEnabled = _rule.IsEnabled;
                this.IsPublicAllowed = _rule.IsPublicAllowed;
                return loadErrors;
            }

            public Task CommitAsync()
            {
                if (_rule == null)
                {
                    // A disabled rule that was never created needs nothing on the system, so no
                    // rule is added.
                    if (!this.IsEnabled)
                    {
                        return Task.CompletedTask;
                    }

                    try
                    {
                        var ruleType = Type.GetTypeFromProgID(NetFwRuleProgId, true);
                        var fwRule = (NetFwTypeLib.INetFwRule)Activator.CreateInstance(ruleType);
                        fwRule.Name = _name;
                        fwRule.ApplicationName = _application;
                        fwRule.Direction = NetFwTypeLib.NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                        fwRule.Action = NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                        fwRule.Enabled = false; // Enabled by _rule.CommitAsync() below
                        fwRule.Protocol = (int)NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                        _firewall.Rules.Add(fwRule);
                        _rule = new WindowsFirewallRule(fwRule);
                    }
                    catch (Exception e)
                    {
                        return Task.FromException(
                            new COMException(Properties.Resources.FirewallRuleCommitError, e));
                    }
                }

                // Profiles and Enabled are set only through the wrapper's commit, so a new rule
                // gets the same mask logic as an existing one.
                _rule.IsEnabled = this.IsEnabled;
                _rule.IsPublicAllowed = this.IsPublicAllowed;
                return _rule.CommitAsync();
            }

            public Task CommitDefaultsAsync()
            {
                // With no created rule there is nothing on the system to reset.
                return _rule != null ? _rule.CommitDefaultsAsync() : Task.CompletedTask;
            }
        }
    }
}
