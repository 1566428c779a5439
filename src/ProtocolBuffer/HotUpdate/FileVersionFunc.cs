/*
 * Builds and reads a version manifest for a directory tree. Package walks every file except .meta
 * files and records each file's relative path, a running number and its MD5 hash. It then
 * serializes the list, inverts each byte, writes the result, and writes a .md5 file holding the
 * hash of that output. UnPackage reads such a file, inverts the bytes back and deserializes the
 * list. PackageNum and PathRoot are instance state set during the walk, and Package resets the
 * counter to 1 first.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;

/// <summary>
/// 文件版本控制器
/// </summary>
namespace ProtocolBuffer.HotUpdate
{
    public class FileVersionFunc
    {
        private string PathRoot = string.Empty;
        public ushort PackageNum = 1;

        /// <summary>
        /// Returns 32 uppercase hex characters. FileShare.ReadWrite lets a file open elsewhere
        /// still be read, and errors are written to the console and rethrown.
        /// </summary>
        private string getMD5Hash(string pathName)
        {
            string result = string.Empty;
            string strResult = string.Empty;
            byte[] hashBytes = null;

            FileStream pFileStrem = null;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            try
            {
                //打开文件
                pFileStrem = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                //开始计算
                hashBytes = md5.ComputeHash(pFileStrem);
                
                pFileStrem.Close();
                
                //将字节分组转成字符串，并去掉中间的“-”
                strResult = BitConverter.ToString(hashBytes);
                strResult = strResult.Replace("-", string.Empty);
                result = strResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Hashes the ASCII bytes of str, so non-ASCII characters become '?' first; on any error it
        /// returns an empty string instead of throwing.
        /// </summary>
        public string getMD5HashWithStr(string str)
        {
            string result = string.Empty;
            string strResult = string.Empty;
            byte[] hashBytes = null;

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            try
            {
                //开始计算
                hashBytes = md5.ComputeHash(Encoding.ASCII.GetBytes(str));

                //将字节转成字符串，并去掉中间的“-”
                strResult = BitConverter.ToString(hashBytes);
                strResult = strResult.Replace("-", string.Empty);
                result = strResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            return result;
        }

        //当root==true 默认执行方法查找目录下的所有文件
        private void FindFile(string path, List<FileVersion> list, bool root)
        {
            // A missing directory adds nothing.
            if (!Directory.Exists(path)) return;

            // PathRoot is set only by the top call, with trailing separators trimmed so relative
            // paths cut cleanly.
            if (root)
                PathRoot = path.TrimEnd('/', '\\');

            string[] files = Directory.GetFiles(path);
            foreach (string str in files)
            {
                FileInfo fif = new FileInfo(str);
                if (fif.Extension == ".meta") continue;
                FileVersion temp = new FileVersion();
                // Numbers follow visit order: a directory's own files first, then each
                // subdirectory, depth first.
                temp.num = PackageNum;
                PackageNum += 1;
                // Example: root "Assets/Out/" becomes "Assets/Out", so "Assets/Out/ui/a.ab" is
                // stored as "ui/a.ab".
                temp.path = str.Remove(0, PathRoot.Length + 1);
                temp.md5 = getMD5Hash(str);
                list.Add(temp);
            }

            string[] dirs = Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly);
            for (int i = 0; i < dirs.Length; i++)
            {
                FindFile(dirs[i], list, false);
            }
        }

        //当root==true 默认执行方法查找目录下的所有文件
        private void FindFile(string path, List<FileVersion> list)
        {
            FindFile(path, list, true);
        }

        /// <summary>
        /// 将目录 loadpath 下的文件 打包成 savepath
        /// </summary>
        public void Package(string loadpath, string savepath)
        {

            //清空标志位变量计数
            PackageNum = 1;
            FileVersionList tempFileVersionList = new FileVersionList();
            //储存文件列表的信息
            FindFile(loadpath, tempFileVersionList.AllFile);

            int msgLength = 0;

            //将 tempFileVersionList对象信息序列化后储存到buffer数组里
            byte[] serializedBytes = new byte[104857600];
            Serializer.Serialize(tempFileVersionList, serializedBytes, ref msgLength);

            //加密数组
            for (int i = 0; i < msgLength; i++)
            {
                // Each byte becomes 0xff minus itself, so 0x10 becomes 0xEF. Applying this again
                // restores the byte, which UnPackage relies on.
                serializedBytes[i] = (byte)(0xff - serializedBytes[i]);
            }

            //创建目标文件
            FileStream writeFile = new FileStream(savepath, FileMode.Create);
           
            //创建或替换掉以前的覆盖
            writeFile.Write(serializedBytes, 0, msgLength);
            writeFile.Close();

            //获取MD5码
            string strDestMd5 = getMD5Hash(savepath);

            writeFile = new FileStream(savepath + ".md5", FileMode.Create);
            //创建或替换掉以前的覆盖
            byte[] tempBuffer = System.Text.Encoding.Default.GetBytes(strDestMd5);
            writeFile.Write(tempBuffer, 0, tempBuffer.Length);
            writeFile.Close();
        }

        public FileVersionList UnPackage(string loadpath)
        {
            //读取二进制数据
            FileStream readFile = new FileStream(loadpath, FileMode.Open);
            byte[] readBytes = new byte[readFile.Length];
            // Reads the whole file with a single Read call.
            readFile.Read(readBytes, 0, readBytes.Length);
            readFile.Close();
            //储存文件列表的信息
            FileVersionList tempFileVersionList = new FileVersionList();
            //反解码数组
            for (int i = 0; i < readBytes.Length; i++)
            {
                readBytes[i] = (byte)(0xff - readBytes[i]);
            }
            Serializer.Uesd = 4;
            Serializer.Deserialize(tempFileVersionList, readBytes, 0);
            return tempFileVersionList;
        }

    }
}
