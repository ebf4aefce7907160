/*
 * Handles every HTTP exchange the tool has with its update servers: service queries, package and
 * config lists, key files, and map archive downloads that can resume. Each public method builds a
 * URI and passes it to getWeb together with a private parse callback. The callback reads the
 * response stream and leaves its result in an instance field, which the public method then returns
 * or logs. The response, the streams, the byte counts and the parsed results are all instance
 * fields, so one instance should run one request at a time. Getters such as getMapVersion,
 * getKeyFile or getModelPrice hold meaningful values only after the matching fetch has run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Ionic.Zip;
namespace IxlaDex {
    public class Web {
        /// <summary>
        /// The constructor replaces this default with the package root plus "\Download". All temp
        /// files, archives and URI-check files for map downloads live in this folder.
        /// </summary>
        String m_downloadPath = "C:\\papaya_pkg";
        /// <summary>
        /// Holds the response of the request in flight. getWeb and downloadMapResume set it, and
        /// close() releases it; both of them call close() from a finally block.
        /// </summary>
        HttpWebResponse m_response;
        /// <summary>
        /// Only downloadMapResume opens this writer. Keeping it in a field lets close() release the
        /// partial file on every exit, including the early returns.
        /// </summary>
        FileStream m_webWriter = null;
        /// <summary>
        /// Holds the response body stream opened by getWeb or downloadMapResume; close() closes it
        /// and sets it back to null.
        /// </summary>
        Stream      m_webReader = null;
        /// <summary>
        /// Path of the finished archive, returned by dl_fileName(). parseDownloadMap always names
        /// it .rar, while downloadMapResume picks .rar or .zip from the URI.
        /// </summary>
        String m_downloadFile = "";

        /// <summary>
        /// Set by parseGetQuota. It stays 0 when no response line converts to a whole number.
        /// </summary>
        int m_quota = 0;

        /// <summary>
        /// Must be set before a key request, because parseGetKey names the saved .xml and .key
        /// files after the device.
        /// </summary>
        String m_deviceId = "";
        String m_keyFile = "";

        String m_mapVersion = "";
        /// <summary>
        /// Same path that pkgFileName() returns. parseGetPkgLst writes the server's package list
        /// here, and getMapCodesFromPkg reads it back.
        /// </summary>
        String m_newPackageLstFile = "";

        String m_model = "";
        String m_modelPrice = "";
        String m_downloadUri = "";
        String m_dlConfigFile = "";
        String m_pkglstUri = "";
        String m_toolUri = "";

        /// <summary>
        /// Copied from the response header. HttpWebResponse reports -1 when the server sends no
        /// Content-Length, and then the size checks in the download methods never match a real file
        /// length.
        /// </summary>
        long m_ContentLength = 0;
        /// <summary>
        /// Running byte count used for progress. In downloadMapResume it starts at the number of
        /// bytes already on disk rather than at 0.
        /// </summary>
        long m_downloadedLength = 0;
        /// <summary>
        /// getKey sets this to -999 before its request, so it stays -999 when the request fails
        /// before parseGetKey runs. Otherwise it holds the value returned by Utility.parseKey.
        /// </summary>
        int  m_keyResult = 0;
        int m_tool_version = 0;
        /// <summary>
        /// Signature of every parse callback. It receives the open response stream and returns
        /// whether parsing succeeded, and getWeb passes that value back as its own result.
        /// </summary>
        private delegate bool My_CallBack(Stream strm);
        private String m_modelWarrantyByFud = "";
        private String m_modelRule = "";
        private String m_warranty = "";
        private String m_warrantyFudExpired = "";
        /// <summary>
        /// Sets the download folder and the package list path once. Nothing else in the class
        /// assigns either field afterwards.
        /// </summary>
        public  Web() {
            setDownloadPath(Utility.Instance.getPkgRootPath() + "\\Download");
            m_newPackageLstFile = Application.StartupPath + "\\webPackage.lst";
        }
        private void setDownloadPath(String path) {
            m_downloadPath = path;
        }
        /// <summary>
        /// Routes the request through the system default proxy and sends the logged-on user's
        /// default credentials to both the server and the proxy.
        /// </summary>
        private void setProxy(ref HttpWebRequest request) {
            request.Proxy = WebRequest.DefaultWebProxy;
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Proxy.Credentials = CredentialCache.DefaultCredentials;
        }
        /// <summary>
        /// Accepts a server certificate only when the TLS handshake reported no policy errors.
        /// downloadMapResume installs it for the whole process through ServicePointManager.
        /// </summary>
        private bool CheckValidationResult(object sender,
                System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain,
                System.Net.Security.SslPolicyErrors errors) {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
        private String getHttpName(String server) {
            String http = "https://";
            if (server.StartsWith("http", StringComparison.OrdinalIgnoreCase)) {
                http = "";
            }
            return http;
        }

        /// <summary>
        /// Runs requests for every caller except downloadMapResume. It performs a GET, or a POST
        /// built from the URI's query string, hands the response stream to the callback, and
        /// returns the callback's result. Any caught failure returns false with errorNo set to -1.
        /// The finally block always closes the response, so a callback must finish reading before
        /// it returns.
        /// </summary>
        private bool getWeb(String uri, String webMethod, My_CallBack callback, ref int errorNo) {
            errorNo = 0;
            bool result = false;
            String msg = "";
            HttpWebRequest webRequest = null;
            Log.Instance().writeLog("URI=" + uri, Log_Status.Debug);

            try {
                // These ServicePointManager settings apply to the whole process, so they also
                // affect every later request the application makes.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.ServerCertificateValidationCallback =
                        new RemoteCertificateValidationCallback(
                        delegate(object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                        System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) {
                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                        });

                // From here on only TLS 1.2 is offered. A server that cannot negotiate it fails in
                // the handshake and ends up in the WebException handler.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                if (webMethod.Equals("GET")) {
                    webRequest = (HttpWebRequest)WebRequest.Create(uri);
                    setProxy(ref webRequest);
                    webRequest.Method = webMethod; 
                    webRequest.Timeout = 30000;
                    webRequest.AllowAutoRedirect = true;
                    // GetResponse throws a WebException for error status codes, so the callback
                    // only ever sees the body of a successful response.
                    m_response = (HttpWebResponse)webRequest.GetResponse();
                } else if (webMethod.Equals("POST")) {
                    int idx = uri.LastIndexOf('?');
                    String strUri = uri.Substring(0, idx);
                    String postMsg = uri.Substring(idx + 1);
                    byte[] postData = Encoding.ASCII.GetBytes(postMsg);
                    webRequest = (HttpWebRequest)WebRequest.Create(strUri);
                    setProxy(ref webRequest);
                    webRequest.Method = webMethod;
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    webRequest.ContentLength = postData.Length;
                    webRequest.Timeout = 30000;
                    webRequest.AllowAutoRedirect = true;
                    // With Expect100Continue off, the form body is sent along with the headers
                    // instead of waiting for a 100 Continue reply.
                    webRequest.ServicePoint.Expect100Continue = false;
                    using (Stream stream = webRequest.GetRequestStream()) {
                        stream.Write(postData, 0, postData.Length);
                    }
                    m_response = (HttpWebResponse)webRequest.GetResponse();
                } else {
                    // Returning here still runs the finally block's close(), but it skips the log
                    // lines that follow the try.
                    MessageBox.Show("wrong web method: " + webMethod);
                    return false;
                } 
                // Stored before the callback runs, so that parseDownloadMap can compare an
                // existing archive against dl_totalLength().
                m_ContentLength = m_response.ContentLength;
                m_webReader = m_response.GetResponseStream();
                // The callback's return value becomes getWeb's result. Any exception a callback
                // does not catch itself reaches the handlers below.
                result = callback(m_webReader);
            } catch (System.Net.WebException e) {
                // Every web failure maps to -1 here. Only downloadMapResume gives timeout, 503 and
                // 404 their own errorNo values.
                errorNo = -1;
                HttpWebResponse resp = e.Response as HttpWebResponse;
                if (e.Status == WebExceptionStatus.Timeout) {
                    msg = "Timeout";
                } else if (resp != null && resp.StatusCode == HttpStatusCode.ServiceUnavailable ) {
                    msg = "ServiceUnavailable";
                } else if (resp != null && resp.StatusCode == HttpStatusCode.NotFound) {
                    msg = "HttpStatusCode.NotFound";
                    MessageBox.Show("URI: " + uri + Environment.NewLine +
                        "   ==> HttpStatusCode.NotFound" + Environment.NewLine + Environment.NewLine +

                        "   ==> Please contact support team");
                } else {
                    msg = "unknown error, msg=" + e.ToString();
                }
            } catch (Exception ee) {
                errorNo = -1;
                msg = "exception1=" + ee.ToString();
                MessageBox.Show("URI:" + uri + Environment.NewLine +
                    "exception1:" + ee.ToString());
            } finally {
                // Because close() runs on every path, the stream is gone once getWeb returns.
                // Callers get their data only through the fields the callback set.
                close();
            }
            // msg is non-empty only when an exception was caught. Successes and callbacks that
            // returned false are therefore logged at Debug level, and exceptions at Fail level.
            if (msg.Length > 0) {
                Log.Instance().writeLog("URI=" + uri + " ==> " + msg, Log_Status.Fail);
            } else {
                Log.Instance().writeLog("URI=" + uri + " ==> " + result, Log_Status.Debug);
            }
            return result;
        }

        /// <summary>
        /// Treats the server as reachable when the body has at least one line. The loop body runs
        /// at most once.
        /// </summary>
        private bool parsePing(Stream strm) {
            bool ret = false;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII); 
                while (!reader.EndOfStream) {
                    reader.ReadLine();
                    ret = true;
                    break;
                }
                reader.Close();
            } catch (Exception e) {
                MessageBox.Show("parseLogin()" + e.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Posts to the hello endpoint and returns getWeb's result, which is true only when the
        /// reply body is not empty.
        /// </summary>
        public bool ping(String server, String user, String passwd, ref int errorNo) {
            String prefix = getHttpName(server);

            String uri = prefix + server + "/WEBAPI/KAP6?api=hello";
            bool result = getWeb(uri, "POST", new My_CallBack(parsePing), ref errorNo);
            Log.Instance().writeLog("ping():" + server + ", result=" + result, Log_Status.Info);
            return result;
        }


        /// <summary>
        /// Reads lines until one converts to a 32-bit integer and stores it in m_quota. Each
        /// non-numeric line before it raises a message box. A value too large for Int32 throws
        /// OverflowException, which escapes the inner catch and leaves m_quota at 0.
        /// </summary>
        private bool parseGetQuota(Stream strm) {
            bool ret = false;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                m_quota = 0;
                while (!reader.EndOfStream) {
                    String strLine = reader.ReadLine();
                    try {
                        m_quota = Convert.ToInt32(strLine);
                        break;
                    } catch (FormatException) {
                        MessageBox.Show("quota is not a sequence of digits.");
                    }
                }
                reader.Close();
            } catch (Exception e) {
                MessageBox.Show("parseGetQuota()" + e.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Returns m_quota whatever getWeb reports. A failed request therefore returns 0, with
        /// errorNo set to -1.
        /// </summary>
        public int getQuota(String server, String customer, String profile, ref int errorNo) {
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=get_quota&customer=" + customer + "&map_code=" + profile;
            getWeb(uri, "GET", new My_CallBack(parseGetQuota), ref errorNo);
            Log.Instance().writeLog("getQuota():" + server + ", result=" + m_quota, Log_Status.Info);
            return m_quota;
        }
        private bool parseSaveLog(Stream strm) {
            return false;
        }
        /// <summary>
        /// Sends the user name and message as form fields in a POST body. The outcome appears only
        /// in errorNo, because the method returns true on every path.
        /// </summary>
        public bool saveLog(String server, String user, String msg, ref int errorNo) {
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=savelog" +
                "&name=" + Uri.EscapeDataString(user) + "&log=" + Uri.EscapeDataString(msg);
            getWeb(uri, "POST", new My_CallBack(parseSaveLog), ref errorNo);
            return true;
        }

        public String pkgFileName() {
            return Application.StartupPath + "\\webPackage.lst";
        }
        /// <summary>
        /// Builds a comma-separated list of map codes from the saved package list. It skips the
        /// first line, which holds the map version, and takes the text before the first '+' of each
        /// later line. For example, lines "AB+1" and "CD+2" give "AB,CD," with a trailing comma. A
        /// line without '+' makes Substring throw, and the swallowed exception returns the codes
        /// gathered so far. A missing file returns "".
        /// </summary>
        public String getMapCodesFromPkg() {
            String codes = "";
            try {
                using (StreamReader sr = new StreamReader(pkgFileName())) {
                    int nLine = 1;
                    while (!sr.EndOfStream) {
                        String strLine = sr.ReadLine();
                        if (nLine++ != 1) {
                            int loc = strLine.IndexOf("+");
                            codes = codes + strLine.Substring(0, loc) + ",";
                        }
                    }
                }
            } catch (Exception) {
            } 
            return codes;
        }

        /// <summary>
        /// Copies the response line by line into the package list file, which is recreated on every
        /// call. The first line is also kept as the map version.
        /// </summary>
        private bool parseGetPkgLst(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                using (FileStream writerSRT = new FileStream(m_newPackageLstFile, FileMode.Create, FileAccess.Write))
                using (StreamWriter swSRT = new StreamWriter(writerSRT)) {
                    int nLine = 0;
                    while (!reader.EndOfStream) {
                        String strLine = reader.ReadLine();
                        // The version line is written to the file as well. This is why
                        // getMapCodesFromPkg skips the first line when reading the file back.
                        if (nLine++ == 0) {
                            m_mapVersion = strLine;
                        }
                        swSRT.WriteLine(strLine);
                    }
                }
                reader.Close();
            } catch (Exception e) {
                MessageBox.Show("parseGetPkgLst()" + e.ToString());
                ret = false;
            }
            return ret;
        }
        public String getMapVersion() {
            return m_mapVersion;
        }
        /// <summary>
        /// Deletes the previous list first, so that a failed fetch leaves no old list for
        /// getMapCodesFromPkg to read. The list is fetched as "&lt;model&gt;.pkg" from the server
        /// root, not through the WEBAPI endpoint.
        /// </summary>
        public bool getPkgLst(String server, String model, ref int errorNo) {
            String prefix = getHttpName(server);
            if (File.Exists(m_newPackageLstFile)) {
                File.Delete(m_newPackageLstFile);
            }
            String uri = prefix + server + "/" + model + ".pkg";

            bool result = getWeb(uri, "GET", new My_CallBack(parseGetPkgLst), ref errorNo);
            Log.Instance().writeLog("getPkgLst():" + server + ", result=" + result, Log_Status.Info);
            return result;
        }

        private bool parseDownloadMapUri(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                m_downloadUri = "";
                int nLine = 0;
                while (!reader.EndOfStream) {
                    String strLine = reader.ReadLine();
                    if (1 == nLine) {
                        m_downloadUri = strLine;
                        break;
                    }  
                    nLine++;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Also records m_model, which parseDownloadMap uses to name its files. Returns an empty
        /// string when the request fails or the body has fewer than two lines.
        /// </summary>
        public String getDownloadMapUri(String server, String model, ref int errorNo) {
            m_downloadUri = "";
            m_model = model;
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=downloadmap&model=" + model;

            getWeb(uri, "GET", new My_CallBack(parseDownloadMapUri), ref errorNo);
            Log.Instance().writeLog("getDownloadMapUri():" + server + ", result=" + m_downloadUri, Log_Status.Info);
            return m_downloadUri;
        }
        /// <summary>
        /// Together with dl_currLength, gives the total and the current byte counts for progress
        /// during and after downloadMap or downloadMapResume.
        /// </summary>
        public long dl_totalLength() {
            return m_ContentLength;
        }
        public long dl_currLength() {
            return m_downloadedLength;
        }
        public String dl_fileName() {
            return m_downloadFile;
        }
        /// <summary>
        /// Downloads the archive into "&lt;model&gt;.DownloadMap" and renames it to
        /// "&lt;model&gt;.rar" only once the stream ends, so the .rar only ever exists as a
        /// complete file. Any earlier temp file is deleted and the download starts from byte zero.
        /// The method relies on m_model, which downloadMap does not set, so getDownloadMapUri or
        /// another call that sets the model must run first.
        /// </summary>
        private bool parseDownloadMap(Stream dataStream) {
            String strTempFile = m_downloadPath + "\\" + m_model + ".DownloadMap";
            m_downloadFile = m_downloadPath + "\\" + m_model + ".rar";

            if (File.Exists(m_downloadFile)) {
                FileInfo f = new FileInfo(m_downloadFile);
                // An existing 52,428,800-byte .rar with a Content-Length of 52,428,800 is kept,
                // and the body is never read. A Content-Length of -1 never matches.
                if (f.Length == this.dl_totalLength()) {
                    return true;
                }
            }

            if (!Directory.Exists(m_downloadPath)) {
                Directory.CreateDirectory(m_downloadPath);
            }

            if (File.Exists(strTempFile)) {
                File.Delete(strTempFile);
            }
            byte[] buffer = new byte[1024 * 40];
            using (FileStream fs = File.OpenWrite(strTempFile)) {
                int bytesSize = 0;
                m_downloadedLength = 0;
                do {
                    bytesSize = dataStream.Read(buffer, 0, buffer.Length);
                    m_downloadedLength += bytesSize;

                    // Free space on the drive holding m_downloadPath is rechecked after every
                    // chunk. Once the running total exceeds it, for example 5 GB downloaded with 4
                    // GB free, the method returns false and the partial temp file stays.
                    DriveInfo dInfo = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(m_downloadPath)));
                    Double freeDiskSpace = dInfo.AvailableFreeSpace;
                    if (m_downloadedLength <= freeDiskSpace) {
                        // A read returning 0 marks the end of the stream. Nothing is written for
                        // it, and the loop ends.
                        if (bytesSize > 0) {
                            fs.Write(buffer, 0, bytesSize);
                        }
                    } else {
                        return false;
                    }
                    Thread.Sleep(1);
                }   while (bytesSize > 0);
            }

            // File.Move throws when the destination exists, so the old .rar is removed first.
            if (File.Exists(m_downloadFile)) {
                File.Delete(m_downloadFile);
            }
            File.Move(strTempFile, m_downloadFile);

            return true;
        }
        public bool downloadMap(String uri, ref int errorNo) {
            Log.Instance().writeLog("downloadMap(): " + uri, Log_Status.Info);
            bool result = getWeb(uri, "GET", new My_CallBack(parseDownloadMap), ref errorNo);
            Log.Instance().writeLog("downloadMap(): " + uri + ", result=" + result, Log_Status.Info);
            return result;
        }
        /// <summary>
        /// Downloads an archive with resume support outside getWeb, so that it can send a second,
        /// ranged request. A "&lt;model&gt;.txt" file records which URI the partial file belongs
        /// to. Errors are mapped to distinct errorNo values: -999 for a timeout, -503 for service
        /// unavailable, -404 for not found and -1 for anything else.
        /// </summary>
        public bool downloadMapResume(String uri, String model, ref int errorNo) {
            errorNo = 0;
            bool result = true;
            String msg = "";
            HttpWebRequest webRequest = null;
            m_model = model;
            String strTempFile = m_downloadPath + "\\" + m_model + ".DownloadMap";
            // The URI's extension, compared case-insensitively, picks the archive name.
            // ".../Map.RAR" is saved as "<model>.rar", and anything else as "<model>.zip".
            if (uri.ToLower().EndsWith(".rar")) {
                m_downloadFile = m_downloadPath + "\\" + m_model + ".rar";
            } else {
                m_downloadFile = m_downloadPath + "\\" + m_model + ".zip";
            }


            if (!Directory.Exists(m_downloadPath)) {
                Directory.CreateDirectory(m_downloadPath);
            }

            String checkUri = m_downloadPath + "\\" + m_model + ".txt";
            try {
                // A missing check file throws FileNotFoundException, and the handler below records
                // the URI while keeping any partial temp file. Any other read error is ignored,
                // and the download goes on.
                StreamReader sr = new StreamReader(checkUri);
                String line = sr.ReadLine();
                bool isSameUri = uri.Equals(line);
                sr.Close();
                // A changed URI means the partial bytes belong to another archive, so both files
                // are removed before anything could be appended to them.
                if (!isSameUri) { 
                    if (File.Exists(m_downloadFile)) {
                        File.Delete(m_downloadFile);
                    }
                    String tmpOldFile = m_downloadPath + "\\" + m_model + ".DownloadMap";
                    if (File.Exists(tmpOldFile)) {
                        File.Delete(tmpOldFile);
                    }
                    using (StreamWriter sw = new StreamWriter(checkUri)) {
                        sw.WriteLine(uri);
                    }
                }
            } catch (FileNotFoundException) {
                using (StreamWriter sw = new StreamWriter(checkUri)) {
                    sw.WriteLine(uri);
                }
            } catch (Exception) {
            }
            Log.Instance().writeLog("downloadMapResume(): " + uri, Log_Status.Info);
            try {
                // Installs CheckValidationResult for the whole process. Unlike getWeb, this path
                // leaves the TLS protocol and Expect100Continue settings as they already are.
                ServicePointManager.ServerCertificateValidationCallback =
                        new RemoteCertificateValidationCallback(CheckValidationResult);

                webRequest = (HttpWebRequest)WebRequest.Create(uri);
                setProxy(ref webRequest);
                webRequest.Method = "GET"; 
                webRequest.Timeout = 30000;
                // ReadWriteTimeout bounds each stream read. A stalled transfer therefore fails
                // after 30 s with a WebException instead of waiting indefinitely in Read.
                webRequest.ReadWriteTimeout = 30000;
                webRequest.AllowAutoRedirect = true;
                // This first response supplies the Content-Length for the whole file. That length
                // becomes dl_totalLength() and is compared with any finished archive.
                m_response = (HttpWebResponse)webRequest.GetResponse();
                m_ContentLength = m_response.ContentLength;

                if (File.Exists(m_downloadFile)) {
                    FileInfo fFile = new FileInfo(m_downloadFile);
                    if (fFile.Length == m_response.ContentLength) {
                        // The early return still goes through finally, which calls close() again.
                        // Since close() nulls each field, the second call does nothing.
                        this.close();
                        return true;
                    }
                }
                if (!Directory.Exists(m_downloadPath)) {
                    Directory.CreateDirectory(m_downloadPath);
                }

                // OpenOrCreate keeps an existing partial file, and its current length is the byte
                // offset to resume from; for a new file that offset is 0.
                m_webWriter = new FileStream(strTempFile, FileMode.OpenOrCreate, FileAccess.Write);
                long downloadedLength = m_webWriter.Length;

                // The FileStream above has just created the file if it was missing, so this branch
                // always runs and the first response is always replaced by a ranged one.
                if (File.Exists(strTempFile)) {
                    m_response.Close();
                    webRequest = (HttpWebRequest)WebRequest.Create(uri);
                    webRequest.Timeout = 30000;
                    // AddRange(n) sends "Range: bytes=n-". For example, with 1,048,576 bytes
                    // already saved, the server is asked for everything from that offset on.
                    webRequest.AddRange(downloadedLength);

                    m_webWriter.Seek(downloadedLength, SeekOrigin.Begin);

                    m_response = (HttpWebResponse)webRequest.GetResponse();
                    // Only 206 Partial Content means the server honoured the range. Any other
                    // success status carries the whole file, so the partial file is truncated and
                    // progress restarts at 0.
                    if (m_response.StatusCode != HttpStatusCode.PartialContent) {
                        downloadedLength = 0;
                        m_webWriter.SetLength(0);
                    }
                    Log.Instance().writeLog("Redownload from position: " + downloadedLength, Log_Status.Info);
                }
                // Progress continues from the resumed offset. With 400 of 1000 bytes on disk,
                // dl_currLength() starts at 400 against a dl_totalLength() of 1000 taken from the
                // first response.
                m_downloadedLength = downloadedLength;
                m_webReader = m_response.GetResponseStream();
                byte[] buffer = new byte[1024 * 8];
                int bytesSize = 0;
                do {
                    bytesSize = m_webReader.Read(buffer, 0, buffer.Length);
                    m_downloadedLength += bytesSize;

                    // Returning false here leaves the partial temp file, which the next call
                    // resumes from, and the finally block closes the writer.
                    DriveInfo dInfo = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(m_downloadPath)));
                    Double freeDiskSpace = dInfo.AvailableFreeSpace;
                    if (m_downloadedLength <= freeDiskSpace) {
                        if (bytesSize > 0) {
                            m_webWriter.Write(buffer, 0, bytesSize);
                        }
                    } else {
                        Log.Instance().writeLog("Available space of drive C:\\ is not enough = " + freeDiskSpace, Log_Status.Fail);
                        MessageBox.Show("Available space of drive C:\\ is not enough, size = " + freeDiskSpace + Environment.NewLine +
                            "   ==> Try again after making more free space at C:\\");
                        return false;
                    }
                    Thread.Sleep(1);
                }  while (bytesSize > 0);
                // The writer must be closed before File.Move, because the open handle would keep
                // the temp file from being renamed.
                this.close();

                if (File.Exists(m_downloadFile)) {
                    File.Delete(m_downloadFile);
                }
                File.Move(strTempFile, m_downloadFile);
            } catch (System.Net.WebException e) {
                result = false;
                errorNo = -1;
                // e.Response is null when no HTTP reply arrived, for example on a name lookup
                // failure or a timeout. This is why the status code is read only after a null
                // check.
                HttpWebResponse resp = e.Response as HttpWebResponse;
                if (e.Status == WebExceptionStatus.Timeout) {
                    errorNo = -999;
                    msg = "Timeout";
                } else if (resp != null && resp.StatusCode == HttpStatusCode.ServiceUnavailable) {
                    errorNo = -503;
                    msg = "ServiceUnavailable";
                } else if (resp != null && resp.StatusCode == HttpStatusCode.NotFound) {
                    errorNo = -404;
                    msg = "HttpStatusCode.NotFound";
                    MessageBox.Show("URI:" + uri + Environment.NewLine +
                        "   ==> HttpStatusCode.NotFound" + Environment.NewLine +
                        "   ==> Please contact support team");
                } else {
                    msg = "unknown error, msg=" + e.ToString();
                }
            } catch (Exception ee) {
                result = false;
                errorNo = -1;
                msg = "exception2=" + ee.ToString();
            } finally {
                this.close();
            }
            if (msg.Length > 0) {
                Log.Instance().writeLog("URI=" + uri + " ==> " + msg, Log_Status.Fail);
            } else {
                Log.Instance().writeLog("downloadMapResume(): result=" + result, Log_Status.Debug);
            }
            return result;
        }
        /// <summary>
        /// Releases the response, the resume writer and the response stream, and nulls each field.
        /// Calling it repeatedly, or when nothing is open, does nothing.
        /// </summary>
        public void close() {
            if (m_response != null) {
                m_response.Close();
                m_response = null;
            }
            if (m_webWriter != null) {
                m_webWriter.Close();
                m_webWriter = null;
            }
            if (m_webReader != null) {
                m_webReader.Close();
                m_webReader = null;
            }
        }
        public String getKeyFile() {
            return m_keyFile;
        }
        /// <summary>
        /// Writes the response line by line to "key\&lt;deviceId&gt;.xml" under the application
        /// folder. It then has Utility.parseKey produce the .key file whose path is stored in
        /// m_keyFile. Success means parseKey returned a positive value. A failure while writing
        /// only shows a message box, and parseKey still runs on whatever file exists.
        /// </summary>
        private bool parseGetKey(Stream strm) {
            String relativePath = Application.StartupPath + "\\key\\";
            if (!Directory.Exists(relativePath)) {
                Directory.CreateDirectory(relativePath);
            }
            // m_deviceId must be set before the request. getKey, getFreeKey and MtxDlKeys all set
            // it.
            String relativeFile = relativePath + m_deviceId + ".xml";
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                FileStream writerSRT = new FileStream(relativeFile, FileMode.Create, FileAccess.Write);
                StreamWriter swSRT = new StreamWriter((Stream)writerSRT);
                while (!reader.EndOfStream) {
                    String strLine = reader.ReadLine();
                    swSRT.WriteLine(strLine);
                }
                swSRT.Close();
                writerSRT.Close();
                reader.Close();
            } catch (Exception e) {
                MessageBox.Show("parseGetKey()" + e.ToString());
            }
            m_keyFile = relativePath + "\\" + m_deviceId + ".key";
            m_keyResult = Utility.Instance.parseKey(relativeFile, m_keyFile);
            return m_keyResult > 0;
        }
        /// <summary>
        /// Returns the parseKey result rather than a bool, or -999 when the request fails before
        /// the callback runs. oneh is appended only when it is not empty, and check_sc=Y is always
        /// sent.
        /// </summary>
        public int getKey(String server, String model, String deviceId, String sc_id, String oneh, ref int errorNo) {
            m_keyResult = -999;
            m_model = model;
            m_deviceId = deviceId;
            m_keyFile = "";
            String prefix = getHttpName(server);
            String uri = prefix + server + "/SC_Key_Service/SC_Key_Gen?device_id="
                + deviceId + "&sc_id=" + sc_id + "&model=" + model + "&check_sc=Y";
            if (oneh.Length > 0) {
                uri += "&oneh=" + oneh;
            }
            getWeb(uri, "GET", new My_CallBack(parseGetKey), ref errorNo);
            Log.Instance().writeLog("getKey(): device_id=" + deviceId + "&sc_id=" + sc_id + "&model=" + model + ", result=" + m_keyResult, Log_Status.Info);
            return m_keyResult;
        }
        public String getModelPrice() {
            return m_modelPrice;
        }
        /// <summary>
        /// Reads the body as UTF-8, unlike the other parsers, and joins all lines without
        /// separators into m_modelPrice. Any non-empty body makes the model count as buyable
        /// online.
        /// </summary>
        private bool parseCanBuyOnline(Stream strm) {
            m_modelPrice = "";
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.UTF8);
                while (!reader.EndOfStream) {
                    m_modelPrice += reader.ReadLine();
                }
                reader.Close();
            } catch (Exception) {
            }
            return m_modelPrice.Length > 0;
        }
        public bool canBuyOnline(String server, String model, ref int errorNo) {
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=model_price&model=" + model;
            bool result = getWeb(uri, "GET", new My_CallBack(parseCanBuyOnline), ref errorNo);
            Log.Instance().writeLog("canBuyOnline(): model=" + model + ", result=" + m_keyResult, Log_Status.Info);
            return result;
        }
        /// <summary>
        /// Finds the first line starting with "tool_version" and converts the text after '=' to a
        /// 16-bit integer, so "tool_version=42" gives 42. A line without '=' or a value above 32767
        /// throws, which shows a message box and leaves m_tool_version at 0.
        /// </summary>
        private bool parseToolVersion(Stream strm) {
            bool ret = false;
            m_tool_version = 0;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                while (!reader.EndOfStream) {
                    String line = reader.ReadLine();
                    if (line.StartsWith("tool_version")) {
                        String[] x = line.Split(new char[] { '=' });
                        if (x[1] != null) {
                            m_tool_version = Convert.ToInt16(x[1]);
                        }
                        ret = true;
                        break;
                    }
                }
                reader.Close();
            } catch (Exception e) {
                MessageBox.Show("parseToolVersion()" + e.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// url may be a full URL or a host plus path; the scheme is added only when missing.
        /// Returns 0 when the request or the parsing fails.
        /// </summary>
        public int getToolVersion(String url, ref int errorNo) {
            String prefix = getHttpName(url);
            String uri = prefix + url;
            getWeb(uri, "GET", new My_CallBack(parseToolVersion), ref errorNo);
            Log.Instance().writeLog("getToolVersion(): result=" + m_tool_version, Log_Status.Info);
            return m_tool_version;
        }
        /// <summary>
        /// Copies the body line by line to the file named by m_dlConfigFile, replacing any existing
        /// file. downloadConfig sets that path before the request.
        /// </summary>
        private bool parseDownloadConfig(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                FileStream writerSRT = new FileStream(m_dlConfigFile, FileMode.Create, FileAccess.Write);
                StreamWriter swSRT = new StreamWriter(writerSRT);
                while (!reader.EndOfStream) {
                    String strLine = reader.ReadLine();
                    swSRT.WriteLine(strLine);
                }
                swSRT.Close();
                writerSRT.Close();
                reader.Close();
            } catch (Exception e) {
                MessageBox.Show("parseDownloadConfig()" + e.ToString());
                ret = false;
            }
            return ret;
        }
        public bool downloadConfig(String url, String dl_file, ref int errorNo) {
            String prefix = getHttpName(url);
            m_dlConfigFile = dl_file;
            String uri = prefix + url;
            bool result = getWeb(uri, "GET", new My_CallBack(parseDownloadConfig), ref errorNo);
            Log.Instance().writeLog("downloadConfig(): " + dl_file + ", result=" + result, Log_Status.Info);
            return result;
        }
        /// <summary>
        /// Reuses parseGetKey, so the result is true only when Utility.parseKey reports a positive
        /// value. After success, getKeyFile() gives the key path.
        /// </summary>
        public bool getFreeKey(String server, String model, String deviceId, ref int errorNo) {
            m_model = model;
            m_deviceId = deviceId;
            m_keyFile = "";
            String prefix = getHttpName(server);
            String uri = prefix + server + "/Map_Update_Service/Get_Free_Key?model=" + model + "&device_id=" + deviceId;
            bool result = getWeb(uri, "GET", new My_CallBack(parseGetKey), ref errorNo);
            Log.Instance().writeLog("getFreeKey(): model=" + model + "&device_id=" + deviceId + ", result=" + result, Log_Status.Info);
            return result;
        }
        /// <summary>
        /// Callback for requests whose body is ignored. It returns true, so getWeb reports success
        /// whenever a response arrives.
        /// </summary>
        private bool myVoid(Stream strm) {
            return true;
        }
        /// <summary>
        /// Values are inserted into the query unescaped. errorNo carries the only outcome of the
        /// call.
        /// </summary>
        public void saveMapUpdateLog(String server, String toolName, String model, String deviceId, String map_version,
            String status, ref int errorNo) {
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=save_map_update_log&model=" + model +
                "&tool=" + toolName +
                "&device_id=" + deviceId +
                "&map=" + map_version +
                "&status=" + status;
            getWeb(uri, "GET", new My_CallBack(myVoid), ref errorNo);
        }

        /// <summary>
        /// Joins all body lines without separators into a single URI string. getToolServer's parser
        /// works the same way.
        /// </summary>
        private bool parsePkglstServer(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                m_pkglstUri = "";
                while (!reader.EndOfStream) {
                    String strLine = reader.ReadLine();
                    m_pkglstUri += strLine;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        public String getPkglstServer(String server, ref int errorNo) {
            m_pkglstUri = "";
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=pkgserver";

            getWeb(uri, "GET", new My_CallBack(parsePkglstServer), ref errorNo);
            Log.Instance().writeLog("getPkglstServer(): result=" + m_pkglstUri, Log_Status.Info);
            return m_pkglstUri;
        }
        private bool parseToolServer(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                m_toolUri = "";
                while (!reader.EndOfStream) {
                    String strLine = reader.ReadLine();
                    m_toolUri += strLine;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        public String getToolServer(String server, ref int errorNo) {
            m_toolUri = "";
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=toolserver";

            getWeb(uri, "GET", new My_CallBack(parseToolServer), ref errorNo);
            Log.Instance().writeLog("getToolServer(): result=" + m_toolUri, Log_Status.Info);
            return m_toolUri;
        }
        private bool parseReportError(Stream strm) {
            return true;
        }
        public void reportError(String server, String toolName, String msg, ref int errorNo) {
            String prefix = getHttpName(server);
            // '=' and '&' in the message become ':', so the text cannot add or split query
            // parameters. Other characters are sent unescaped.
            msg = msg.Replace("=", ":").Replace("&", ":");
            String uri = prefix + server + "/WEBAPI/KAP6?api=error_report" +
                 "&tool=" + toolName +
                 "&msg=" + msg;
            getWeb(uri, "GET", new My_CallBack(parseReportError), ref errorNo);
        }

        /// <summary>
        /// Keeps only the last line of the body, since each line read overwrites the previous one.
        /// </summary>
        private bool parseWarrantyByFud(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                m_modelWarrantyByFud = "";
                while (!reader.EndOfStream) {
                    m_modelWarrantyByFud = reader.ReadLine();
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        public String getWarrantyByFud(String server, String model, ref int errorNo) {
            m_modelWarrantyByFud = "";
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=warranty_by_fud&model=" + model;

            getWeb(uri, "GET", new My_CallBack(parseWarrantyByFud), ref errorNo);
            Log.Instance().writeLog("getWarrantyByFud(): model=" + model + ", result=" + m_modelWarrantyByFud, Log_Status.Info);
            return m_modelWarrantyByFud;
        }

        /// <summary>
        /// Keeps only the first line of the body. An empty body leaves the rule empty.
        /// </summary>
        private bool parseModelRule(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                m_modelRule = "";
                while (!reader.EndOfStream) {
                    m_modelRule = reader.ReadLine();
                    break;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        public String getModelRule(String server, String model, ref int errorNo) {
            m_modelRule = "";
            String prefix = getHttpName(server);
            String uri = prefix + server + "/WEBAPI/KAP6?api=model_rule&model=" + model;

            getWeb(uri, "GET", new My_CallBack(parseModelRule), ref errorNo);
            Log.Instance().writeLog("getModelRule(): model=" + model + ", result=" + m_modelRule, Log_Status.Info);
            return m_modelRule;
        }

        /// <summary>
        /// Keeps the first line with surrounding whitespace trimmed. An empty body leaves "".
        /// </summary>
        private bool parseMtxGetWarranty(Stream strm) {
            bool ret = true;
            m_warranty = "";
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                while (!reader.EndOfStream) {
                    m_warranty = reader.ReadLine().Trim();
                    break;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Returns the warranty text, not the request result, which is only logged. A failed
        /// request returns "".
        /// </summary>
        public String MtxGetWarranty(String server, String uuid, ref int errorNo) {
            m_warranty = "";
            String prefix = getHttpName(server);
            String args = "&uuid=" + uuid;
            String uri = prefix + server + "/WEBAPI/MTX?api=get_warranty" + args;

            bool result = getWeb(uri, "GET", new My_CallBack(parseMtxGetWarranty), ref errorNo);
            Log.Instance().writeLog("MtxGetWarranty(): argvs=" + args + ", result=" + result, Log_Status.Info);
            return m_warranty;
        }

        private bool parseMtxWarrantyExpired(Stream strm) {
            bool ret = true;
            m_warrantyFudExpired = "";
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                while (!reader.EndOfStream) {
                    m_warrantyFudExpired = reader.ReadLine().Trim();
                    break;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Works like MtxGetWarranty against the warranty_expired endpoint, returning the trimmed
        /// first line or "" on failure.
        /// </summary>
        public String MtxWarrantyExpired(String server, String uuid, ref int errorNo) {
            m_warrantyFudExpired = "";
            String prefix = getHttpName(server);
            String args = "&uuid=" + uuid;
            String uri = prefix + server + "/WEBAPI/MTX?api=warranty_expired" + args;

            bool result = getWeb(uri, "GET", new My_CallBack(parseMtxWarrantyExpired), ref errorNo);
            Log.Instance().writeLog("MtxGetWarranty(): argvs=" + args + ", result=" + result, Log_Status.Info);
            return m_warrantyFudExpired;
        }

        /// <summary>
        /// Returns true only when the first trimmed line is exactly "1". An empty body leaves the
        /// initial value of true.
        /// </summary>
        private bool parseMtxUploadDevInfo(Stream strm) {
            bool ret = true;
            try {
                StreamReader reader = new StreamReader(strm, System.Text.Encoding.ASCII);
                while (!reader.EndOfStream) {
                    String ok = reader.ReadLine().Trim();
                    if (ok.Equals("1")) {
                        ret = true;
                    } else {
                        ret = false;
                    }
                    break;
                }
                reader.Close();
            } catch (Exception) {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// The sum parameter comes from Utility.checkSum1013, applied to uuid and device_id joined
        /// with no separator.
        /// </summary>
        public bool MtxUploadDevInfo(String server, String model, String uuid, String device_id, String fud, ref int errorNo) {
            String prefix = getHttpName(server);
            String sum = Utility.Instance.checkSum1013(uuid + device_id);
            String args = "&model=" + model + "&uuid=" + uuid + "&device_id=" + device_id + "&fud=" + fud + "&sum=" + sum;
            String uri = prefix + server + "/WEBAPI/MTX?api=ul_devinfo" + args;

            bool result = getWeb(uri, "GET", new My_CallBack(parseMtxUploadDevInfo), ref errorNo);
            Log.Instance().writeLog("MtxUploadDevInfo(): argvs=" + args + ", result=" + result, Log_Status.Info);
            return result;
        }
        /// <summary>
        /// Key download for the MTX service uses the same file handling as getKey. MtxDlKeys must
        /// therefore set m_deviceId before the request.
        /// </summary>
        private bool parseMtxDlKeys(Stream strm) {
            return parseGetKey(strm);
        }

        public bool MtxDlKeys(String server, String model, String uuid, String device_id, String oneh, ref int errorNo) {
            String sum = Utility.Instance.checkSum1013(uuid + device_id);
            String prefix = getHttpName(server);
            m_deviceId = device_id;
            String args = "&model=" + model + "&uuid=" + uuid + "&device_id=" + device_id + "&oneh=" + oneh + "&sum=" + sum;
            String uri = prefix + server + "/WEBAPI/MTX?api=get_keys" + args;

            bool result = getWeb(uri, "GET", new My_CallBack(parseMtxDlKeys), ref errorNo);
            Log.Instance().writeLog("MtxDlKeys(): argvs=" + args + ", result=" + result, Log_Status.Info);
            return result;
        }
    }
}
