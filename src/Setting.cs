namespace PharmacyTermDictionary
{
    class Setting
    {
        public const string TERM_SEP_STRING = "[$]";	//Chuoi phan cach giua cac mo tu
        public const string TERM_PART_SEP = "#$%";	//Chuoi phan cach giua mo tu
        public static string RefFileName = "TaiLieuThamKhao.txt";
        public static string TermDataFileName = "V - E GLOSSARY.txt";
        public static string IndexFileName = "PrimaryIndex.idx";
        /// <summary>
        /// These relative paths resolve against the process's current working directory, not the
        /// executable's folder.
        /// </summary>
        public static string DictFileName = @"Data/PharmTermDict.ptd";
        public static string TempFile = @"Data/TemporaryDict.temp";
        public static string BackupFile = @"Data/BackUp.bin";
        public static string ImageDir = @"Data/Media/Images";//Thư mục chứa hình minh họa

        public static string EnglishIndexFileName = "EnPrimaryIndex.idx";
        public static string VietnameseIndexFileName = "VnPrimaryIndex.idx";
        public static string IndexDir = @"Index";
        public static string VnIndex = "VnIndex";
        public static string EnIndex = "EnIndex";
        public static string VnWordFile = "VnWord.vn";
        /// <summary>
        /// Being const, this value is copied into each caller at compile time, so changing it needs
        /// a rebuild of every user.
        /// </summary>
        public const int DictHeaderLength = 512;	//Độ dài của Header trong file từ điển
        public static int TermPart = 5;	//Số từ điển được truy cập cùng lúc
        /// <summary>
        /// These index two-element arrays, so they must stay 0 and 1 and differ.
        /// </summary>
        public const int ENGLISH_INDEX = 0;	//Vị trí phần tiếng Anh trong các mảng khóa, định nghĩa
        public const int VIETNAMESE_INDEX = 1;	//Vị trí phần tiếng Việt
        public const byte IS_E2V = 1;	//Chiều từ điển Anh - Việt
        public const byte DATA_SUPPORTED_BY_LINKS_INTERNET = 1;	//Mục từ gốc của bảng thuật ngữ (chỉ đọc)
        public const byte DATA_NOT_SUPPORTED_BY_LINKS_INTERNET = 0;	//Mục từ do người dùng thêm
        public Setting()
        {

        }
    }

}
