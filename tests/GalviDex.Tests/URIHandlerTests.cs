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
            string openLog = Path.Combine(tmp, "xdg-open.log");
            int port = FreePort();
            var log = new StringBuilder();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://localhost:" + port + "/");
                listener.Start();
                listener.BeginGetContext(ar =>
                {
                    HttpListenerContext context = listener.EndGetContext(ar);
                    context.Response.ContentType = "application/zip";
                    context.Response.ContentLength64 = zip.Length;
                    context.Response.OutputStream.Write(zip, 0, zip.Length);
                    context.Response.Close();
                }, null);

                var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalviDexNORDERIAWTURIHandler.exe") + "\" wthm://localhost:" + port + "/pkg/tools.zip")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                };
                info.EnvironmentVariables["PATH"] = Path.Combine(TestFiles.RepoRoot, "stubs", "bin") + Path.PathSeparator + info.EnvironmentVariables["PATH"];
                info.EnvironmentVariables["TMPDIR"] = tmp;
                info.EnvironmentVariables["XDG_OPEN_LOG"] = openLog;

                using (Process handler = Process.Start(info))
                {
                    handler.OutputDataReceived += (_, e) => log.AppendLine(e.Data);
                    handler.ErrorDataReceived += (_, e) => log.AppendLine(e.Data);
                    handler.BeginOutputReadLine();
                    handler.BeginErrorReadLine();
                    bool closed = handler.WaitForExit(60000);
                    if (!closed)
                    {
                        handler.Kill();
                    }

                    handler.WaitForExit();
                    log.AppendLine("exit code " + handler.ExitCode);

                    Assert.True(closed, "the handler's window did not close: " + log);
                }
            }

            string outFile = Path.Combine(tmp, "GalviDex", "tools.wthm");
            Assert.True(File.Exists(outFile), "no download: " + log);
            Assert.Equal(zip, File.ReadAllBytes(outFile));
            Assert.True(SpinWait.SpinUntil(() => File.Exists(openLog), 10000));
            Assert.Equal(outFile, File.ReadAllText(openLog).Trim());
        }

        [Theory]
        [InlineData("wthm://example.com/dl/tools.zip", typeof(HAM), "http://example.com/dl/tools.zip", "tools.wthm")]
        [InlineData("wttt://example.com/dl/na%20me.zip", typeof(TT), "https://example.com/dl/na%20me.zip", "na me.wttt")]
        [InlineData("wttu:https://example.com/dl?id=7", typeof(ToolsUnited), "https://example.com/dl?id=7", "set.wttu")]
        public void EachLinkKindChoosesItsProviderUrlAndFileName(string link, Type providerType, string url, string fileName)
        {
            IURIHandlerProvider provider = URIHandlerProviderFactory.GetURIHandlerProvider(link);

            Assert.IsType(providerType, provider);
            Assert.Equal(url, provider.GetURL());
            Assert.True(provider.IsResponseValid(Headers("application/zip", "attachment; filename=set.zip")));
            Assert.Equal(fileName, provider.GetFileName() + "." + provider.GetFileExt());
        }

        [Fact]
        public void ProvidersRefuseAnswersAndLinksTheyDoNotKnow()
        {
            Assert.False(URIHandlerProviderFactory.GetURIHandlerProvider("wthm://example.com/tools.zip")
                .IsResponseValid(Headers("text/html", null)));
            Assert.False(URIHandlerProviderFactory.GetURIHandlerProvider("wttu:https://example.com/tools.zip")
                .IsResponseValid(Headers("application/zip", null)));
            Assert.Throws<InvalidOperationException>(() => URIHandlerProviderFactory.GetURIHandlerProvider("foo://x"));
        }

        private static WebHeaderCollection Headers(string contentType, string contentDisposition)
        {
            var headers = new WebHeaderCollection { { "Content-Type", contentType }, { "Content-Length", "42" } };
            if (contentDisposition != null)
            {
                headers.Add("Content-Disposition", contentDisposition);
            }

            return headers;
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
