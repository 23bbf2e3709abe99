// Stands in for the app's REST server (which cannot be had). `dotnet run --project stubs/RemitApi -- --urls http://127.0.0.1:5099`
// serves the API at http://127.0.0.1:5099/api/ (the app's VALDAVEX_API_URL); tests start it in-process
// with RemitServer.StartAsync and read RemitServer.State.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace RemitApi
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var handle = await RemitServer.StartAsync(args);
            Console.WriteLine($"RemitApi listening on {handle.Address} (set VALDAVEX_API_URL={handle.ApiBase})");
            await handle.WaitForShutdownAsync();
        }
    }

    /// <summary>Starts the stand-in server in this process.</summary>
    public static class RemitServer
    {
        /// <summary>The state of the server started last.</summary>
        public static RemitState State { get; private set; }

        /// <summary>Starts on the given address; "http://127.0.0.1:0" picks a free port.</summary>
        public static Task<RemitServerHandle> StartAsync(string url = "http://127.0.0.1:0", string dataFile = null) =>
            StartAsync(new[] { "--urls", url }, dataFile);

        /// <summary>Starts with command-line arguments (--urls, and --data for another data file).</summary>
        public static async Task<RemitServerHandle> StartAsync(string[] args, string dataFile = null)
        {
            var dataIndex = Array.IndexOf(args, "--data");
            if (dataFile == null && dataIndex >= 0 && dataIndex + 1 < args.Length)
                dataFile = args[dataIndex + 1];
            var state = RemitState.Load(dataFile != null ? File.ReadAllText(dataFile) : DefaultData());

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args.Where((a, i) => a != "--data" && (i == 0 || args[i - 1] != "--data")).ToArray(),
                ContentRootPath = AppContext.BaseDirectory
            });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:5099");
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole().SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            Routes.Map(app, state);
            await app.StartAsync();

            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()?.Addresses.FirstOrDefault()
                ?? app.Urls.FirstOrDefault();
            address = address.TrimEnd('/');
            lock (state.Sync)
                state.PublicBase = address;
            State = state;
            return new RemitServerHandle(app, state, address);
        }

        static string DefaultData()
        {
            using (var stream = typeof(RemitServer).Assembly.GetManifestResourceStream("RemitApi.remit-data.json"))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }

    /// <summary>A running server: its address and state; StopAsync ends it.</summary>
    public sealed class RemitServerHandle : IAsyncDisposable
    {
        readonly WebApplication app;

        internal RemitServerHandle(WebApplication app, RemitState state, string address)
        {
            this.app = app;
            State = state;
            Address = address;
        }

        /// <summary>The bound address, e.g. http://127.0.0.1:5099.</summary>
        public string Address { get; }

        /// <summary>The base the app's RestClient needs (VALDAVEX_API_URL), e.g. http://127.0.0.1:5099/api/.</summary>
        public string ApiBase => Address + "/api/";

        public RemitState State { get; }

        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public async Task StopAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
        }

        public async ValueTask DisposeAsync() => await StopAsync();
    }
}
