using System;
using System.Drawing;
using System.Windows.Forms;

namespace PharmacyTermDictionary.Boundaries
{
    // Màn hình hướng dẫn sử dụng
    public class HelpBoundary : Form
    {
        public HelpBoundary()
        {
            Text = "Hướng dẫn sử dụng";
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterScreen;

            tboxHelp = new TextBox();
            tboxHelp.Name = "tboxHelp";
            tboxHelp.Multiline = true;
            tboxHelp.ReadOnly = true;
            tboxHelp.BackColor = SystemColors.Window;
            tboxHelp.ScrollBars = ScrollBars.Vertical;
            tboxHelp.Dock = DockStyle.Fill;
            tboxHelp.Lines = HELP_LINES;
            tboxHelp.Select(0, 0);
            Controls.Add(tboxHelp);
        }

        #region Attributes
        private TextBox tboxHelp;
        private static readonly string[] HELP_LINES = new string[]
        {
            "TRA CỨU THUẬT NGỮ",
            "- Gõ thuật ngữ vào ô \"Thuật ngữ\" rồi nhấn Enter hoặc nút tìm kiếm, hoặc nhấp vào thuật ngữ trong danh sách chỉ mục.",
            "- Đổi từ điển (Anh - Việt hoặc Việt - Anh) bằng hộp chọn \"Từ điển\" hoặc menu Từ điển.",
            "- Nút ghim ở góc khung chỉ mục (hoặc menu Công cụ) dùng để ẩn/hiện chỉ mục.",
            "",
            "CẬP NHẬT VÀ XÓA THUẬT NGỮ",
            "- Cập nhật: chọn menu Sửa chữa > Cập nhật từ điển, nút tròn mở trình đơn chính hoặc nút cập nhật.",
            "- Mỗi nghĩa của thuật ngữ gồm các khối: nghĩa, định nghĩa, hình minh họa, dịch định nghĩa và tài liệu tham khảo.",
            "- Nhấn \"Lưu và thoát\" để lưu các thay đổi.",
            "- Xóa: chọn thuật ngữ trong chỉ mục, chọn menu Sửa chữa > Xóa thuật ngữ hoặc nút xóa, rồi xác nhận.",
            "",
            "GÕ TIẾNG VIỆT",
            "- Trong màn hình cập nhật, bật nút \"Tiếng Việt\" rồi chọn kiểu gõ VNI hoặc Telex.",
            "- Ô tra cứu dùng kiểu gõ Telex với từ điển Anh - Việt và kiểu gõ VNI với từ điển Việt - Anh.",
            "",
            "PHÁT ÂM",
            "- Với từ điển Anh - Việt, nhấn nút phát âm để nghe thuật ngữ đang xem.",
        };
        #endregion
    }
}
