using System;
using System.Collections;
using NetFwTypeLib;
using Utilities;

namespace NetworkRepairCore
{
    /// <summary>
    /// Windows firewall (Vista and later) through its COM objects. Creating nothing in the
    /// constructor, it cannot fail there; where the firewall objects cannot be created, the firewall
    /// reads as off and no rule gets defined.
    /// </summary>
    public class NetFwInfo
    {
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True when the firewall of the current profile is on.
        /// </summary>
        public bool Get_WindowFireWall_EnableState2()
        {
            try
            {
                INetFwMgr mgr = (INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
                return mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType).FirewallEnabled;
            }
            catch (Exception ex)
            {
                log.Info("Windows firewall state not available: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Gives every exception of the list (boxed QBConnectivity.QBFWException) an inbound and an
        /// outbound allow rule named after it, for its program or, for a port exception, its ports,
        /// and marks both defined in the list. True when a missing rule was added; false when none
        /// was missing or the rules cannot be read or written.
        /// </summary>
        public bool ValidateAndDefine_QBFWException(ref ArrayList exceptions)
        {
            bool added = false;
            try
            {
                INetFwPolicy2 policy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
                for (int i = 0; i < exceptions.Count; i++)
                {
                    QBConnectivity.QBFWException app = (QBConnectivity.QBFWException)exceptions[i];
                    added |= DefineRule(policy, app, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN);
                    added |= DefineRule(policy, app, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT);
                    app.IsInboundExceptionDefined = app.IsOutboundExceptionDefined = true;
                    exceptions[i] = app;
                }
            }
            catch (Exception ex)
            {
                log.Error("Could not define the firewall exceptions: " + ex.Message);
                return false;
            }
            return added;
        }

        private static bool DefineRule(INetFwPolicy2 policy, QBConnectivity.QBFWException app, NET_FW_RULE_DIRECTION_ direction)
        {
            foreach (INetFwRule r in policy.Rules)
            {
                if (r.Name == app.appName && r.Direction == direction && r.Enabled
                    && (app.IsPortException ? r.LocalPorts == app.portRange : r.ApplicationName == app.exePath))
                {
                    return false;
                }
            }
            INetFwRule rule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule"));
            rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            rule.Direction = direction;
            rule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
            rule.Enabled = true;
            rule.Name = app.appName;
            if (app.IsPortException)
                rule.LocalPorts = app.portRange;
            else
                rule.ApplicationName = app.exePath;
            policy.Rules.Add(rule);
            log.Info("Added firewall rule " + app.appName + " " + direction);
            return true;
        }
    }
}
