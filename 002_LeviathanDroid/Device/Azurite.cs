// Starts Azurite, the blob storage emulator from npm (package.json; its blob service only), on a free loopback port over
// a temp folder, and points the app's videos at a container there: LEVIATHAN_AZURE_SAS_URL is the container's URL with a
// SAS token of Azurite's development account. The start program and the tests that upload videos use it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;

namespace Leviathan.Device
{
    public sealed class Azurite : IDisposable
    {
        /// <summary>Azurite's development account, with its well-known key.</summary>
        const string Account = "devstoreaccount1";
        const string Key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";

        readonly Process process;
        readonly string folder = Directory.CreateTempSubdirectory("azurite").FullName;

        /// <summary>The container the app's videos go to.</summary>
        public CloudBlobContainer Container { get; }

        public Azurite()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "node_modules/.bin/azurite-blob"))) dir = dir.Parent;
            if (dir == null) throw new FileNotFoundException("node_modules/.bin/azurite-blob is missing: run npm ci");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            process = Process.Start(new ProcessStartInfo(Path.Combine(dir.FullName, "node_modules/.bin/azurite-blob"),
                $"--blobHost 127.0.0.1 --blobPort {port} --location \"{folder}\" --disableTelemetry --skipApiVersionCheck") { RedirectStandardOutput = true });
            var listening = new ManualResetEventSlim();
            process.OutputDataReceived += (s, e) => { if (e.Data?.Contains("successfully listens") == true) listening.Set(); };
            process.BeginOutputReadLine();
            if (!listening.Wait(TimeSpan.FromSeconds(60))) { Dispose(); throw new TimeoutException("Azurite did not start"); }

            var account = new CloudStorageAccount(new StorageCredentials(Account, Key), new Uri($"http://127.0.0.1:{port}/{Account}"), null, null, null);
            Container = account.CreateCloudBlobClient().GetContainerReference("videos");
            Container.CreateIfNotExistsAsync().Wait();
            var sas = Container.GetSharedAccessSignature(new SharedAccessBlobPolicy
            {
                Permissions = SharedAccessBlobPermissions.Read | SharedAccessBlobPermissions.Write | SharedAccessBlobPermissions.Create,
                SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddDays(1)
            });
            Environment.SetEnvironmentVariable("LEVIATHAN_AZURE_SAS_URL", Container.Uri + sas);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill(true);
            process.WaitForExit();
            Directory.Delete(folder, true);
        }
    }
}
