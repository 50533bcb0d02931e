// Stand-in for the maker's file-transfer client library (namespaces FTapi and FileUpload), which
// no registry serves. The support receiver is a folder on this machine: a file is sent to it in
// chunks, an upload resumes from the length the receiver already holds, and the finished copy's
// hash is checked against the source.
using System;
using System.IO;
using System.Security.Cryptography;

namespace FTapi
{
    /// <summary>
    /// The receiver end: a folder that keeps what was sent under the name the sender gives.
    /// </summary>
    public class FTReceiver
    {
        private readonly string m_folder;

        public FTReceiver(string folder)
        {
            m_folder = folder;
        }

        private string PathOf(string name)
        {
            return Path.Combine(m_folder, Path.GetFileName(name));
        }

        /// <summary>
        /// How much of the file the receiver holds: 0 when nothing has arrived.
        /// </summary>
        public long Length(string name)
        {
            FileInfo received = new FileInfo(PathOf(name));
            return received.Exists ? received.Length : 0;
        }

        /// <summary>
        /// Adds a chunk at the end; refused unless the receiver holds exactly offset bytes.
        /// </summary>
        public void Append(string name, long offset, byte[] buffer, int count)
        {
            using (FileStream received = new FileStream(PathOf(name), FileMode.Append, FileAccess.Write))
            {
                if (received.Position != offset)
                    throw new IOException(string.Format("The receiver holds {0} bytes of {1}, not {2}.", received.Position, name, offset));
                received.Write(buffer, 0, count);
            }
        }

        public void Put(string name, string text)
        {
            File.WriteAllText(PathOf(name), text);
        }

        public void Delete(string name)
        {
            File.Delete(PathOf(name));
        }

        public string Hash(string name)
        {
            using (FileStream received = File.OpenRead(PathOf(name)))
                return HashOf(received);
        }

        public static string HashOf(Stream stream)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(stream));
        }
    }
}

namespace FileUpload
{
    using FTapi;

    public delegate void UploadProgressHandler(long sent, long total);

    /// <summary>
    /// Sends one file at a time to the support receiver. Cancel stops an upload after the chunk
    /// being sent; the next upload of the same name goes on from there.
    /// </summary>
    public class FileUploader
    {
        public const int CHUNK_SIZE = 1024 * 1024;
        private readonly FTReceiver m_receiver;
        private volatile bool m_cancel = false;

        /// <summary>
        /// Raised before the first chunk and after each one.
        /// </summary>
        public event UploadProgressHandler Progress;

        public FileUploader(string receiverFolder)
        {
            m_receiver = new FTReceiver(receiverFolder);
        }

        public void Cancel()
        {
            m_cancel = true;
        }

        /// <summary>
        /// Sends the part of the file the receiver does not hold yet; false when cancelled first.
        /// The file may be open elsewhere.
        /// </summary>
        public bool Upload(string file, string remoteName)
        {
            using (FileStream source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                long sent = m_receiver.Length(remoteName);
                source.Seek(sent, SeekOrigin.Begin);
                byte[] buffer = new byte[CHUNK_SIZE];
                int read;
                if (Progress != null)
                    Progress(sent, source.Length);
                while (!m_cancel && (read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    m_receiver.Append(remoteName, sent, buffer, read);
                    sent += read;
                    if (Progress != null)
                        Progress(sent, source.Length);
                }
                return sent >= source.Length;
            }
        }

        /// <summary>
        /// Whether the receiver's copy has the file's hash. A copy that differs is deleted, so the
        /// next upload sends the whole file again.
        /// </summary>
        public bool Verify(string file, string remoteName)
        {
            string hash;
            using (FileStream source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                hash = FTReceiver.HashOf(source);
            if (hash == m_receiver.Hash(remoteName))
                return true;
            m_receiver.Delete(remoteName);
            return false;
        }

        /// <summary>
        /// Sends a text that goes with the file (remoteName.txt).
        /// </summary>
        public void SendDetails(string remoteName, string text)
        {
            m_receiver.Put(remoteName + ".txt", text);
        }
    }
}
