using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using QuaviRa.DataAccess.Wcf;
using QuaviRa.ERP.AccountingRule.Wcf;
using QuaviRa.Security.Wcf;

namespace QuaviRa.Host
{
    /// <summary>
    /// The host program: opens the five WCF services of the back end on the endpoints of App.config and runs until
    /// stopped.
    /// </summary>
    public static class Program
    {
        public static List<ServiceHost> Open()
        {
            var hosts = new List<ServiceHost>();
            foreach (var service in new[] { typeof(DataAccessService), typeof(AccountingService), typeof(MemberShipProviderService), typeof(RoleProviderService), typeof(AuthorizationRuleService) })
            {
                var host = new ServiceHost(service);
                host.Open();
                hosts.Add(host);
            }
            return hosts;
        }

        public static void Main()
        {
            foreach (var host in Open())
                foreach (var endpoint in host.Description.Endpoints)
                    Console.WriteLine(endpoint.Address);
            Console.WriteLine("QuaviRa services started (Ctrl+C to stop).");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
