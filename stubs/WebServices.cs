// Stand-in for the maker's library (Jaltelio.Common): the addresses of the plant's web services and
// the HTTP GET it uses to call them. ServiceUrls takes its base address from the setting
// JALTELIO_SERVICES (environment), which points at this machine (the services stand-in, see
// BenchStandIn.PlantServices); LocalWebRequest makes a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Jaltelio.Common.CommonCore.Configuration
{
    public static class ServiceUrls
    {
        const string DefaultBaseAddress = "http://127.0.0.1:18765/";

        static string BaseAddress()
        {
            var setting = Environment.GetEnvironmentVariable("JALTELIO_SERVICES");
            return string.IsNullOrEmpty(setting) ? DefaultBaseAddress : setting.TrimEnd('/') + "/";
        }

        public static string MarriageServiceUrl()
        {
            return BaseAddress() + "marriage/";
        }

        public static string MeterInfoForTestBench()
        {
            return BaseAddress() + "meterinfo/";
        }

        public static string GenesisFinalCheckServiceUrl()
        {
            return BaseAddress() + "finalcheck/";
        }
    }
}

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public static class LocalWebRequest
    {
        public static string GetRequest(string requestUri, int timeout = 10000, Dictionary<string, string> customHeader = null, bool useDefaultCredentials = false)
        {
            var request = (HttpWebRequest)WebRequest.Create(requestUri);
            request.Method = "GET";
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            request.UseDefaultCredentials = useDefaultCredentials;
            if (customHeader != null)
            {
                foreach (var header in customHeader)
                {
                    request.Headers[header.Key] = header.Value;
                }
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
