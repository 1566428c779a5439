/*
 * Builds and unpacks hot-update packages. Package either walks a folder or takes a file list,
 * wraps each file as a FileBuffer with a path relative to PathRoot, and writes the serialized
 * FileBufferList to disk. UnPackage checks a resource text, loads a separator string, and starts a
 * thread that parses the package in PackageSerializer and writes each entry under the save
 * directory. bDoThread stays true while that thread runs, and unpackgae_progress reports the
 * fraction of entries processed; the worker writes both and the caller polls them.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System;
using System.Text;

namespace ProtocolBuffer.HotUpdate
{
    public class FileBufferFunc
    {
        private string m_LoadPath = string.Empty;
        private string m_SavePath = string.Empty;
        /// <summary>
        /// Static, so all instances share one progress value, which reaches 1 after the last entry.
        /// </summary>
        public static float unpackgae_progress = 0.0f;
        /// <summary>
        /// The static root that relative paths are cut from; the root FindFile call and the list
        /// Package both set it.
        /// </summary>
        public static string PathRoot = string.Empty;
        /// <summary>
        /// True from the UnPackage call until the worker finishes writing; callers poll it instead
        /// of joining the thread.
        /// </summary>
        public bool bDoThread = false;
        
        /// <summary>
        /// Read from a resource in UnPackage; each occurrence in an unpacked path is replaced with
        /// "/".
        /// </summary>
        private string strsymbol = string.Empty;

        /// <summary>
        /// Depth-first walk: subfolders are visited before the folder's own files, and .meta files
        /// are skipped, so entries are listed in that order.
        /// </summary>
        private void FindFile(string path, List<FileBuffer> list,bool root)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            if (root)
            {
                PathRoot = path.TrimEnd('/', '\\');
            }
            string[] folders = Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly);
            for (int i = 0; i < folders.Length; i++)
            {
                FindFile(folders[i], list,false);
            }
            string[] files = Directory.GetFiles(path);
            foreach (string f in files)
            {
                FileInfo fileInfo = new FileInfo(f);
                if (fileInfo.Extension == ".meta")
                {
                    continue;
                }
                FileBuffer fBuffer = new FileBuffer();
                FileStream fs = new FileStream(f, FileMode.Open);
                fBuffer.buffer = new byte[fs.Length];
                fs.Read(fBuffer.buffer, 0, fBuffer.buffer.Length);
                fs.Close();
                fs.Dispose();
                // Cuts the root and one separator: with PathRoot "C:/data" and file
                // "C:/data/ui/a.png", the stored path is "ui/a.png".
                fBuffer.path = f.Remove(0, PathRoot.Length + 1);
                list.Add(fBuffer);
            }
        }

        private void FindFile(string path, List<FileBuffer> list)
        {
            FindFile(path, list, true);
        }

        //不进行线程的打包
        public void Package(string loadpath, string savepath)
        {
            FileBufferList BufferList = new FileBufferList();
            FindFile(loadpath, BufferList.AllFile);
            // A fixed-size scratch buffer. Serialize advances offset, and only the first offset
            // bytes are written to the file.
            byte[] buffer = new byte[524288000];
            int offset = 0;
            Serializer.Serialize(BufferList, buffer, ref offset);
            FileStream fs = new FileStream(savepath, FileMode.Create);
            fs.Write(buffer, 0, offset);
            fs.Close();
        }

        //通过清单列表进行打包
        public void Package(List<string> FileList, string savepath, string path)
        {
            // Each listed file is expected to start with path plus one separator, because exactly
            // that many characters are removed from it.
            PathRoot = path.TrimEnd('/', '\\');
            FileBufferList BufferList = new FileBufferList();
            foreach (string mFile in FileList)
            {
                FileBuffer fBuffer = new FileBuffer();
                FileStream fs = new FileStream(mFile, FileMode.Open);
                fBuffer.buffer = new byte[fs.Length];
                fs.Read(fBuffer.buffer, 0, fBuffer.buffer.Length);
                fBuffer.path = mFile.Remove(0, PathRoot.Length + 1);
                BufferList.AllFile.Add(fBuffer);
                fs.Close();
                fs.Dispose();
            }
            byte[] buffer = new byte[524288000];
            int offset = 0;
            Serializer.Serialize(BufferList, buffer, ref offset);
            FileStream fs_save = new FileStream(savepath, FileMode.Create);
            fs_save.Write(buffer, 0, offset);
            fs_save.Close();
            fs_save.Dispose();
        }

        private void PackageSerializer(byte[] buffer)
        {
            //Offset = 4 
            int Offset_t = 4;
            // Layout: a ushort file count at byte 4, then for each file a short path length, that
            // many UTF-8 path bytes, an int data length and the data, all read in the machine's
            // byte order through BitConverter. A 300-byte file "ui/a.png" takes 2 + 8 + 4 + 300 =
            // 314 bytes.
            ushort fileCount = BitConverter.ToUInt16(buffer, Offset_t);
            Offset_t += 2;
            // The absolute save directory ending in one separator, so the prefix test cannot match
            // a sibling folder whose name merely starts the same way.
            string baseFull = Path.GetFullPath(m_SavePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            for (int i = 0; i < fileCount; i++)
            {
                // The fraction done after this entry, for example 0.25 after the first of four.
                unpackgae_progress = (i + 1.0f) / fileCount;
                short pathlen = BitConverter.ToInt16(buffer, Offset_t);
                Offset_t += 2;
                string path = Encoding.UTF8.GetString(buffer, Offset_t, pathlen);
                Offset_t += pathlen;
                int buflen = BitConverter.ToInt32(buffer, Offset_t);
                Offset_t += 4;
                path = m_SavePath + "/" + path;
                // Applied after the save path is prepended, so occurrences inside m_SavePath are
                // replaced too.
                path = path.Replace(strsymbol,"/");
                string fullPath = Path.GetFullPath(path);
                // An entry that resolves outside the save directory is not written; its data is
                // skipped so the next entry is read from the correct offset.
                if (!fullPath.StartsWith(baseFull, StringComparison.Ordinal))
                {
                    Offset_t += buflen;
                    continue;
                }
                path = fullPath;
                FileInfo f = new FileInfo(path);
                DirectoryInfo folder = f.Directory;
                // Creates any missing folders for nested entry paths.
                if (!folder.Exists)
                {
                    folder.Create();
                }
                FileStream fs = new FileStream(path, FileMode.Create);
                fs.Write(buffer, Offset_t, buflen);
                fs.Flush();
                fs.Close();
                fs.Dispose();
                System.GC.Collect();
                Offset_t += buflen;
            }
        }
        
        /// <summary>
        /// Unpacks a package file from disk. If Main/version does not hold the expected text it
        /// returns without unpacking, bDoThread stays false, and a polling caller stops waiting at
        /// once.
        /// </summary>
        public void UnPackage(string loadpath, string savepath)
        {
            TextAsset loadversion = (TextAsset)Resources.Load("Main/version");
            if (loadversion.text != "version1.3.5")
            {
                return;
            }

            TextAsset symbol = (TextAsset)Resources.Load("Main/shield");
            // Drops the first character of the resource text; the rest becomes the string replaced
            // in unpacked paths.
            strsymbol = symbol.text.Remove(0,1);

            m_LoadPath = loadpath;
            m_SavePath = savepath;
            // Set before the thread starts, so a caller that polls right after this call sees
            // true.
            bDoThread = true;
            Thread t = new Thread(new ThreadStart(UnPackage));
            t.Start();
        }

        private void UnPackage()
        {
            // FileInfo on the save path is used only to reach its parent directory and create it.
            FileInfo f = new FileInfo(m_SavePath);
            DirectoryInfo folder = f.Directory;
            if (!folder.Exists)
            {
                folder.Create();
            }
            // Reads the whole package into memory before parsing.
            FileStream fs = new FileStream(m_LoadPath, FileMode.Open);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            fs.Dispose();
			PackageSerializer(buffer);
            bDoThread = false;
        }
        
        /// <summary>
        /// Works like the file overload but takes bytes already in memory, such as the download
        /// HotUpdate.Init passes; the buffer reaches the thread as its start argument.
        /// </summary>
        public void UnPackage(byte[] buffer, string savepath)
        {
            TextAsset loadversion = (TextAsset)Resources.Load("Main/version");
            if (loadversion.text != "version1.3.5")
            {
                return;
            }

            TextAsset symbol = (TextAsset)Resources.Load("Main/shield");
            strsymbol = symbol.text.Remove(0, 1);

            m_SavePath = savepath;
            bDoThread = true;
            Thread t = new Thread(new ParameterizedThreadStart(UnPackageB));
            t.Start(buffer);
        }

        private void UnPackageB(object buffer)
        {
            FileInfo f = new FileInfo(m_SavePath);
            DirectoryInfo folder = f.Directory;
            if (!folder.Exists)
            {
                folder.Create();
            }
			PackageSerializer((byte[])buffer);
            bDoThread = false;
        }
    }
}
