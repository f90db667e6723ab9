/*
 * Downloads driver data over HTTP through one HttpClient set up in the constructor; its base
 * address, JSON Accept header, Keep-Alive and default Content-Type apply to every request it
 * sends. GetXmlResponse starts GetAsync, which returns the response body wrapped in a
 * StringReader, or null on failure. DownloadFile wipes and recreates the calibration services
 * folder under the temp directory, streams the file named by the URL into it and hands back the
 * still-open FileStream. Dispose releases the HttpClient, so both calls must finish before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using IXVEVO.ExternalControl.Log;
using System.Diagnostics.Tracing;

namespace IXVEVO.ExternalDisplayControl.CalibrationSupport
{
    /// <summary>
    /// Gets GL Driver
    /// </summary>
    internal class GLDriverDownLoader  :IDisposable
    {
        private readonly ILogger _logger;
        private HttpClient HttpClient { get; }
        public GLDriverDownLoader(ILogger loggerInstance, UriBuilder address)
        {
            _logger = loggerInstance;
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Inside Constructor");
            // Redirects are followed, and client certificates are supplied automatically when the
            // server asks for one.
            var handler = new HttpClientHandler()
                          {
                              AllowAutoRedirect = true,
                              ClientCertificateOptions = ClientCertificateOption.Automatic,
                          };
            HttpClient = new HttpClient(handler)
                         {
                             BaseAddress = address.Uri
                         };

            // Clearing first leaves application/json as the only accepted media type.
            HttpClient.DefaultRequestHeaders.Accept.Clear();

            HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            HttpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

            //For GL Hub
            FieldInfo field = typeof(HttpRequestHeaders).GetField("invalidHeaders",
                                                                  BindingFlags.NonPublic |
                                                                  BindingFlags.Static) ??
                              typeof(HttpRequestHeaders).GetField("s_invalidHeaders",
                                                                  BindingFlags.NonPublic |
                                                                  BindingFlags.Static);
            // Looks for a private static set of header names that HttpRequestHeaders refuses,
            // trying either field name. If one is found, Content-Type is removed from that set so
            // the next call can put it on the request defaults. If neither field exists, the set
            // is left untouched and the add below is still attempted.
            if (field != null)
            {
                var invalidHeaders = (HashSet<string>)field.GetValue(null);
                invalidHeaders.Remove("Content-Type");
            }
            // The returned bool is not checked, so an add that is refused goes unnoticed.
            HttpClient.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Leaving Constructor");
        }

        #region Private Methods
        /// <summary>
        /// Sends a GET to the absolute URL built from the UriBuilder, so the client's base address
        /// is not applied, and returns the whole body as a StringReader. A non-success status or
        /// any exception is logged and yields null, so callers get a null result rather than an
        /// exception.
        /// </summary>
        private async Task<StringReader> GetAsync(UriBuilder url)
        {
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Inside GetAsync");
            UriBuilder gLHubDriverUri = url;

            HttpRequestMessage request = new HttpRequestMessage
            {
                RequestUri = new Uri(gLHubDriverUri.ToString()),
                Method = HttpMethod.Get,
            };
            try
            {
                var response = await HttpClient.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    // The full body is read into memory before it is wrapped.
                    var responseContent = await response.Content.ReadAsStringAsync();
                    return new StringReader(responseContent);
                }
                else
                {
                    _logger.WriteLog(EventLevel.Error, $"GetAsync request {response.StatusCode} failed, the status code is: {response.StatusCode.ToString()}-{request.RequestUri}");
                }
            }
            catch (Exception e)
            {
                _logger.LogException(e);
            }
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Leaving GetAsync");
            return null;
        }

        /// <summary>
        /// Returns the information in xml format
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        internal Task<StringReader> GetXmlResponse(UriBuilder url)
        {
            // The task is returned without being awaited, so this catch only sees exceptions
            // thrown while GetAsync is being started. Failures during the request surface as a
            // null task result instead. Nothing here checks that the body is XML.
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Inside GetXmlResponse");
            Task<StringReader> returnValues = null;
            try
            {
                returnValues = GetAsync(url);
            }
            catch (Exception e)
            {
                _logger.LogException(e);
            }
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Leaving GetXmlResponse");
            return returnValues;
        }

        /// <summary>
        /// Dispose files
        /// </summary>
        public void Dispose()
        {
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Inside Dispose");
            // Null-conditional, though the constructor always sets the client.
            HttpClient?.Dispose();
        }

        ///<summary>
        /// Download file from the url
        ///</summary>
        ///<param name="url"></param>
        internal async Task<FileStream> DownloadFile(UriBuilder url)
        {
            // Returns an open FileStream positioned just after the last byte written. It returns
            // null if the response fails, the file cannot be created or a read fails. The caller
            // owns the stream, must dispose it, and must seek back to the start before reading the
            // download.
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Inside DownloadFile");
            Uri urlUri = url.Uri;
            string servicePath = CalibCommon.GetServicePath();
            // Path.Combine with one argument returns it unchanged, so the file goes straight into
            // the services folder.
            string hpCalibrationFile = Path.Combine(servicePath);

            //if directory exist, it will failed to write, delete the directory first.
            if (Directory.Exists(hpCalibrationFile))
            {
                _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Inside DownloadFile : Directory already exist");
                DirectoryInfo directory = new DirectoryInfo(hpCalibrationFile);
                // The recursive delete removes every file under the services folder, not only an
                // earlier copy of this download.
                directory.Delete(true);
            }

            if (!Directory.Exists(hpCalibrationFile))
            {
                // Always runs after the delete above, so the folder is new and empty before the
                // download starts.
                Directory.CreateDirectory(hpCalibrationFile);
            }

            // Takes the last path segment and ignores any query. For a URL whose path ends in
            // '/drivers/GLHubDriver_Win10.zip' and that carries a query string, the name is
            // 'GLHubDriver_Win10.zip'.
            string fileToWriteTo = Path.GetFileName(urlUri.LocalPath);
            string localFilePath = $"{hpCalibrationFile}{Path.DirectorySeparatorChar}{fileToWriteTo}";

            FileStream fsDownloadFile;
            // ResponseHeadersRead returns as soon as the headers arrive, so the body is streamed
            // to disk in chunks instead of being buffered whole. The response is disposed when
            // this block ends, after the copy.
            using (var response = await HttpClient.GetAsync(urlUri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
            {
                if (!response.IsSuccessStatusCode)
                {
                    _logger.WriteLog(EventLevel.Error, $"Response is not successful for downloading {url}, the status code is: {response.StatusCode}-{response.StatusCode.ToString()}, reason: {response.ReasonPhrase}");
                    // The services folder has already been wiped and recreated, so it is left
                    // empty.
                    return null;
                }

                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    int read;
                    var buffer = new Byte[4096];
                    bool moreToRead = true;

                    try
                    {
                        // OpenOrCreate always creates a new file here, because the folder was just
                        // recreated. ReadWrite sharing lets other code open the file while it is
                        // being written.
                        fsDownloadFile = new FileStream(localFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    }
                    catch (Exception e)
                    {
                        _logger.WriteLog(EventLevel.Error, $"Create file: {localFilePath} failed with exception: {e}");
                        return null;
                    }

                    do
                    {
                        try
                        {
                            read = await stream.ReadAsync(buffer, 0, buffer.Length);
                            // A zero-byte read means the body has ended; continue jumps to the
                            // while test, which now fails and ends the loop.
                            if (read == 0)
                            {
                                moreToRead = false;
                                _logger.WriteLog(EventLevel.Informational, $"No data from downloading stream {url} to read");
                                continue;
                            }

                            var data = new byte[read];
                            // Copies only the bytes read in this pass, since the rest of the
                            // buffer may still hold data from an earlier, longer read.
                            buffer.ToList().CopyTo(0, data, 0, read);
                            fsDownloadFile.Write(data, 0, read);
                        }
                        catch (Exception e)
                        {
                            _logger.WriteLog(EventLevel.Error, $"Read stream from response to local file fail: {localFilePath}, exception: {e.Message}");
                            // The partial file is closed but stays on disk.
                            fsDownloadFile.Dispose();
                            return null;
                        }
                    }
                    while (moreToRead);
                }
            }
            _logger.WriteLog(EventLevel.Informational, "GLDriverDownLoader : Leaving DownloadFile");
            // The stream is left open for the caller.
            return fsDownloadFile;
        }
        #endregion
    }
}
