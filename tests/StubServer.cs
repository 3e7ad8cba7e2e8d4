using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Ticker.Tests
{
    /// <summary>
    /// Runs the stand-in server (stubs/server.py) on the port that stubs/App.config names, serving a
    /// folder of the tests' own: quotes.csv and the update folder.
    /// </summary>
    public class StubServer : IDisposable
    {
        public const int Port = 8642;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ticker-server-" + Guid.NewGuid().ToString("N"));
        private Process process;

        public StubServer()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "update"));
            Quotes("");
            Start();
        }

        public void Start()
        {
            process = Process.Start(new ProcessStartInfo("python3", String.Format("server.py {0} \"{1}\"", Port, Folder))
            {
                UseShellExecute = false,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
            for (int i = 0; i < 100 && !process.HasExited; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("the stand-in server did not start on port " + Port);
        }

        public void Stop()
        {
            process.Kill();
            process.WaitForExit();
        }

        /// <summary>
        /// The server's data file: a line a symbol, SYMBOL,PreviousClose,Open,Current.
        /// </summary>
        public void Quotes(string lines)
        {
            File.WriteAllText(Path.Combine(Folder, "quotes.csv"), lines);
        }

        /// <summary>
        /// Publishes an update: the version file and a zip holding one file, or nothing when version is null.
        /// </summary>
        public void Publish(string version, string fileName)
        {
            string update = Path.Combine(Folder, "update");
            Directory.Delete(update, true);
            Directory.CreateDirectory(update);
            if (version == null)
                return;
            File.WriteAllText(Path.Combine(update, "Ticker.txt"), version + "\n");
            string files = Path.Combine(Folder, "files");
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, fileName), version);
            new FastZip().CreateZip(Path.Combine(update, "Ticker.zip"), files, false, "");
            Directory.Delete(files, true);
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("stub server")]
    public class StubServerCollection : ICollectionFixture<StubServer>
    {
    }

    /// <summary>
    /// The programs read and write their files in the current folder: each test gets a folder of its own.
    /// </summary>
    public abstract class InWorkFolder : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ticker-test-" + Guid.NewGuid().ToString("N"));
        private readonly string before = Environment.CurrentDirectory;

        protected InWorkFolder()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = before;
            Directory.Delete(Folder, true);
        }
    }
}
