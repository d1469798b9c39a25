// Stand-in for the plant's three web services (marriage, meter info for the test bench, final
// check): one small HTTP server on this machine, at the base address of ServiceUrls' setting,
// answering from a data file (stubs/PlantServices.json). The tests and the example host start it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Jaltelio.Common.CommonCore.Configuration;
using Newtonsoft.Json;

namespace BenchStandIn
{
    public sealed class PlantServices : IDisposable
    {
        /// <summary>The data file: meters by PCB id, programming data by meter size.</summary>
        class Data
        {
            /// <summary>PCB id → serial, order number, radio address, customer serial, calibration
            /// run, last bench state, meter-size order code, MeterSize value.</summary>
            public Dictionary<string, string[]> Meters { get; set; } = new Dictionary<string, string[]>();
            public Dictionary<int, Dictionary<string, uint>> ProgrammingData { get; set; } = new Dictionary<int, Dictionary<string, uint>>();
        }

        readonly HttpListener listener = new HttpListener();
        readonly Data data;

        PlantServices(string dataFile)
        {
            data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
            var baseAddress = new Uri(ServiceUrls.MarriageServiceUrl()).GetLeftPart(UriPartial.Authority) + "/";
            listener.Prefixes.Add(baseAddress);
        }

        public static PlantServices Start(string dataFile)
        {
            var services = new PlantServices(dataFile);
            services.listener.Start();
            new Thread(services.Serve) { IsBackground = true }.Start();
            return services;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var url = context.Request.Url.AbsoluteUri;
            object reply = null;
            if (url.StartsWith(ServiceUrls.MarriageServiceUrl() + "GetSerialNumberAndOrderNumber"))
            {
                var meter = Find(context.Request.QueryString["PcbId"]);
                reply = meter == null ? new string[0] : meter.Take(2).ToArray();
            }
            else if (url.StartsWith(ServiceUrls.MeterInfoForTestBench()))
            {
                reply = Find(url.Substring(ServiceUrls.MeterInfoForTestBench().Length)) ?? Enumerable.Repeat("", 8).ToArray();
            }
            else if (url.StartsWith(ServiceUrls.GenesisFinalCheckServiceUrl() + "GetMetersizeProgrammingData")
                && int.TryParse(context.Request.QueryString["MeterSize"], out var size))
            {
                reply = data.ProgrammingData.TryGetValue(size, out var registers) ? registers : new Dictionary<string, uint>();
            }
            var body = Encoding.UTF8.GetBytes(reply == null ? "" : JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = reply == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        string[] Find(string pcbId)
        {
            return pcbId != null && data.Meters.TryGetValue(pcbId, out var meter) ? meter : null;
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
