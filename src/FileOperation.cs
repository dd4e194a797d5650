/*
 * Static helpers wrap file system calls for the dictionary's data, index and image files. Most of
 * them catch every exception and report failure as a null stream or reader, an empty string or
 * false, so callers must check return values rather than handle exceptions. OpenFile maps an
 * OpenStyle value to a FileMode and FileAccess pair and underlies OpenToRead and UpdateContent.
 * The binary writers produce raw little-endian Int32 sequences that UpdateContent can later patch
 * in place.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace PharmacyTermDictionary
{
    class FileOperation
    {
        /// <summary>
        /// The numeric values matter, because OpenFile matches the caller's int against each member
        /// cast to int.
        /// </summary>
        public enum OpenStyle { Read, Write, Read_Write, Append, Truncated };


        /// <summary>
        /// Returns null when the file cannot be opened for reading, for example when it does not
        /// exist.
        /// </summary>
        public static FileStream Read(string Path)
        {
            FileStream fStream = null;
            try
            {
                fStream = new FileStream(Path, FileMode.Open, FileAccess.Read);

            }
            catch
            {
            }
            return fStream;
        }

        /// <summary>
        /// Reads the whole file as text using StreamReader's default encoding detection; any error
        /// yields the empty string, which looks the same as an empty file.
        /// </summary>
        public static string ReadFile(string Path)
        {
            string content = string.Empty;
            try
            {
                StreamReader sr = new StreamReader(Path);
                content = sr.ReadToEnd();
                sr.Close();
            }
            catch
            {
            }
            return content;
        }

        /// <summary>
        /// Returns null when OpenFile fails; the reader wraps the stream, so closing the reader
        /// closes the file.
        /// </summary>
        public static BinaryReader OpenToRead(string Path)
        {
            BinaryReader BR = null;
            FileStream fs = OpenFile(Path, (int)OpenStyle.Read);
            if (fs != null) BR = new BinaryReader(fs);
            return BR;
        }

        public static bool Write(string Path, string Content)
        {
            bool isSucceed = true;
            StreamWriter fileWriter = null;
            try
            {
                if (!File.Exists(Path))
                    File.Create(Path).Close();
                // StreamWriter(path) replaces any existing content, so the file ends up holding
                // exactly Content.
                fileWriter = new StreamWriter(Path);
                fileWriter.Write(Content);
                fileWriter.Flush();
                fileWriter.Close();
            }
            catch
            {
                if (fileWriter != null)
                    fileWriter.Close();
                isSucceed = false;
            }
            return isSucceed;
        }

        //Chuẩn bị mở sẵn để chờ ghi vào sau
        public static BinaryWriter OpenToWrite(string Path)
        {
            BinaryWriter BW = null;
            try
            {
                // FileMode.Create truncates an existing file, so earlier content is lost as soon
                // as this succeeds.
                FileStream fStream = new FileStream(Path, FileMode.Create, FileAccess.Write);
                BW = new BinaryWriter(fStream);

            }
            catch
            {
            }
            return BW;
        }

        /// <summary>
        /// Any Options value outside OpenStyle matches no case and yields null, as does any open
        /// error. Read and Truncated need an existing file, Read_Write creates it if missing, and
        /// Append positions at the end.
        /// </summary>
        public static FileStream OpenFile(string Path, int Options)
        {
            FileStream fStream = null;
            try
            {
                switch (Options)
                {
                    case (int)OpenStyle.Read:
                        fStream = new FileStream(Path, FileMode.Open, FileAccess.Read);
                        break;
                    case (int)OpenStyle.Write:
                        fStream = new FileStream(Path, FileMode.Create, FileAccess.Write);
                        break;
                    case (int)OpenStyle.Read_Write:
                        fStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                        break;
                    case (int)OpenStyle.Append:
                        fStream = new FileStream(Path, FileMode.Append, FileAccess.Write);
                        break;
                    case (int)OpenStyle.Truncated:
                        fStream = new FileStream(Path, FileMode.Truncate, FileAccess.Write);
                        break;
                }

            }
            catch
            {
            }
            return fStream;
        }

        /// <summary>
        /// Overwrites the four bytes at byte offset UpdatePos with NewValue and leaves the rest of
        /// the file intact; for example, UpdatePos 8 replaces the third Int32 of a file written by
        /// Write(string, int[]).
        /// </summary>
        public static bool UpdateContent(string FileName, int UpdatePos, int NewValue)
        {
            bool isSucceed = true;
            FileStream fStream = null;
            try
            {
                fStream = OpenFile(FileName, (int)FileOperation.OpenStyle.Read_Write);
                BinaryReader BR = new BinaryReader(fStream);
                BinaryWriter BW = new BinaryWriter(fStream);
                // Reading the first Int32 throws on a file shorter than four bytes, which makes
                // the method return false.
                int oldValue = BR.ReadInt32();

                // The seek is absolute from the file start, so the read above does not shift where
                // the value lands.
                fStream.Seek(UpdatePos, SeekOrigin.Begin);
                BW.Write(NewValue);
                BW.Close();
                BR.Close();
                fStream.Close();
            }
            catch
            {
                // If OpenFile returned null, constructing the reader throws, and this path reports
                // false.
                if (fStream != null)
                    fStream.Close();
                isSucceed = false;
            }
            return isSucceed;
        }

        /// <summary>
        /// Writes each element as four bytes in array order and replaces any existing file, so {1,
        /// 2} gives an eight-byte file. Returns false only when the file cannot be opened.
        /// </summary>
        public static bool Write(string FileName, int[] a)
        {
            BinaryWriter BW = OpenToWrite(FileName);
            if (BW == null)
                return false;

            for (int i = 0; i < a.Length; i++)
            {
                BW.Write(a[i]);
            }

            BW.BaseStream.Close();
            BW.Close();
            return true;
        }

        /// <summary>
        /// True when the folder already exists or was created; false only when creation throws.
        /// </summary>
        public static bool IsExistAndCreateFolder(string FolderName)
        {
            if (!Directory.Exists(FolderName))
            {
                try
                {
                    Directory.CreateDirectory(FolderName);
                }
                catch
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// The result includes the leading dot, so "a.png" gives ".png", and a name without an
        /// extension gives "".
        /// </summary>
        public static String GetExtension(String fileName)
        {
            String extension = "";
            FileInfo fInfo = new FileInfo(fileName);
            extension = fInfo.Extension;
            return extension;
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so false signals another error, such as
        /// an invalid path or denied access.
        /// </summary>
        public static Boolean DeleteFile(String fileName)
        {
            Boolean isDeleted = true;
            try
            {
                File.Delete(fileName);
            }
            catch
            {
                isDeleted = false;
            }
            return isDeleted;
        }

        public static bool Copy(string src, string des)
        {
            bool isSucceed = true;
            try
            {
                // The target is removed first, and the copy then runs with overwrite enabled.
                if (File.Exists(des))
                    File.Delete(des);
                File.Copy(src, des, true);
            }
            catch
            {
                isSucceed = false;
            }
            return isSucceed;
        }

        /// <summary>
        /// Deletes every file in dir whose name is fileName followed by a dot and any extension;
        /// for example, "abc" removes abc.png and abc.txt.
        /// </summary>
        public static bool DeleteFileName(string dir, string fileName)
        {
            bool isSucceed = true;
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                FileInfo[] lsInfo = dirInfo.GetFiles("*.*");
                FileInfo[] lsInfo2 = dirInfo.GetFiles(
                    fileName + ".*");

                foreach (FileInfo fInfo in lsInfo2)
                    fInfo.Delete();

            }
            catch
            {
                isSucceed = false;
            }
            return isSucceed;
        }

        /// <summary>
        /// The bitmap is disposed after the attempt even when saving fails, so callers must not use
        /// it afterwards. The file is always written as PNG whatever the path's extension, and a
        /// null image returns true without writing.
        /// </summary>
        public static bool SaveImage(Bitmap img, string path)
        {
            bool isSucceed = true;
            if (img != null)
            {
                try
                {
                    try
                    {
                        img.Save(path, ImageFormat.Png);
                    }
                    catch
                    {
                        isSucceed = false;
                    }
                }
                finally
                {
                    if (img != null)
                        img.Dispose();
                }
            }
            return isSucceed;
        }
    }
}
