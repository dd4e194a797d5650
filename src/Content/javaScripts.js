// SnakeDict - script cho khung kết quả (gọi từ HTML do TermEntity.SetDislayImage tạo ra).
// Viết kiểu ES3 để chạy được trên mọi trình duyệt nhúng.

// Đổi qua lại giữa kiểu bình thường và kiểu được trỏ chuột (onmouseover / onmouseout).
function hightlight(el) {
    if (!el) return;
    if (el.className == "menuHover")
        el.className = "menuNormal";
    else
        el.className = "menuHover";
}

// Ẩn / hiện hình minh họa của khối có id = el.id (hình có id "img" + el.id)
// và đổi chữ của liên kết: "Ẩn hình minh họa" <-> "Hiện hình minh họa".
var TEXT_HIDE_IMAGE = "\u1EA8n h\u00ECnh minh h\u1ECDa";   // Ẩn hình minh họa
var TEXT_SHOW_IMAGE = "Hi\u1EC7n h\u00ECnh minh h\u1ECDa"; // Hiện hình minh họa

function ShowImage(el) {
    if (!el) return;
    var img = document.getElementById("img" + el.id);
    if (!img) return;
    if (img.className == "hide") {
        img.className = "show";
        img.style.display = "";
        el.innerHTML = "<u>" + TEXT_HIDE_IMAGE + "</u>";
    } else {
        img.className = "hide";
        img.style.display = "none";
        el.innerHTML = "<u>" + TEXT_SHOW_IMAGE + "</u>";
    }
}
