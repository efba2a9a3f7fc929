/*
 * Packs files into zip archives with SharpZipLib and unpacks archives back to disk, reporting
 * success as a bool and any failure text through the out parameter err. Three ZipFile overloads
 * cover the top-level files of one folder, a caller-given list of files with an optional password,
 * and a single file read wholly into memory. Each overload writes entries one after another into a
 * ZipOutputStream and finishes it before closing. The two UnZipFile overloads read entries in
 * order from a ZipInputStream, and the shorter one only works out a target folder and hands off to
 * the longer one.
 */
using System.IO;


using ICSharpCode.SharpZipLib.Zip;


using System;


using System.Collections.Generic;


namespace DraneTro.rLibrary
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls, so the overloads can be called
    /// in any order.
    /// </summary>
    internal class Zip
    {
        /// <summary>
        /// Packs every file directly inside dirPath into one archive. Subfolders are not included,
        /// because GetFiles returns only top-level files. Checks that fail before the try block
        /// return false with err set and create no archive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ZipFile(object dirPath, object zipFilePath, out string err)
        {
            err = "";
            if ((string)dirPath == string.Empty)
            {
                err = " 要压缩的文件夹不能为空";
                return false;
            }
            if (!System.IO.Directory.Exists((string)dirPath))
            {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80808);
                return false;
            }
            if ((string)zipFilePath == string.Empty)
            {
                // When no archive path is given, one character is trimmed if dirPath ends with the
                // string from D75ygOBQH(80834), and the string from D75ygOBQH(80842) is appended
                // to name the archive.
                if (((string)dirPath).EndsWith(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80834)))
                    dirPath = ((string)dirPath).Substring(0, ((string)dirPath).Length - 1);
                zipFilePath = string.Concat((string)dirPath, X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80842));
            }
            try
            {
                var filenames = System.IO.Directory.GetFiles((string)dirPath);
                // File.Create overwrites any existing archive at this path.
                using (ZipOutputStream s = new ZipOutputStream((System.IO.Stream)System.IO.File.Create((string)zipFilePath)))
                {
                    // Level 9 is SharpZipLib's highest compression setting.
                    s.SetLevel(9);
                    byte[] buffer = new byte[4096];
                    foreach (string file in filenames)
                    {
                        ZipEntry entry = new ZipEntry(
                            System.IO.Path.GetFileName(file));
                        // Entries are stamped with the time of packing, not with the source file's
                        // own time.
                        entry.DateTime = System.DateTime.Now;
                        s.PutNextEntry(entry);
                        using (System.IO.FileStream fs =
                            System.IO.File.OpenRead(file))
                        {
                            int sourceBytes;
                            // Copies in 4096-byte chunks until Read returns 0. For a 10000-byte
                            // file the chunks are 4096, 4096 and 1808 bytes, and the next read of
                            // 0 ends the loop.
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0,
                                    buffer.Length);
                                if (sourceBytes > 0)
                                {
                                    s.Write(buffer, 0, sourceBytes);
                                }
                            } while (sourceBytes > 0);
                        }
                    }
                    s.Finish();
                    s.Close();
                }
                return true;
            }
            catch (System.Exception e)
            {
                err = e.Message;
                return false;
            }
        }

        
        /// <summary>
        /// Packs the listed files into a single archive. Entries use only each file's name, so two
        /// listed files with the same name in different folders both become entries with that one
        /// name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ZipFile(object dirPath, object zipFileName, List<string> filenames, object password, out string err)
        {
            err = "";
            try
            {
                // The archive path is dirPath and zipFileName joined with no separator in between.
                // For example, "C:\out\" + "a.zip" gives "C:\out\a.zip", so dirPath has to end
                // with its separator.
                using (ZipOutputStream s = new ZipOutputStream((System.IO.Stream)System.IO.File.Create((string)dirPath + (string)zipFileName)))
                {
                    s.SetLevel(9);
                    // An empty password leaves the archive unencrypted. Any other value encrypts
                    // every entry written after this point.
                    if ((string)password != "")
                        s.Password = (string)password;
                    byte[] buffer = new byte[4096];
                    foreach (string file in filenames)
                    {
                        ZipEntry entry = new ZipEntry(
                            System.IO.Path.GetFileName(file));
                        entry.DateTime = System.DateTime.Now;
                        s.PutNextEntry(entry);
                        using (System.IO.FileStream fs =
                            System.IO.File.OpenRead(file))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0,
                                    buffer.Length);
                                if (sourceBytes > 0)
                                {
                                    s.Write(buffer, 0,sourceBytes);
                                }
                            } while (sourceBytes > 0);
                        }
                    }
                    s.Finish();
                    s.Close();
                }
                return true;
            }
            catch (System.Exception e)
            {
                err = e.Message;
                return false;
            }
            finally
            {
                // Runs whether packing succeeded or threw.
                System.GC.Collect();
                System.GC.Collect(1);
            }
        }

        
        /// <summary>
        /// Extracts every entry of the archive under unZipDir. A non-empty pwd is used to decrypt
        /// the entries. Entries are written with File.Create, so existing files of the same name
        /// are overwritten.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool UnZipFile(object zipFilePath, object unZipDir, object pwd,out string err)
        {
            byte[] data = default;

            err = "";
            if ((string)zipFilePath == string.Empty)
            {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80854);
                return false;
            }
            if (!System.IO.File.Exists((string)zipFilePath))
            {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80876);
                return false;
            }
            if ((string)unZipDir == string.Empty)
            {
                // With no target given, the archive's file name is replaced by its name without
                // the extension. For example, "C:\a\b.zip" becomes "C:\a\b", a folder next to the
                // archive.
                unZipDir = ((string)zipFilePath).Replace(
                    System.IO.Path.GetFileName((string)zipFilePath),
                    System.IO.Path.GetFileNameWithoutExtension((string)zipFilePath));
            }
            // The entry names below are appended straight onto unZipDir, so it must end with the
            // string from D75ygOBQH(80834).
            if (!((string)unZipDir).EndsWith(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80834)))
            {
                unZipDir = (string)unZipDir + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80834);
            }
            if (!System.IO.Directory.Exists((string)unZipDir))
            {
                System.IO.Directory.CreateDirectory((string)unZipDir);
            }
            try
            {
                using (ZipInputStream s = new ZipInputStream((System.IO.Stream)System.IO.File.OpenRead((string)zipFilePath)))
                {
                    if((string)pwd != "" )
                       s.Password= (string)pwd;
                    // The full path of the target folder serves as the prefix that every entry's
                    // resolved path is checked against.
                    string baseFullPath = System.IO.Path.GetFullPath((string)unZipDir);
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        string targetFullPath = System.IO.Path.GetFullPath((string)unZipDir + theEntry.Name);
                        // An entry whose resolved path falls outside the target folder is skipped
                        // and nothing is written for it. For example, a name such as "..\x.txt"
                        // resolves above unZipDir and does not match the prefix.
                        if (!targetFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                            continue;
                        string directoryName = System.IO.Path.GetDirectoryName(theEntry.Name);
                        string fileName = System.IO.Path.GetFileName(theEntry.Name);
                        // Creates the entry's subfolders before its file is created.
                        // CreateDirectory does nothing if they already exist.
                        if (directoryName.Length > 0)
                        {
                            System.IO.Directory.CreateDirectory((string)unZipDir + directoryName);
                        }
                        if (!directoryName.EndsWith(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80834)))
                            directoryName = directoryName + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80834);
                        // Entries with an empty file name, such as pure folder entries, produce no
                        // file.
                        if (fileName != String.Empty)
                        {
                            using (System.IO.FileStream streamWriter = System.IO.File.Create((string)unZipDir + theEntry.Name))
                            {
                                int size = 2048;
                                data = new byte[2048];
                                while (true)
                                {
                                    // Read returns the decompressed bytes of the current entry and
                                    // returns 0 at that entry's end, which moves control back to
                                    // GetNextEntry.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);

                                    }
                                    else
                                        break;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                err = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Extracts into the folder that holds the archive. Removing the file name from
        /// "C:\a\b.zip" leaves "C:\a\", which is passed on as unZipDir.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool UnZipFile(object zipFilePath, object pwd, out string err)
        {
            return UnZipFile(zipFilePath,((string)zipFilePath).Replace(System.IO.Path.GetFileName((string)zipFilePath), ""),pwd,out err);
        }

        #region 带密码的压缩
        /// <summary>
        /// Packs one file into an archive, reading the whole source into memory first. The password
        /// is always assigned here, unlike the list overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ZipFile(object FileToZip, object ZipedFile, object Password, out string err)
        {
            System.IO.FileStream StreamToZip = null;
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipStream = null;
            ICSharpCode.SharpZipLib.Zip.ZipEntry ZipEntry = null;

            err = "";
            bool result = false;
            // An empty path or a missing file returns false, with err filled from the format
            // string of D75ygOBQH(80896) and the path.
            if ((string)FileToZip == "" || System.IO.File.Exists((string)FileToZip) == false)
            {
                err = string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80896), FileToZip);
                return result;
            }
            try
            {
                StreamToZip = System.IO.File.OpenRead((string)FileToZip);

                // The buffer is sized to the file's full length, so the file's size sets how much
                // memory is used.
                byte[] buffer = new byte[StreamToZip.Length];
                StreamToZip.Read(buffer, 0, buffer.Length);
                StreamToZip.Close();

                // From this point StreamToZip refers to the new archive file. The source stream
                // has already been closed.
                StreamToZip = System.IO.File.Create((string)ZipedFile);
                //创建Zip对象
                ZipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(StreamToZip);

                ZipStream.Password = (string)Password;

                ZipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(System.IO.Path.GetFileName((string)FileToZip));

                //压缩文件压入Zip对象  
                ZipStream.PutNextEntry(ZipEntry);
                ZipStream.SetLevel(6); //压缩质量和压缩速度的平衡点
                ZipStream.Write(buffer, 0, buffer.Length);
            }
            catch (System.Exception e)
            {
                err = e.Message;
                // Returns false, but the finally block still runs first and closes any streams
                // that were opened.
                return result;
            }
            finally
            {
                if (ZipEntry != null)
                {
                    ZipEntry = null;
                }
                if (ZipStream != null)
                {
                    // Finish writes the archive's closing records. It runs on both success and
                    // failure whenever the zip stream was created.
                    ZipStream.Finish();
                    ZipStream.Close();
                }
                if (StreamToZip != null)
                {
                    StreamToZip.Close();
                    StreamToZip = null;
                }
                System.GC.Collect();
                System.GC.Collect(1);
            }

            // Reached only when the try block completed without an exception.
            return true;
        }
        #endregion
    }
}
