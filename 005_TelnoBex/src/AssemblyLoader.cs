using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal static class AssemblyLoader
{
    [DllImport("kernel32.dll", EntryPoint = "MoveFileEx")]
    private static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, int dwFlags);

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsCallerTrusted()
    {
        if (!IsCalledFromOwnAssembly())
            return false;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsCalledFromOwnAssembly()
    {
        var t = new StackTrace();
        MethodBase mb = t.GetFrame(3)?.GetMethod();
        Type dt = mb?.DeclaringType;
        if (dt == typeof(RuntimeMethodHandle))
            return false;
        if (dt == null)
            return false;
        if (dt.Assembly != typeof(AssemblyLoader).Assembly)
            return false;
        return true;
    }

    internal static void RegisterAssemblyResolve()
    {
        AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
    }

    internal static Assembly LoadAssembly(string fullName)
    {
        var ret = ResolveAssembly(fullName);
        return ret;
    }

    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
    {
        Assembly ret = ResolveAssembly(e.Name);
        return ret;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly ResolveAssembly(string fullName)
    {
        // Upper-casing first makes lookup case-insensitive: the encoded name must match an entry
        // built from the same upper-cased form.
        var key = new AssemblySpec(fullName.ToUpperInvariant());

        EmbeddedAssemblies.ResourceEntry nInfo = null;
        // Version is left out, so any requested version of an assembly resolves to the same
        // bundled entry.
        string dnName = key.BuildName(false);
        // Entries are keyed by the Base64 of the UTF-8 name, compared ordinally in
        // GetResourceEntries.
        string pubIdStr = Convert.ToBase64String(Encoding.UTF8.GetBytes(dnName));
        // Only the first matching entry is used; later duplicates are ignored.
        foreach (EmbeddedAssemblies.ResourceEntry entry in EmbeddedAssemblies.GetResourceEntries(pubIdStr))
        {
            nInfo = entry;
            break;
        }
        if (nInfo == null)
            return null;

        // The lock guards both the cache check and the load, so concurrent resolves of one
        // resource load it once.
        Dictionary<string, Assembly> cache = AssemblyCache.LoadedAssemblies;
        lock (cache)
        {
            if (cache.TryGetValue(nInfo.ResourceName, out Assembly asm))
                return asm;

            byte[] data = EmbeddedAssemblies.ReadResourceBytes(nInfo);
            if (data == null)
                return null;

            // Entries flagged to prefer disk skip the in-memory load entirely.
            bool attemptDisk = nInfo.PreferLoadFrom;
            if (!attemptDisk)
            {
                // An in-memory load that fails with FileLoadException or BadImageFormatException
                // falls back to extracting the file and loading it from disk.
                try
                {
                    asm = Assembly.Load(data);
                }
                catch (FileLoadException)
                {
                    attemptDisk = true;
                }
                catch (BadImageFormatException)
                {
                    attemptDisk = true;
                }
            }
            if (attemptDisk)
            {
                // Extraction or disk-load failures are swallowed, leaving asm null for this
                // resource.
                try
                {
                    string file = EmbeddedAssemblies.ExtractToTempFile(nInfo, true, data);
                    asm = Assembly.LoadFrom(file);
                }
                catch
                {
                }
            }

            // The result is cached even when null, so a failed load is not retried for the same
            // resource name.
            cache.Add(nInfo.ResourceName, asm);
            return asm;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static byte[] DecryptResource(byte[] stageData)
    {
        string b64 = ResourceStrings.Lookup(-1074925699);
        var dst = Convert.FromBase64String(b64);
        // ComputeKey changes dst in place before it seeds the cipher, so the order of these calls
        // matters.
        AssemblyFingerprint.ComputeKey(dst);

        var cipher = new Rc4Cipher(dst);
        int j = 0;
        int dataLen = stageData.Length;
        byte prevCipher = 0x79;
        // placeholder key
        var key = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        for (int i = 0; i != dataLen; i++)
        {
            // A new keystream byte is drawn once every 32 bytes; i = 0, 32, 64 and so on each
            // refresh it.
            if ((i & 0x1f) == 0)
                prevCipher = (byte)cipher.NextByte();

            j = (j + 1) & 0x1f;
            // Decryption happens in place: the caller's array is changed and returned.
            stageData[i] ^= (byte)(prevCipher ^ key[(i >> 2) & 3] ^ key[j & 3]);
        }
        return stageData;
    }

    private static class AssemblyCache
    {
        public static readonly Dictionary<string, Assembly> LoadedAssemblies = new Dictionary<string, Assembly>(StringComparer.Ordinal);
    }

    private static class EmbeddedAssemblies
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<ResourceEntry> GetResourceEntries(string nameFilter)
        {
            string b52 = ResourceStrings.Lookup(-1074925953);
            string[] parts = b52.Split(',');
            // Callers asking for every entry, with a null filter, must pass the stack check;
            // filtered lookups skip it.
            if (nameFilter == null)
            {
                if (!IsCallerTrusted())
                    yield break;
            }

            // Layout: the first item is the folder name, then groups of four per entry. Only the
            // first three fields of each group are read here.
            string folder = parts[0];
            for (int k = 1; k < parts.Length; k += 4)
            {
                string b23 = parts[k];
                if (nameFilter != null && !b23.Equals(nameFilter, StringComparison.Ordinal))
                    continue;

                ResourceEntry ni = new ResourceEntry();
                ni.FolderName = folder;
                ni.EncodedName = b23;

                string b36 = parts[k + 1];
                int b37 = b36.IndexOf('|');

                // An optional prefix before '|' holds flag letters: 'a' marks the data for
                // decryption, 'c' prefers loading from disk, and 'f' uses the resource name as the
                // extract folder.
                if (b37 >= 0)
                {
                    string str = b36.Substring(0, b37);
                    b36 = b36.Substring(b37 + 1);
                    ni.IsCompressed = (str.IndexOf('a') != -1);
                    ni.PreferLoadFrom = (str.IndexOf('c') != -1);
                    ni.UseResourceNameAsFolder = (str.IndexOf('f') != -1);
                }
                ni.ResourceName = b36;
                ni.EncodedFileName = parts[k + 2];

                yield return ni;
            }
        }

        internal static byte[] ReadResourceBytes(ResourceEntry entry)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(entry.ResourceName))
            {
                if (stream == null)
                    return null;
                // The cast to int limits a resource to int.MaxValue bytes.
                var data = new byte[(int)stream.Length];
                stream.Read(data, 0, data.Length);
                stream.Dispose();

                if (entry.IsCompressed)
                    data = DecryptResource(data);
                return data;
            }
        }

        internal static string ExtractToTempFile(ResourceEntry entry, bool shouldSelfDelete, byte[] data)
        {
            string dir = entry.UseResourceNameAsFolder ? entry.ResourceName : entry.FolderName;
            string file, tmpDir = Path.Combine(Path.GetTempPath(), dir);
            // If the temp folder cannot be created, extraction falls back to a subfolder of
            // LocalApplicationData.
            try
            {
                Directory.CreateDirectory(tmpDir);
            }
            catch
            {
                string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                tmpDir = Path.Combine(localAppData, ResourceStrings.Lookup(-1074925734));
                tmpDir = Path.Combine(tmpDir, dir);
                Directory.CreateDirectory(tmpDir);
            }

            file = Path.Combine(tmpDir, entry.GetFileName());
            // A lock file beside the target serialises extraction across processes, so two writers
            // never write the same file.
            var l = new FileLock(file + ResourceStrings.Lookup(-1074925751));
            l.Acquire();
            try
            {
                // An existing file is reused as it stands and never rewritten.
                if (!File.Exists(file))
                {
                    // Callers may pass bytes they already read, which saves reading the resource
                    // twice.
                    data = data ?? ReadResourceBytes(entry);
                    File.WriteAllBytes(file, data);
                    if (shouldSelfDelete)
                    {
                        try
                        {
                            // Flag 4 asks Windows to delete the file, and then its folder, at the
                            // next reboot.
                            MoveFileEx(file, null, 4);
                            MoveFileEx(tmpDir, null, 4);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            finally
            {
                l.Release();
            }
            return file;
        }

        internal static void DeleteExtracted(string file, bool selfDelete)
        {
            bool deleted = false;
            try
            {
                // Both deletes are best effort. Whichever fails is scheduled for deletion at
                // reboot when selfDelete is set.
                File.Delete(file);
                deleted = true;
            }
            catch
            {
            }
            string folder = Path.GetDirectoryName(file);
            bool folderDeleted = false;
            try
            {
                Directory.Delete(folder);
                folderDeleted = true;
            }
            catch
            {
            }

            if (selfDelete)
            {
                if (!deleted)
                {
                    try
                    {
                        MoveFileEx(file, null, 4);
                    }
                    catch
                    {
                    }
                }
                if (!folderDeleted)
                {
                    try
                    {
                        MoveFileEx(folder, null, 4);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// A cross-process lock held by an open FileStream with FileShare.None. DeleteOnClose
        /// removes the lock file on release.
        /// </summary>
        internal struct FileLock
        {
            private readonly string lockPath;
            private FileStream stream;

            public FileLock(string lockPath)
            {
                this = default(FileLock);
                this.lockPath = lockPath;
            }

            /// <summary>
            /// Returns false both while this instance already holds the lock and while another
            /// holder blocks the open.
            /// </summary>
            public bool TryAcquire()
            {
                try
                {
                    if (stream != null)
                        return false;
                    stream = new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None, 128, FileOptions.DeleteOnClose);
                }
                catch
                {
                    return false;
                }
                return true;
            }

            public void Acquire()
            {
                // The back-off doubles from 25 ms up to a 250 ms cap: 25, 50, 100, 200, then 250.
                // The timer starts after the first failure, and the wait gives up after 300
                // seconds.
                Stopwatch sw = null;
                int sleepTime = 25;
                const int maxInterval = 250;
                while (true)
                {
                    if (TryAcquire())
                        break;

                    if (sw == null)
                        sw = Stopwatch.StartNew();
                    else
                    {
                        if (sw.Elapsed.TotalSeconds > 300.0)
                            throw new TimeoutException(string.Format(ResourceStrings.Lookup(-1074926034), lockPath));
                        if (sleepTime < maxInterval)
                            sleepTime = Math.Min(sleepTime * 2, maxInterval);
                    }
                    Thread.Sleep(sleepTime);
                }
            }

            public void Release()
            {
                if (stream != null)
                {
                    stream.Dispose();
                    stream = null;
                }
            }
        }

        internal sealed class ResourceEntry
        {
            public string EncodedName;
            private string name;
            public string FolderName;
            public string ResourceName;
            public bool IsCompressed;
            public bool IsReserved;
            public bool PreferLoadFrom;
            public bool HasMarker;
            public bool HasFlagA;
            public bool UseResourceNameAsFolder;
            public string EncodedFileName;
            private string path;

            /// <summary>
            /// Decoded once and cached; EncodedName must be valid Base64.
            /// </summary>
            public string GetName()
            {
                if (name == null)
                {
                    byte[] dg = Convert.FromBase64String(EncodedName);
                    name = Encoding.UTF8.GetString(dg, 0, dg.Length);
                }
                return name;
            }

            public string GetFileName()
            {
                if (path == null)
                {
                    byte[] db = Convert.FromBase64String(EncodedFileName);
                    path = Encoding.UTF8.GetString(db, 0, db.Length);
                }
                return path;
            }
        }
    }

    /// <summary>
    /// The standard RC4 key schedule and output generator; the key must be non-empty, or i % keyLen
    /// divides by zero.
    /// </summary>
    private sealed class Rc4Cipher
    {
        private int i;
        private int j;
        private byte[] s = new byte[256];

        public Rc4Cipher(byte[] key)
        {
            int keyLen = key.Length;

            for (this.i = 0; this.i < 256; this.i++)
                this.s[this.i] = (byte)this.i;

            this.i = 0;
            this.j = 0;
            while (this.i < 256)
            {
                this.j = (this.j + key[this.i % keyLen] + this.s[this.i]) & 0xff;
                this.Swap(this.i, this.j);
                this.i++;
            }
        }

        private void Swap(int index1, int index2)
        {
            byte b = this.s[index1];

            this.s[index1] = this.s[index2];
            this.s[index2] = b;
        }

        public byte NextByte()
        {
            this.i = (this.i + 1) & 255;
            this.j = (this.j + this.s[this.i]) & 255;
            this.Swap(this.i, this.j);
            // The byte cast wraps the index sum modulo 256.
            return this.s[(byte)(this.s[this.i] + this.s[this.j])];
        }
    }

    private struct AssemblySpec
    {
        public Version Version;
        public bool HasVersion;
        public string BaseName;
        public string Culture;
        public bool HasCulture;
        public string PublicKeyToken;
        public bool HasPublicKeyToken;

        /// <summary>
        /// Parses a comma-separated assembly display name. Any part without a known prefix becomes
        /// BaseName, so the last such part wins.
        /// </summary>
        public AssemblySpec(string fullName)
        {
            this = default(AssemblySpec);
            Version = new Version();
            BaseName = string.Empty;
            foreach (string part in fullName.Split(','))
            {
                string trimmed = part.Trim();
                if (trimmed.StartsWith(ResourceStrings.Lookup(-1074925938), StringComparison.OrdinalIgnoreCase))
                {
                    Version = new Version(trimmed.Substring(ResourceStrings.Lookup(-1074925938).Length));
                    HasVersion = true;
                }
                else if (trimmed.StartsWith(ResourceStrings.Lookup(-1074925889), StringComparison.OrdinalIgnoreCase))
                {
                    Culture = trimmed.Substring(ResourceStrings.Lookup(-1074925889).Length);
                    // A neutral marker value is stored as null, which BuildName writes back
                    // through its default.
                    if (Culture.Equals(ResourceStrings.Lookup(-1074925908), StringComparison.OrdinalIgnoreCase))
                        Culture = null;
                    HasCulture = true;
                }
                else if (trimmed.StartsWith(ResourceStrings.Lookup(-1074925870), StringComparison.OrdinalIgnoreCase))
                {
                    PublicKeyToken = trimmed.Substring(ResourceStrings.Lookup(-1074925870).Length);
                    if (PublicKeyToken.Equals(ResourceStrings.Lookup(-1074925880), StringComparison.OrdinalIgnoreCase))
                        PublicKeyToken = null;
                    HasPublicKeyToken = true;
                }
                else
                {
                    BaseName = trimmed;
                }
            }
        }

        public string BuildName(bool includeVersion)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(BaseName);
            if (includeVersion)
                sb.Append(ResourceStrings.Lookup(-1074925827)).Append(Version);

            sb.Append(ResourceStrings.Lookup(-1074925844)).Append(Culture ?? ResourceStrings.Lookup(-1074926049)).Append(ResourceStrings.Lookup(-1074926067)).Append(PublicKeyToken ?? ResourceStrings.Lookup(-1074926043));

            return sb.ToString();
        }
    }
}
