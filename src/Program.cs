using System;
using System.IO;
using System.Windows.Forms;
using PharmacyTermDictionary.Controllers;

namespace PharmacyTermDictionary
{
    static class Program
    {
        /// <summary>
        /// Điểm chính đi vào ứng dụng.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must be called before any window is created, so it stays ahead of
            // BuildDictionary and the main form.
            Application.SetCompatibleTextRenderingDefault(false);
            // The build runs only when the dictionary file is absent; an existing file is never
            // rebuilt here.
            if (!File.Exists(Setting.DictFileName))
                BuildDictionary();
            Application.Run(new DictMainBoundary());
        }

        /// <summary>
        /// Lần chạy đầu: xây từ điển từ bảng thuật ngữ đi kèm.
        /// </summary>
        internal static void BuildDictionary()
        {
            string enIndex = Setting.IndexDir + "/" + Setting.EnIndex + "/" + Setting.EnglishIndexFileName;
            foreach (string dir in new string[] { Setting.ImageDir, Setting.IndexDir + "/" + Setting.EnIndex, Setting.IndexDir + "/" + Setting.VnIndex })
                FileOperation.IsExistAndCreateFolder(dir);
            TermController tc = new TermController();
            tc.ReadReference(Setting.RefFileName);
            tc.ConvertDataFromFile(Setting.TermDataFileName);
            tc.WriteDict(Setting.DictFileName);
            tc.WriteIndex(enIndex, 0);
            // Bỏ số đếm ở cuối file: các bộ đọc của DictController chỉ đọc bản ghi
            FileStream fs = FileOperation.OpenFile(enIndex, (int)FileOperation.OpenStyle.Read_Write);
            // The index must be at least 4 bytes long; a negative length makes SetLength throw.
            fs.SetLength(fs.Length - 4);
            fs.Close();
            // WritePrimaryIndex mở file chỉ mục tiếng Việt với FileMode.Truncate
            FileOperation.OpenFile(Setting.IndexDir + "/" + Setting.VnIndex + "/" + Setting.VietnameseIndexFileName, (int)OpenFileIndex.Create).Close();
            EnDictController en = new EnDictController();
            en.Build();
            en.WriteFiles();
            en.Defragment();
        }
    }
}
