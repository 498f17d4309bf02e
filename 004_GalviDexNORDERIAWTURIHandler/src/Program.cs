/*
 * Downloads one file named by a command-line URI and opens it with its associated application,
 * showing progress in a dialog. Main shows the reporter form, whose Ready event starts RunAsync on
 * a background task while the modal dialog keeps the UI thread busy. RunAsync picks a provider
 * that turns the URI into an HTTPS address, retries the download until it succeeds or a timer runs
 * out, checks that the target path stays inside the temp folder, then launches the file. On
 * success the form closes itself; on failure it stays open with an error title until the user
 * presses OK.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using GalviDex.Base;
using GalviDex.NORDERIA.WT_URI_Handler;
using GalviDex.NORDERIA.WT_URI_Handler.Providers;

namespace GalviDex.NORDERIA.WT_URI_Handler
{
    class Program
    {
        private static readonly Logger log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType, default(LogDestination), "%date %exacttime [%pid-%thread] %level %class - %message", null);

        private static readonly SimpleActionProgressReporterForm Reporter =
            new SimpleActionProgressReporterForm();

        private const string OUT_FILE_EXT = ".wttt";
        private const int AUTOCLOSE_TIME = 10000;
        private const int STEPS = 5;

        /// <summary>
        /// Set only once a file has been fully written; it ends the retry loop.
        /// </summary>
        private static volatile bool DLSuccess = false;

        /// <summary>
        /// Retrying continues only while this one-shot timer has not fired; the interval is in
        /// milliseconds.
        /// </summary>
        private const int TIMEOUT = 20000; // 20s
        private const int DELAY_BETWEEN_RETRIES = 1000; // 1s

        static void Main(string[] args)
        {
            string cmdArg = args.Length < 1 ? null : args[0];

            // The handler must be attached before Init, because Init blocks in ShowDialog and
            // Ready fires when the form is first shown. The download then runs on a pool thread
            // while the dialog keeps processing messages.
            Reporter.Ready += (o, e) => Task.Factory.StartNew(() => RunAsync(cmdArg));
            Reporter.Init(STEPS);
        }

        private static void RunAsync(string cmdLineArg)
        {
            try {
                ReportAction("Started with command line argument: " + cmdLineArg, "Starting...");

                if (cmdLineArg == null) {
                    throw new ArgumentException("Not enough arguments, an empty string provided");
                }

                IURIHandlerProvider provider;
                // The factory's First throws InvalidOperationException when no provider recognizes
                // the URI; it is rethrown with the URI in the message.
                try {
                    provider = URIHandlerProviderFactory.GetURIHandlerProvider(cmdLineArg);
                } catch (InvalidOperationException){
                    throw new InvalidOperationException("No URI handler provider is found for the passed URI: '" + cmdLineArg + "'");
                }

                string url = provider.GetURL();

                ReportAction("Initializing web client...", "Connecting...");
                ReportSuccess();
                using (WebClient webClient = new WebClient()) {
                    string outFile = "NOT_DEFINED";
                    bool timeoutReached = false;
                    // The callback only sets a flag. The loop checks that flag between attempts,
                    // so a download that is already running is not cut short.
                    System.Threading.Timer timer = new System.Threading.Timer((object state) => timeoutReached = true, null, TIMEOUT, 0);

                    int cnt = 0;
                    string suffix = "";
                    do {
                        try {
                            ReportAction("Opening URL" + suffix + ": " + url + "...", "Connecting" + suffix + "...");
                            using (Stream clientStrm = webClient.OpenRead(url)) {
                                ReportSuccess();
                                ReportAction("Receiving a response from remote server");
                                ReportSuccess();
                                ReportAction("Parsing response:");
                                log.Debug("\n" + webClient.ResponseHeaders);
                                // The provider validates and keeps the headers here. GetFileName
                                // and GetURIProviderInfo read them afterwards, so this call has to
                                // come first.
                                if (!provider.IsResponseValid(webClient.ResponseHeaders)) {
                                    throw new InvalidOperationException("ERROR! Invalid response is returned");
                                }
                                string fileName = provider.GetFileName() + "." + provider.GetFileExt();
                                string outDir = WTDataPaths.Temp;

                                ReportSuccess();
                                ReportAction("Parsed: file name='" + fileName
                                    + "', target dir: '" + outDir
                                    + "', URI provider info: " + provider.GetURIProviderInfo(), "Downloading...");
                                ReportSuccess();
                                outFile = Path.Combine(outDir, fileName);
                                // Rejects a file name that resolves outside the temp folder, for
                                // example one that contains ".." segments.
                                if (!IsInsideFolder(outFile, outDir)) {
                                    throw new InvalidOperationException("ERROR! File name '" + fileName + "' points outside of target dir");
                                }

                                ReportAction("Writing to file: '" + outFile + "'...");
                                using (FileStream fs = File.Create(outFile)) {
                                    clientStrm.CopyTo(fs);
                                    fs.Close();
                                    ReportSuccess();
                                }
                                DLSuccess = true;
                            }
                        } catch (InvalidOperationException e) {
                            // Only InvalidOperationException is retried. A WebException or an I/O
                            // error leaves the loop and reaches the outer catch. After the second
                            // failure the suffix reads ", retrying (2)", and a one-second pause
                            // follows each failure.
                            ReportFail(e);
                            suffix = ", retrying (" + ++cnt + ")";
                            System.Threading.Thread.Sleep(DELAY_BETWEEN_RETRIES);
                        }
                    } while (!DLSuccess && !timeoutReached);
                    // Keeps the timer reachable until the loop ends. Without it the timer could be
                    // collected before it fires, and the loop would never time out.
                    GC.KeepAlive(timer);

                    if (!DLSuccess) {
                        throw new InvalidOperationException("ERROR! Zero length content is returned - no content disposition provided, nothing to import!");
                    }

                    ReportAction("Launching associated application for: '" + outFile + "'...", "Importing...");
                    AppLauncher.Launch(outFile, "", false, false);
                    ReportSuccess();
                }

                ReportAction("");
                ReportAction("Finished succesfully.", "Finished: OK");
                ReportAction("");

                // Closing the form lets ShowDialog in Main return, and the process can then exit.
                // The failure path skips this, so the error stays on screen.
                Reporter.TearDown();
            } catch (Exception e) {
                // false marks a fatal failure, so the form also gets the error title and its
                // marquee stops.
                ReportFail(e, false);
                WTDebug.Exception2Console(e, true, "");
            }
        }

        /// <summary>
        /// Appends a separator to the base path so that a sibling folder with the same prefix does
        /// not match: with folder C:\Temp, the file C:\Temp2\a resolves outside C:\Temp\ and is
        /// rejected. The comparison ignores case. An empty folder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string file, string folder)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(file).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every message is logged and shown. A status is optional; when one is given, the form
        /// title changes and the progress step advances.
        /// </summary>
        private static void ReportAction(string msg, string status = null)
        {
            log.Info(msg);
            Reporter.ReportAction(msg);
            if (status != null) {
                Reporter.SetStatus(status);
                Reporter.PerformProgressStep();
            }
        }

        private static void ReportSuccess()
        {
            string msg = "   ...OK";

            log.Info(msg);
            Reporter.ReportActionSuccess(msg);
        }

        /// <summary>
        /// Local failures are only logged, and the loop goes on. A fatal failure also switches the
        /// title to an error prompt and freezes the marquee.
        /// </summary>
        private static void ReportFail(Exception e, bool isLocalFail = true)
        {
            string msg = "   ...FAILED";

            log.Info(msg, e);
            Reporter.ReportActionFail(msg, e);

            if (isLocalFail)
                return;

            Reporter.SetStatus("ERROR! Press INFO button for detailed info, press OK to quit");
            Reporter.StopProgress();
        }
    }
}
