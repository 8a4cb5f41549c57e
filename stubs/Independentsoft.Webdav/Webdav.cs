// Stand-in for the Independentsoft WebDAV client (Independentsoft.Webdav: WebdavSession, Resource,
// ProgressEventArgs): the members FileService calls, sending real WebDAV requests (HEAD, MKCOL, PUT,
// GET, DELETE) through System.Net.HttpWebRequest with the session's credentials.
using System;
using System.IO;
using System.Net;

namespace Independentsoft.Webdav
{
    /// <summary>The credentials every request of a Resource is sent with.</summary>
    public class WebdavSession
    {
        public WebdavSession(NetworkCredential credential)
        {
            Credential = credential;
        }

        public NetworkCredential Credential { get; private set; }
    }

    /// <summary>Files and folders on a WebDAV server, addressed by full URL.</summary>
    public class Resource
    {
        private readonly WebdavSession _session;

        public Resource(WebdavSession session)
        {
            _session = session;
        }

        /// <summary>True when HEAD finds the URL; false when the server answers 404 Not Found.</summary>
        public bool Exists(string url)
        {
            try
            {
                Send(url, "HEAD", null).Close();
                return true;
            }
            catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
        }

        public void CreateFolder(string url)
        {
            Send(url, "MKCOL", null).Close();
        }

        public void UploadFile(string serverUrl, string localPath)
        {
            using (FileStream file = File.OpenRead(localPath))
                Send(serverUrl, "PUT", file).Close();
        }

        /// <summary>The body of a GET; the caller closes it, which ends the response.</summary>
        public Stream GetInputStream(string url)
        {
            return Send(url, "GET", null).GetResponseStream();
        }

        public void Delete(string url)
        {
            Send(url, "DELETE", null).Close();
        }

        private HttpWebResponse Send(string url, string method, Stream body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = _session.Credential;
            if (body != null)
            {
                request.ContentLength = body.Length;
                using (Stream requestStream = request.GetRequestStream())
                    body.CopyTo(requestStream);
            }
            return (HttpWebResponse)request.GetResponse();
        }
    }

    /// <summary>Progress of a transfer: bytes sent so far, and whether it has finished.</summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(long progress, bool isComplete)
        {
            Progress = progress;
            IsComplete = isComplete;
        }

        public long Progress { get; private set; }
        public bool IsComplete { get; private set; }
    }
}
