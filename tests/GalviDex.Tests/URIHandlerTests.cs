/*
 * Tests the URI handler in two ways. The first test runs the real handler under Mono against a
 * local HTTPS server that serves a zip over a self-signed certificate. It then checks the saved
 * file and the path logged by the opener found on PATH. The other tests call
 * URIHandlerProviderFactory directly with sample links and header sets from Headers. They check
 * the chosen provider, its download URL, its file name and its response checks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GalviDex.NORDERIA.WT_URI_Handler;
using GalviDex.NORDERIA.WT_URI_Handler.Providers;
using Xunit;

namespace GalviDex.Tests
{
    public class URIHandlerTests
    {
        [Fact]
        public void HandlerDownloadsPackageAndHandsItToAssociatedApplication()
        {
            byte[] zip = TestFiles.Zip(("report.csv", "MID"));
            string tmp = TestFiles.NewFolder();
            string served = Directory.CreateDirectory(Path.Combine(tmp, "served")).FullName;
            File.WriteAllBytes(Path.Combine(served, "tools.zip"), zip);
            string openLog = Path.Combine(tmp, "xdg-open.log");
            // One port is shared by the server arguments, the IsListening wait and the link.
            int port = FreePort();
            var log = new StringBuilder();

            // a self-signed certificate for localhost, trusted only by the handler's Mono user store (HOME=tmp)
            Run("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout localhost.key -out localhost.crt -days 1 -subj /CN=localhost -addext subjectAltName=DNS:localhost", tmp);
            // cert-sync adds the certificate to the Mono user store under HOME, which Run points
            // at tmp.
            Run("cert-sync", "--user localhost.crt", tmp);

            // download_server.py gets the served folder, the port and the certificate pair, and
            // runs in tmp so the relative key and certificate names resolve.
            using (Process server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(TestFiles.RepoRoot, "stubs", "download_server.py") + "\" \"" + served + "\" " + port + " localhost.crt localhost.key") { UseShellExecute = false, WorkingDirectory = tmp }))
            {
                try
                {
                    // The handler starts only after a TCP connection succeeds, with a 10-second
                    // limit.
                    Assert.True(SpinWait.SpinUntil(() => IsListening(port), 10000), "the download server did not start");

                    var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalviDexNORDERIAWTURIHandler.exe") + "\" wthm://localhost:" + port + "/pkg/tools.zip?v=1.2")
                    {
                        UseShellExecute = false,
                        RedirectStandardError = true,
                        RedirectStandardOutput = true
                    };
                    // stubs/bin goes first on PATH so its programs are found before system ones.
                    // XDG_OPEN_LOG names the file where the opened path is expected.
                    info.EnvironmentVariables["PATH"] = Path.Combine(TestFiles.RepoRoot, "stubs", "bin") + Path.PathSeparator + info.EnvironmentVariables["PATH"];
                    info.EnvironmentVariables["TMPDIR"] = tmp;
                    info.EnvironmentVariables["HOME"] = tmp;
                    info.EnvironmentVariables["XDG_OPEN_LOG"] = openLog;

                    using (Process handler = Process.Start(info))
                    {
                        handler.OutputDataReceived += (_, e) => log.AppendLine(e.Data);
                        handler.ErrorDataReceived += (_, e) => log.AppendLine(e.Data);
                        handler.BeginOutputReadLine();
                        handler.BeginErrorReadLine();
                        // Output is collected asynchronously into log for failure messages. A
                        // handler still running after 60 seconds is killed, and the assert below
                        // reports it.
                        bool closed = handler.WaitForExit(60000);
                        if (!closed)
                        {
                            handler.Kill();
                        }

                        // The parameterless WaitForExit also waits until the redirected output has
                        // been read to the end, so log is complete before it is used.
                        handler.WaitForExit();
                        log.AppendLine("exit code " + handler.ExitCode);

                        Assert.True(closed, "the handler's window did not close: " + log);
                    }
                }
                finally
                {
                    // The server is killed whether the test passes or fails.
                    server.Kill();
                }
            }

            // The saved file is expected to be named after the zip in the link with the wthm
            // extension, and to hold exactly the served bytes.
            string outFile = Path.Combine(tmp, "GalviDex", "tools.wthm");
            Assert.True(File.Exists(outFile), "no download: " + log);
            Assert.Equal(zip, File.ReadAllBytes(outFile));
            // The open log is polled because it may be written after the handler has exited.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(openLog), 10000));
            Assert.Equal(outFile, File.ReadAllText(openLog).Trim());
        }

        [Theory]
        [InlineData("wthm://example.com/dl/tools.zip?v=1.2", typeof(HAM), "https://example.com/dl/tools.zip?v=1.2", "tools.wthm")]
        [InlineData("wttt://example.com/dl/na%20me.zip?src=a/b.c", typeof(TT), "https://example.com/dl/na%20me.zip?src=a/b.c", "na me.wttt")]
        [InlineData("wttu:https://example.com/dl?id=7", typeof(ToolsUnited), "https://example.com/dl?id=7", "set.wttu")]
        public void EachLinkKindChoosesItsProviderUrlAndFileName(string link, Type providerType, string url, string fileName)
        {
            // In the wttu case the expected name "set" comes from the Content-Disposition
            // filename, not the URL, so IsResponseValid runs before GetFileName. The wttt case
            // shows %20 decoded in the name and a query containing '/' and '.' leaving the name
            // alone. wthm and wttt links become https URLs, while wttu only drops its prefix.
            IURIHandlerProvider provider = URIHandlerProviderFactory.GetURIHandlerProvider(link);

            Assert.IsType(providerType, provider);
            Assert.Equal(url, provider.GetURL());
            Assert.True(provider.IsResponseValid(Headers("application/zip", "attachment; filename=\"set.zip\"; size=42")));
            Assert.Equal(fileName, provider.GetFileName() + "." + provider.GetFileExt());
        }

        [Fact]
        public void ProvidersRefuseAnswersAndLinksTheyDoNotKnow()
        {
            // A wthm link refuses a text/html answer, and a wttu link refuses a zip answer that
            // has no Content-Disposition. An unknown scheme makes the factory throw
            // InvalidOperationException.
            Assert.False(URIHandlerProviderFactory.GetURIHandlerProvider("wthm://example.com/tools.zip")
                .IsResponseValid(Headers("text/html", null)));
            Assert.False(URIHandlerProviderFactory.GetURIHandlerProvider("wttu:https://example.com/tools.zip")
                .IsResponseValid(Headers("application/zip", null)));
            Assert.Throws<InvalidOperationException>(() => URIHandlerProviderFactory.GetURIHandlerProvider("foo://x"));
        }

        private static WebHeaderCollection Headers(string contentType, string contentDisposition)
        {
            // Content-Length is always 42, matching the size given in the Content-Disposition used
            // above.
            var headers = new WebHeaderCollection { { "Content-Type", contentType }, { "Content-Length", "42" } };
            if (contentDisposition != null)
            {
                headers.Add("Content-Disposition", contentDisposition);
            }

            return headers;
        }

        private static void Run(string program, string arguments, string folder)
        {
            // HOME is set to the working folder, so per-user files written by these tools stay
            // there.
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, WorkingDirectory = folder, RedirectStandardOutput = true, RedirectStandardError = true, EnvironmentVariables = { ["HOME"] = folder } }))
            {
                // Standard error is drained asynchronously while standard output is read to the
                // end, so neither pipe can fill up and stall the child.
                process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        private static bool IsListening(int port)
        {
            try
            {
                // A completed connection means the server is listening; a refused one throws
                // SocketException and counts as not yet listening.
                using (new TcpClient("localhost", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, which is read back from
            // LocalEndpoint; Stop releases it for the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
