using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Globalization;
using Ticker;

namespace Ticker
{
    //
    //  XMLInterface - define the routins used to interfact with the clients XML data files
    //
    //  Data Files:
    //
    //      portfolio.lanlenor   - contains the final version of the tickers the client will be 
    //                        using that day
    //      settings.lanlenor    - contains various bits of data that the program will need every 
    //                        time it opens
    //
    public class XMLInterface
    {
        /// <summary>
        /// Key for every Decrypt call in this class. Changing it stops the stored proxy values and
        /// addresses from decrypting to what they did.
        /// </summary>
        public static String lanlenor = "STR" + Convert.ToInt16(43).ToString() + "ii" + Convert.ToInt16(22).ToString() + "$";
        /// <summary>
        /// Stored encrypted; symbols are appended to the decrypted value with no separator.
        /// </summary>
        static String remoteDataSource = "L1Ity8xZRfNnfxj6d7ZTwZNVofXSENWZD/pYXDnDYb7cYKYwyXLBTwNHfHOj6cjj";
        static String userAgent = "LANLENOR Stock Ticker";
        /// <summary>
        /// Relative names, so both files live in the process's working directory.
        /// </summary>
        static String settingsFileName = "settings.lanlenor";
        static String tickerFileName = "portfolio.lanlenor";
        static String proxyUserName = null;
        static String proxyPassword = null;
        static String proxyDomain = null;
        static String proxyServer = null;
        /// <summary>
        /// GetWebProxy treats 0 as port 80.
        /// </summary>
        static int proxyPort = 0;
        static bool useProxy = false;
        static bool useCredentials = false;

        public static String ProxyUserName
        {
            get
            {
                return proxyUserName;
            }
            set
            {
                proxyUserName = value;
            }
        }

        public static String ProxyPassword
        {
            get
            {
                return proxyPassword;
            }
            set
            {
                proxyPassword = value;
            }
        }

        public static String ProxyDomain
        {
            get
            {
                return proxyDomain;
            }
            set
            {
                proxyDomain = value;
            }
        }

        public static String ProxyServer
        {
            get
            {
                return proxyServer;
            }
            set
            {
                proxyServer = value;
            }
        }

        public static int ProxyPort
        {
            get
            {
                return proxyPort;
            }
            set
            {
                proxyPort = value;
            }
        }

        public static bool UseProxy
        {
            get
            {
                return useProxy;
            }
            set
            {
                useProxy = value;
            }
        }

        public static bool UseCredentials
        {
            get
            {
                return useCredentials;
            }
            set
            {
                useCredentials = value;
            }
        }

        public static TickerDataSet ReadLocalTickerXMLFile(TickerDataSet tds)
        {
            try
            {
                // Cleared first so rows already in memory are not merged with the file's rows.
                tds.TickerTable.Clear();
                tds.TickerTable.ReadXml( tickerFileName );
            }
            catch( System.IO.FileNotFoundException fnfe )
            {
                // A missing file is created from the now empty table, so the next start finds one.
                WriteLocalTickerXMLFile( tds.TickerTable );
            }
            catch( Exception re )
            {
                // The next save writes over the file: keep a copy of what could not be read
                String kept = tickerFileName + ".bak";
                try
                {
                    File.Copy( tickerFileName, kept, true );
                }
                catch( Exception ce )
                {
                    // When the copy fails, the message names the original file instead.
                    kept = tickerFileName;
                }
                MessageBox.Show( String.Format( "Your portfolio could not be read: {0}\nIt is kept in {1}.", re.Message, kept ), "Portfolio Not Read", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            return tds;
        }

        /// <summary>
        /// Failures are swallowed; callers learn of them only through the false result.
        /// </summary>
        public static bool WriteLocalTickerXMLFile(TickerDataSet.TickerTableDataTable ttdt)
        {
            bool returnValue = false;
            try
            {
                ttdt.WriteXml( tickerFileName );
                returnValue = true;
            }
            catch( Exception we )
            {
            }
            return returnValue;
        }

        public static TickerDataSet ReadSettingsXMLFile( TickerDataSet tds )
        {
            try
            {
                tds.SettingsTable.Clear();
                tds.SettingsTable.ReadXml( settingsFileName );
                // Only the first row is used.
                if( tds.SettingsTable.Rows.Count > 0 )
                {
                    ProxyUserName = tds.SettingsTable.Rows[0]["Username"].ToString();
                    ProxyPassword = tds.SettingsTable.Rows[0]["Password"].ToString();
                    ProxyDomain = tds.SettingsTable.Rows[0]["Domain"].ToString();
                    ProxyServer = tds.SettingsTable.Rows[0]["ProxyServer"].ToString();
                    // A non-numeric or empty port throws, and the general catch swallows it, so
                    // the properties set above keep their new values and the ones below keep their
                    // old ones.
                    ProxyPort = Convert.ToInt32( tds.SettingsTable.Rows[0]["ProxyPort"] );
                    // Only the exact text "True" enables the option; "true" or "1" counts as
                    // false.
                    if( tds.SettingsTable.Rows[0]["UseProxy"].ToString().CompareTo( "True" ) == 0 )
                        UseProxy = true;
                    else
                        UseProxy = false;
                    if( tds.SettingsTable.Rows[0]["UseCredentials"].ToString().CompareTo( "True" ) == 0 )
                        UseCredentials = true;
                    else
                        UseCredentials = false;
                }
                else
                {
                    ProxyUserName = null;
                    ProxyPassword = null;
                    ProxyDomain = null;
                    ProxyServer = null;
                    ProxyPort = 80;
                    UseProxy = false;
                    UseCredentials = false;
                }
            }
            catch( System.IO.FileNotFoundException fnfe )
            {
                // A missing file is created with proxy and credentials off and port 80. The
                // properties keep whatever values they already had.
                TickerDataSet.SettingsTableRow sr = tds.SettingsTable.NewSettingsTableRow();
                sr.UseProxy = "False";
                sr.UseCredentials = "False";
                sr.ProxyPort = 80;
                tds.SettingsTable.AddSettingsTableRow( sr );
                WriteSettingsXMLFile( tds.SettingsTable );
            }
            catch( Exception re )
            {
            }

            return tds;
        }


        /// <summary>
        /// Reads into a fresh dataset, so GetWebProxy can refresh the properties from disk without
        /// touching a caller's dataset.
        /// </summary>
        private static void ReadSettingsXMLFile()
        {
            TickerDataSet tds = new TickerDataSet();
            try
            {
                tds.SettingsTable.Clear();
                tds.SettingsTable.ReadXml(settingsFileName);
                if (tds.SettingsTable.Rows.Count > 0)
                {
                    ProxyUserName = tds.SettingsTable.Rows[0]["Username"].ToString();
                    ProxyPassword = tds.SettingsTable.Rows[0]["Password"].ToString();
                    ProxyDomain = tds.SettingsTable.Rows[0]["Domain"].ToString();
                    ProxyServer = tds.SettingsTable.Rows[0]["ProxyServer"].ToString();
                    ProxyPort = Convert.ToInt32(tds.SettingsTable.Rows[0]["ProxyPort"]);
                    if (tds.SettingsTable.Rows[0]["UseProxy"].ToString().CompareTo("True") == 0)
                        UseProxy = true;
                    else
                        UseProxy = false;
                    if (tds.SettingsTable.Rows[0]["UseCredentials"].ToString().CompareTo("True") == 0)
                        UseCredentials = true;
                    else
                        UseCredentials = false;
                }
                else
                {
                    ProxyUserName = null;
                    ProxyPassword = null;
                    ProxyDomain = null;
                    ProxyServer = null;
                    ProxyPort = 80;
                    UseProxy = false;
                    UseCredentials = false;
                }
            }
            catch (System.IO.FileNotFoundException fnfe)
            {
                TickerDataSet.SettingsTableRow sr = tds.SettingsTable.NewSettingsTableRow();
                sr.UseProxy = "False";
                sr.UseCredentials = "False";
                sr.ProxyPort = 80;
                tds.SettingsTable.AddSettingsTableRow(sr);
                WriteSettingsXMLFile(tds.SettingsTable);
            }
            catch (Exception re)
            {
            }
        }

        public static bool WriteSettingsXMLFile( TickerDataSet.SettingsTableDataTable stdt )
        {
            bool returnValue = false;
            try
            {
                stdt.WriteXml( settingsFileName );
                returnValue = true;
            }
            catch( Exception we )
            {
            }
            return returnValue;
        }

        public static bool WriteRemoteXMLFile( TickerDataSet.TickerTableDataTable ttdt )
        {
            // Fetch errors are shown, not thrown, so the file is written whether or not the prices
            // were updated.
            GetRemoteTickerInformationBulk( ttdt );
            return WriteLocalTickerXMLFile( ttdt );
        }

        public static bool GetRemoteTickerInformation( TickerDataSet.TickerTableRow tr )
        {
            bool getDataSuccess = false;

            try
            {
                WebProxy wp = GetWebProxy();

                // The symbol is appended as typed; addTickerToList lets only letters and digits
                // through.
                HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create( Cryptography.Decrypt( remoteDataSource, lanlenor ) + tr.Ticker );
                if( wp != null )
                    hwr.Proxy = wp;
                hwr.UserAgent = userAgent;
                using( HttpWebResponse response = (HttpWebResponse)hwr.GetResponse() )
                {
                    Stream receiveStream = response.GetResponseStream();
                    // Any other success status returns false without a message.
                    if( response.StatusCode == HttpStatusCode.OK )
                    {
                        String[] results = null;
                        StreamReader readStream = new StreamReader( receiveStream );
                        String line;
                        if( ( line = readStream.ReadLine() ) != null )
                        {
                            // The first line holds comma-separated fields: symbol, previous close,
                            // open, current price and change. Field 1 is "NotValid" for an unknown
                            // symbol.
                            results = line.Split( ',' );

                            if( results[1].CompareTo( "NotValid" ) == 0 )
                            {
                                MessageBox.Show( String.Format( "{0} is not a valid symbol.  It was not added to your portfolio.", tr.Ticker ), "Invalid Ticker", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                            }
                            else
                            {
                                // Parsed with the invariant culture so "." is the decimal
                                // separator whatever the user's locale.
                                tr.PreviousClosePrice = Convert.ToSingle( results[1], CultureInfo.InvariantCulture );
                                tr.OpenPrice = Convert.ToSingle( results[2], CultureInfo.InvariantCulture );
                                tr.CurrentPrice = Convert.ToSingle( results[3], CultureInfo.InvariantCulture );
                                tr.ChangePrice = Convert.ToSingle( results[4], CultureInfo.InvariantCulture );
                                getDataSuccess = true;
                            }
                        }
                    }
                    receiveStream.Close();
                    response.Close();
                }
            }
            catch( Exception ex )
            {
                // Any error, including a short or unparsable line, lands here, shows the
                // connection message and returns false.
                MessageBox.Show( "Verify that you are connected to the internet and that your proxy server information (if applicable) is entered in Settings.\nIf all your Settings are correct then the update server may be undergoing maintenance.", "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }

            return getDataSuccess;
        }

        public static void GetRemoteTickerInformationBulk( TickerDataSet.TickerTableDataTable ttdt )
        {
            try
            {
                // Symbols A, B and C become "A;B;C". An empty table sends no request.
                String stocks = "";
                foreach( TickerDataSet.TickerTableRow tr in ttdt )
                {
                    if( stocks.CompareTo( "" ) != 0 )
                        stocks += ";";
                    stocks += tr.Ticker;
                }
                
                if( stocks.CompareTo( "" ) != 0 )
                {
                    WebProxy wp = GetWebProxy();
                    HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create( Cryptography.Decrypt( remoteDataSource, lanlenor ) + stocks );
                    if( wp != null )
                        hwr.Proxy = wp;
                    hwr.UserAgent = userAgent;
                    using( HttpWebResponse response = (HttpWebResponse)hwr.GetResponse() )
                    {
                        Stream receiveStream = response.GetResponseStream();
                        if( response.StatusCode == HttpStatusCode.OK )
                        {
                            String[] results = null;
                            StreamReader readStream = new StreamReader( receiveStream );
                            String line;
                            // Lines are matched by the symbol in field 0, so their order does not
                            // matter. Unknown and "NotValid" symbols keep their previous prices.
                            while( ( line = readStream.ReadLine() ) != null )
                            {
                                if( line != null )
                                {
                                    results = line.Split( ',' );
                                    TickerDataSet.TickerTableRow row = ttdt.FindByTicker( results[0] );
                                    if( row != null && results[1].CompareTo( "NotValid" ) != 0 )
                                    {
                                        row.PreviousClosePrice = Convert.ToSingle( results[1], CultureInfo.InvariantCulture );
                                        row.OpenPrice = Convert.ToSingle( results[2], CultureInfo.InvariantCulture );
                                        row.CurrentPrice = Convert.ToSingle( results[3], CultureInfo.InvariantCulture );
                                        row.ChangePrice = Convert.ToSingle( results[4], CultureInfo.InvariantCulture );
                                    }
                                }
                            }
                        }
                        receiveStream.Close();
                        response.Close();
                    }
                }
            }
            catch( Exception ex )
            {
                MessageBox.Show( "Verify that you are connected to the internet and that your proxy server information (if applicable) is entered in Settings.\nIf all your Settings are correct then the update server may be undergoing maintenance.", "Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        public static WebProxy GetWebProxy()
        {
            // Rereads the settings file on every call, so changes saved to disk apply to the next
            // request.
            ReadSettingsXMLFile();
            WebProxy wp = null;
            if( UseProxy )
            {
                if( ProxyPort == 0 )
                    ProxyPort = 80;
                // The server name is stored encrypted, like the user name, password and domain
                // below.
                wp = new WebProxy( Cryptography.Decrypt( ProxyServer, lanlenor ), ProxyPort );
                if( UseCredentials )
                {
                    ICredentials credentials = null;

                    // A null or empty domain gives a credential without a domain.
                    if( ( ProxyDomain == null ) || ( ProxyDomain.CompareTo( "" ) == 0 ) )
                        credentials = new NetworkCredential( Cryptography.Decrypt( ProxyUserName, lanlenor ), Cryptography.Decrypt( ProxyPassword, lanlenor ) );
                    else
                        credentials = new NetworkCredential( Cryptography.Decrypt( ProxyUserName, lanlenor ), Cryptography.Decrypt( ProxyPassword, lanlenor ), Cryptography.Decrypt( ProxyDomain, lanlenor ) );
                    wp.Credentials = credentials;
                }
                else
                    wp.Credentials = CredentialCache.DefaultCredentials;
            }
            // Null means proxy is off. Callers then leave the request's own proxy setting
            // untouched.
            return wp;
        }
    }
}
