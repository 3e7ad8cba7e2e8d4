using Ticker;
using System;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;

namespace EvreRia
{
    static class AutoUpdater
    {
        private static string lanlenor = "<decryption-key>";
        public static void Main(string[] args)
        {
            try
            {
                string currentVersion = args[0];
                tds = XMLInterface.ReadSettingsXMLFile(tds);

                CheckForApplicationUpdates(currentVersion);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #region Properties
        
        private static bool hasUpdates = false;  // bool to let us know whether we have updates or not
        private static Ticker.TickerDataSet tds = new TickerDataSet();

        // Name of the application
        private static string appName
        {
            get
            {
                return Cryptography.Decrypt(@"LANLENORVersion", lanlenor);
            }
        }

        // Text file that indicates the latest version number of the application
        private static string versionUpdateFile
        {
            get
            {
                return string.Format("{0}.txt", AutoUpdater.appName);
            }
        }

        // Name of the application's executable
        private static string appNameExe
        {
            get
            {
                return string.Format("{0}.exe", AutoUpdater.appName);
            }
        }

        // Name of the temp version of the application executable if an update is available
        private static string tempAppNameZip
        {
            get
            {
                return string.Format("{0}.zip", AutoUpdater.appName);
            }
        }

        // Path to where the versionFile and zipped executable are
        private static string versionUpdateFolder
        {
            get
            {
                return Cryptography.Decrypt(@"LANLENORUpdateFolder", lanlenor);
            }
        }
        #endregion

        /// <summary>
        /// Checks for a newer version and offers to download and apply it.
        /// </summary>
        /// <param name="currentVersion">The version currently installed.</param>
        public static void CheckForApplicationUpdates(string currentVersion)
        {
            // Get the configured web proxy object
            WebProxy wp = XMLInterface.GetWebProxy();

            // First check if a newer version of this application exists. Compare the version of this application running versus the version that exists
            // in the updatePath.
            if (HasApplicationUpdates(wp, currentVersion))
            {
                // OK, great we have an update! 
                if (MessageBox.Show("There is an update available.  Would you like to download it?", "LANLENOR Updater", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Copy the updated exe to this location
                    downloadAndApplyApplicationUpdate(wp);
                }
            }
            else
            {
                // Meh...no updates
                MessageBox.Show("Your version is already up to date.", "LANLENOR Updater", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// This method checks the version update path to see if a newer version of LANLENOR exists by comparing the version of this application running versus the version that exists
        /// in the updatePath.
        /// </summary>
        public static bool HasApplicationUpdates(WebProxy wp, string currentVersion)
        {
            HttpWebRequest httpWebReq = (HttpWebRequest)WebRequest.Create(AutoUpdater.versionUpdateFolder + AutoUpdater.versionUpdateFile);

            if (wp != null)
            {
                httpWebReq.Proxy = wp;
            }

            try
            {
                using (HttpWebResponse httpWebRes = (HttpWebResponse)httpWebReq.GetResponse())
                {
                    Stream result = httpWebRes.GetResponseStream();

                    StreamReader reader = new StreamReader(result);
                    string line = reader.ReadLine();

                    // This means our version numbers don't jive: There's an update to our application!
                    if (line != null && line.CompareTo(currentVersion) != 0)
                    {
                        AutoUpdater.hasUpdates = true;
                    }
                    result.Close();
                }
            }
            catch (Exception ex)
            {
                // A failed check is no proof that this version is up to date: Main prints the error
                throw;
            }

            return AutoUpdater.hasUpdates;
        }

        /// <summary>
        /// This method downloads the updated executable from the client version download path and replaces this application's executable and launches the new version.
        /// </summary>
        private static void downloadAndApplyApplicationUpdate(WebProxy wp)
        {
            WebClient webClient = new WebClient();
            if (wp != null)
            {
                webClient.Proxy = wp;
            }

            webClient.DownloadFile(AutoUpdater.versionUpdateFolder + AutoUpdater.tempAppNameZip, AutoUpdater.tempAppNameZip);

            // Kill the running application
            killApplication();

            try
            {
                // Extract the zip we downloaded
                FastZip fz = new FastZip();
                fz.ExtractZip(AutoUpdater.tempAppNameZip, Application.StartupPath, "");

                // Remove the zipfile from this location
                File.Delete(AutoUpdater.tempAppNameZip);

                MessageBox.Show("The update has been applied successfully.", "LANLENOR Updater", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("The update could not be applied: {0}", ex.Message), "LANLENOR Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //Start the ticker again, with the new files when they were applied
            startApplication();
        }

        /// <summary>
        /// This method starts the application only if it is not already running.
        /// </summary>
        private static void startApplication()
        {
            int id = getApplicationProcess();

            if (id == 0)
            {
                Process.Start(AutoUpdater.appNameExe);
            }
        }

        /// <summary>
        /// This method kills the application if it is running. 
        /// </summary>
        private static void killApplication()
        {
            int id = getApplicationProcess();
            if (id != 0)
            {
                Process p = Process.GetProcessById(id);
                p.Kill();
                // Its files stay locked until it has exited
                p.WaitForExit();
            }
        }

        /// <summary>
        /// This method obtains the process associated with the application executable
        /// and returns the id associated with it. 
        /// </summary>
        /// <returns>System.Int32</returns>
        private static int getApplicationProcess()
        {
            Process[] processes = Process.GetProcesses();

            string name = "";
            foreach (Process p in processes)
            {
                // if we have one...find it
                name = p.ProcessName.ToLower(); 
                if (name.CompareTo(AutoUpdater.appName.ToLower()) == 0)
                {
                    return p.Id;
                }
            }

            return 0;
        }
    }

}
