/*
 * Models one dictionary term: English and Vietnamese headwords, a DefineEntity for each language,
 * reference text and an optional illustration. A term is built either from source lines through
 * Parse(String[]) or from a stored record through ReadFile and Parse(String). WriteFile stores it
 * again using the "$$"-separated layout that ToStringForSaving produces and Parse(String) reads.
 * For display the class builds either an HTML fragment or a list of editable ContentItemUC
 * controls. It swaps main and secondary language by the E2V flag and disables editing for data
 * flagged as supported by internet links.
 */
using System;
using System.Text;
using PharmacyTermDictionary.Boundaries;
using PharmacyTermDictionary.Properties;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace PharmacyTermDictionary
{
    class TermEntity
    {
        /// <summary>
        /// Field separator in a stored record; the fields are keys, English definition, Vietnamese
        /// definition, reference and padded image name.
        /// </summary>
        public const string ANALYSIS_STRING = "$$";
        /// <summary>
        /// Separates the English and Vietnamese headwords inside the first stored field.
        /// </summary>
        public const string KEY_SEPERATE_STRING = "::";
        /// <summary>
        /// Parse(String) ignores records with fewer fields than this, and both Test overloads
        /// reject shorter inputs.
        /// </summary>
        public const int MIN_COMPONENT_COUNT = 4;
        /// <summary>
        /// Saved image names are padded with spaces up to this length; longer names are kept whole.
        /// </summary>
        public const int MAX_IMG_NAME_LENGTH = 50;

        private string[] _astrKeys;
        private DefineEntity[] _aobjDefines;
        protected int _iNumOfKeys;
        private string[] _astrReference;
        /// <summary>
        /// Holds the bracketed numbers that Parse(String[]) takes from the English headword; it is
        /// null when there are none, and Parse(String) leaves it unchanged.
        /// </summary>
        private int[] _aiReferenceIndex;
        private string _strImageName = "";
        /// <summary>
        /// Held in memory until WriteFile saves it under ImageName.
        /// </summary>
        private Bitmap _bmpDisplayImage;
        /// <summary>
        /// DisplayContentByControls overwrites this with the flag it was given.
        /// </summary>
        public byte IsSupported = Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET;

        //Các getter và setter
        public string[] Keys
        {
            get { return _astrKeys; }
            set { _astrKeys = value; }
        }

        public DefineEntity[] Defines
        {
            get { return _aobjDefines; }
            set { _aobjDefines = value; }
        }

        public string[] References
        {
            get { return _astrReference; }
            set { _astrReference = value; }
        }

        public int[] ReferenceIndices
        {
            get { return _aiReferenceIndex; }
        }

        /// <summary>
        /// Tên của file hình của định nghĩa term
        /// </summary>
        public string ImageName
        {
            get { return _strImageName; }
            set { _strImageName = value; }
        }

        public Bitmap DisplayImage
        {
            get { return _bmpDisplayImage; }
            set { _bmpDisplayImage = value; }
        }

        public TermEntity() { }

        /// <summary>
        /// Converts the list to an array and parses it in the source-line layout that
        /// Parse(String[]) expects.
        /// </summary>
        public TermEntity(ArrayList alStr)
        {
            String[] astr = MyConvertAndSearchAlgLibrary.ConvertFromListToStringArray(alStr);
            Parse(astr);
        }

        /// <summary>
        /// Leaves ImageName empty and DisplayImage null.
        /// </summary>
        public TermEntity(String[] keys, DefineEntity enDef, DefineEntity vnDef, String[] refs)
        {
            Keys = keys;
            _aobjDefines = new DefineEntity[2];
            _aobjDefines[Setting.ENGLISH_INDEX] = enDef;
            _aobjDefines[Setting.VIETNAMESE_INDEX] = vnDef;
            _astrReference = refs;
        }

        /// <summary>
        /// Tạo một TermEntity có kèm tên hình
        /// </summary>
        /// <param name="keys">đó là tên term</param>
        /// <param name="enDef">đó là nghĩa tiếng Anh</param>
        /// <param name="image">đó là tên hình</param>
        /// <param name="vnDef">đó là nghĩa tiếng Việt</param>
        /// <param name="refs">đó là reference</param>
        public TermEntity(String[] keys, DefineEntity enDef, String image, DefineEntity vnDef, String[] refs)
        {
            Keys = keys;
            _aobjDefines = new DefineEntity[2];
            _aobjDefines[Setting.ENGLISH_INDEX] = enDef;
            _aobjDefines[Setting.VIETNAMESE_INDEX] = vnDef;
            _astrReference = refs;
            _strImageName = image;
        }





        //Mảng astr gồm một key term, từ loại, reference và định nghĩa được định dạng sẵn
        public void Parse(String[] astr)
        {
            //Số lượng nghĩa có được bằng cách trừ hoặc nửa số lượng part trong astr
            int numberOfDefine = astr.Length / 2;

            // The first half of astr holds the English headword and its definition lines, and the
            // second half starts with the Vietnamese headword. With 7 elements numberOfDefine is
            // 3: astr[0] is the English headword, astr[1..2] English lines, astr[3] the Vietnamese
            // headword and astr[4..6] Vietnamese lines, so an odd extra element goes to the second
            // half.
            _astrKeys = new String[2];
            //Xử lý headword
            _aiReferenceIndex = ParseHeadWord(ref _astrKeys[Setting.ENGLISH_INDEX], astr[0]);
            // The Vietnamese headword is stripped of bracketed numbers and trimmed the same way,
            // but its numbers are not kept.
            ParseHeadWord(ref _astrKeys[Setting.VIETNAMESE_INDEX], astr[numberOfDefine]);

            //Khởi tạo hai định nghĩa
            _aobjDefines = new DefineEntity[2];
            _aobjDefines[Setting.ENGLISH_INDEX] = new DefineEntity();
            _aobjDefines[Setting.VIETNAMESE_INDEX] = new DefineEntity();

            // Starting at 1 skips the English headword, and skipping i == numberOfDefine leaves
            // out the Vietnamese headword.
            for (int i = 1; i < astr.Length; i++)
            {
                if (i < numberOfDefine)
                {
                    _aobjDefines[Setting.ENGLISH_INDEX].ConcatContent(astr[i]);
                }
                else if (i > numberOfDefine)
                    _aobjDefines[Setting.VIETNAMESE_INDEX].ConcatContent(astr[i]);
            }
        }

        /// <summary>
        /// Stores Data in Key, strips bracketed numbers through GetReferenceIndex, trims the rest
        /// and returns the numbers found.
        /// </summary>
        private static int[] ParseHeadWord(ref String Key, String Data)
        {
            Key = Data;
            int[] temp = GetReferenceIndex(ref Key);
            Key = Key.Trim();
            return temp;
        }

        /// <summary>
        /// For "Aspirin [2]" the "]" becomes a space, giving "Aspirin [2 ", and the split on "["
        /// yields "Aspirin " and "2 ". Every piece after the first goes to ParseToPositiveInt and
        /// is kept when the result is above zero, and data becomes the piece at ENGLISH_INDEX.
        /// </summary>
        public static int[] GetReferenceIndex(ref String data)
        {
            int[] arrRef = null;
            // Without a closing bracket, data stays unchanged and null is returned.
            if (!data.Contains("]"))
                return arrRef;
            //astr bao gồm một chuỗi, một số nguyên và trống rỗng, vì vậy count >=2
            String temp = data.Replace("]", " ");
            String[] astr = temp.Split(new String[] { "[" }, StringSplitOptions.RemoveEmptyEntries);

            ArrayList alRef;
            //Khi astr.length = 1 là chỉ có chuỗi (tức là sẽ có một số nhưng ta không xét đến nữa)
            if (astr.Length < 2)
                return arrRef;

            alRef = new ArrayList();
            for (int i = 1; i < astr.Length; i++)
            {
                int iNumber = MyConvertAndSearchAlgLibrary.ParseToPositiveInt(astr[i]);
                if (iNumber > 0)
                    alRef.Add(iNumber);
            }

            arrRef = MyConvertAndSearchAlgLibrary.ConvertFromListToIntArray(alRef);
            data = astr[Setting.ENGLISH_INDEX];
            return arrRef;

        }

        //Kiểm tra xem mảng chuỗi có đúng bốn phần tử trở lên không
        public static bool Test(String[] astr)
        {
            // Null is rejected before Length is read.
            if (astr == null)
                return false;
            else if (astr.Length < TermEntity.MIN_COMPONENT_COUNT)
                return false;
            return true;
        }
        //Kiểm tra xem mảng chuỗi có đúng bốn phần tử trở lên không
        public static bool Test(ArrayList alstr)
        {
            if (alstr == null)
                return false;
            else if (alstr.Count < TermEntity.MIN_COMPONENT_COUNT)
                return false;
            return true;
        }

        /// <summary>
        /// Reads recordLength bytes at filePos as UTF-16 little-endian text, as WriteFile stored
        /// them, and parses them. A record cut short by the end of the stream yields fewer bytes
        /// rather than an error, and any exception returns false.
        /// </summary>
        public bool ReadFile(BinaryReader br, ulong filePos, ulong recordLength)
        {
            try
            {
                br.BaseStream.Seek((long)filePos, SeekOrigin.Begin);
                Byte[] bData = br.ReadBytes((int)recordLength);
                String str = Encoding.Unicode.GetString(bData);
                Parse(str);
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Reverses ToStringForSaving: "en::vn$$enDef$$vnDef$$ref$$image   " yields keys en and vn,
        /// both definitions, one reference and the image name with trailing padding trimmed.
        /// </summary>
        public void Parse(String str)
        {
            String[] astr, atempKeys;
            astr = str.Split(new String[] { ANALYSIS_STRING }, StringSplitOptions.None);
            //Nếu số phần tử trong astr là 4 trở lên tức là chắc chắn dữ liệu đúng
            if (astr.Length >= TermEntity.MIN_COMPONENT_COUNT)
            {
                atempKeys = astr[0].Split(new String[] { KEY_SEPERATE_STRING }, StringSplitOptions.None);
                // When the first field does not split into exactly two keys, keys, definitions and
                // references keep their previous values, while the image name is still reset
                // below.
                if (atempKeys.Length == 2)
                {
                    _astrKeys = new String[2];
                    _astrKeys[Setting.ENGLISH_INDEX] = atempKeys[Setting.ENGLISH_INDEX];
                    _astrKeys[Setting.VIETNAMESE_INDEX] = atempKeys[Setting.VIETNAMESE_INDEX];
                    _aobjDefines = new DefineEntity[2];
                    _aobjDefines[Setting.ENGLISH_INDEX] = new DefineEntity(astr[1]);
                    _aobjDefines[Setting.VIETNAMESE_INDEX] = new DefineEntity(astr[2]);
                    // Stored records carry a single reference string.
                    _astrReference = new String[1];
                    _astrReference[Setting.ENGLISH_INDEX] = astr[3];
                }

                _strImageName = "";

                // A four-field record has no image; when there are more fields, only the last is
                // read as the image name.
                if (astr.Length > 4)
                {
                    _strImageName = astr[astr.Length - 1].TrimEnd();
                }
            }
        }

        //Lấy định nghĩa dưới dạng chuỗi
        //isE2V quyết định chuỗi xuất ra là anh--việt hay việt--anh
        public String GetContent(byte isE2V)
        {
            // Plain-text layout: "main : secondary" keys, the main definition, a blank line, the
            // secondary definition, then each reference in brackets on its own line. IS_E2V makes
            // English the main language, and any other value makes it Vietnamese.
            String str = "";
            int iMain, iPhu;
            if (isE2V == Setting.IS_E2V)
            {
                iMain = Setting.ENGLISH_INDEX;
                iPhu = Setting.VIETNAMESE_INDEX;
            }
            else
            {
                iMain = Setting.VIETNAMESE_INDEX;
                iPhu = Setting.ENGLISH_INDEX;
            }

            str = _astrKeys[iMain] + " : " + _astrKeys[iPhu] + "\r\n";
            str += _aobjDefines[iMain].GetContent() + "\r\n\r\n" + _aobjDefines[iPhu].GetContent() + "\r\n";
            for (int i = 0; i < _astrReference.Length; i++)
                str += "\r\n[" + _astrReference[i] + "]";
            return str;
        }

        /// <summary>
        /// Builds the HTML block in order: the headword, the main definition with the definition
        /// icon, an optional image block, the secondary definition with the translation icon, then
        /// the references. Supported data gets a tinted background and a different headword icon.
        /// </summary>
        public String DisplayContent(byte isE2V, byte isSupported, int index)
        {
            String s;
            int iMain, iPhu;
            if (isE2V == Setting.IS_E2V)
            {
                iMain = Setting.ENGLISH_INDEX;
                iPhu = Setting.VIETNAMESE_INDEX;
            }
            else
            {
                iMain = Setting.VIETNAMESE_INDEX;
                iPhu = Setting.ENGLISH_INDEX;
            }

            s = "<Div>";
            if (isSupported == Setting.DATA_SUPPORTED_BY_LINKS_INTERNET)
                s = "<Div style=\"background-color:LavenderBlush\">";
            s += "<H4>";
            if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                s += "<img src='" + Application.StartupPath + "/img/add.png' width='16' height='16'/> ";
            else
                s += "<img src='" + Application.StartupPath + "/img/support8.png' width='16' height='16'/> ";
            // The headword shown is the secondary-language key, the same choice DisplayMeaning
            // makes for the control view.
            s += "<FONT STYLE='COLOR:ORANGE'>" + _astrKeys[iPhu] + "</FONT>";
            s += "</H4>";
            s += _aobjDefines[iMain].DisplayContent(true);

            if (_strImageName != "")
            {
                s += "<br/>";
                // index must differ for each term on one page, because it forms the ids of the
                // table, cell, toggle div and image that the page's ShowImage and hightlight
                // scripts act on.
                s += SetDislayImage(index);
            }

            s += _aobjDefines[iPhu].DisplayContent(false);
            s += "<br/>";
            for (int i = 0; i < _astrReference.Length; i++)
            {
                s += "<Div>";
                s += "<img src='" + Application.StartupPath + "/img/ref.png' width='16' height='16'/>";
                s += "<FONT COLOR ='green'>";
                // The first reference is written as is, while later ones are split into paragraphs
                // by myDisplay.
                if (i == 0)
                    s += _astrReference[i];
                else
                    s += myDisplay(_astrReference[i]);
                s += "</FONT>";
                s += "</DIV>";
            }
            s += "</DIV>";

            return s;
        }

        private String myDisplay(String str)
        {
            String s = "";
            // Each non-empty CRLF-separated line becomes its own paragraph, so "a\r\n\r\nb" gives
            // two paragraphs.
            String[] astr =
                str.Split(new String[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (astr != null)
            {
                for (int i = 0; i < astr.Length; i++)
                {
                    s += "<P>";
                    s += astr[i];
                    s += "</P>";
                }
            }
            return s;
        }

        private String SetDislayImage(int index)
        {
            String s = "";
            s += "<div style=\"display:block; position:relative;\">";
            s += "<table id=\"table" + index + "\" class=\"menu\" width=\"100%\">";
            s += "<tr height=\"10px\">";
            s += "<td id=\"td" + index + "\" class=\"menuHover\" style=\"width: 100%; height: 10px;\">";
            s += "<div id=\"" + index + "\" class=\"menuNormal\" style=\"width:150px; color:blue; cursor:hand; font-size:10pt\" onmouseover=\"hightlight(this);\" onmouseout=\"hightlight(this);\" onclick=\"ShowImage(this);\">";
            s += "<u>Ẩn hình minh họa</u></div>";
            s += "</td></tr>";
            s += "<tr ><td class=\"hide\" align=\"center\">";
            // The image URL combines the startup folder, ImageDir and ImageName, and the link
            // above hides or shows it through ShowImage.
            s += "<img id=\"img" + index +
                "\" src='" + Application.StartupPath + "/" + Setting.ImageDir +
                "/" + _strImageName + "' class=\"show\"/>";
            s += "</td></tr></table> </div>";
            return s;
        }

        /// <summary>
        /// Returns five items in a fixed order: the headword meaning, the main definition, the
        /// image uploader, the secondary definition and the references. The caller's handler goes
        /// to every editable item, while for supported data the text items are disabled.
        /// </summary>
        public ArrayList DisplayContentByControls(byte isE2V, byte isSupported, ContentItemUC.SetItemVisible_ProcessHandler process, UploadImage.ChangeImage changeProcess)
        {
            ArrayList arrList = new ArrayList();
            String str;

            //Hiển thị nghĩa thuật ngữ
            ContentItemUC ciuc1 = DisplayMeaning(isE2V, isSupported, process);
            ciuc1.SetForeColor(Color.Orange);
            ciuc1.SetFontBold();
            arrList.Add(ciuc1);

            int iMain, iPhu;
            if (isE2V == Setting.IS_E2V)
            {
                iMain = Setting.ENGLISH_INDEX;
                iPhu = Setting.VIETNAMESE_INDEX;
            }
            else
            {
                iMain = Setting.VIETNAMESE_INDEX;
                iPhu = Setting.ENGLISH_INDEX;
            }

            //Hiển thị phần thay đổi nghĩa thuật ngữ
            if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                str = "Nhập định nghĩa thuật ngữ";
            else
                str = "Phần định nghĩa thuật ngữ";
            // The main definition uses the definition icon and the tooltip chosen just above.
            arrList.Add(_aobjDefines[iMain].DisplayContentByControl(isSupported, PharmacyTermDictionary.Properties.Resources.deficon, str, process));

            // Hiển thị phần thay đổi nghĩa hình 
            arrList.Add(ShowImage(isSupported, process, changeProcess));

            //Hiển thị phần thay đổi nghĩa dịch
            if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                str = "Nhập phần dịch định nghĩa thuật ngữ";
            else
                str = "Phần dịch định nghĩa thuật ngữ";

            // The translation label names the language of iPhu.
            if (isE2V == Setting.IS_E2V)
                str += " (tiếng Việt)";
            else
                str += " (tiếng Anh)";
            arrList.Add(_aobjDefines[iPhu].DisplayContentByControl(isSupported, PharmacyTermDictionary.Properties.Resources.trans8, str, process));

            //Hiển thị phần tham khảo
            arrList.Add(DisplayRefs(isE2V, isSupported, process));
            //Gán IsSupported là isSupported được truyền vào
            IsSupported = isSupported;

            return arrList;
        }

        protected UploadImage ShowImage(byte isSupported, ContentItemUC.SetItemVisible_ProcessHandler process, UploadImage.ChangeImage changeProcess)
        {
            UploadImage uIData = new UploadImage();
            // Without an image name the uploader gets an empty path.
            if (_strImageName != "")
            {
                uIData.Path = Application.StartupPath + "/" + Setting.ImageDir + "/" +
                            _strImageName;
                // The type is fixed to ".png", matching FileOperation.SaveImage, which writes PNG.
                uIData.ImageType = ".png";
            }
            else uIData.Path = "";
            if (isSupported == Setting.DATA_SUPPORTED_BY_LINKS_INTERNET) uIData.CanSelected(false);
            else
            {
                uIData.CanSelected(true);
                uIData.SetSelected_Process += new ContentItemUC.SetItemVisible_ProcessHandler(process);
            }

            // The image-change handler is attached whatever the support flag, while the selection
            // handler is attached only for unsupported data.
            uIData.OnChangeImage += new UploadImage.ChangeImage(changeProcess);

            return uIData;
        }

        //Hiển thị ứng nghĩa
        private ContentItemUC DisplayMeaning(byte isE2V, byte isSupported, ContentItemUC.SetItemVisible_ProcessHandler process)
        {
            // Shows the other language's headword on a single line, which is the Vietnamese key in
            // E2V mode, with a tooltip naming that language.
            ContentItemUC citemHeadword = new ContentItemUC();
            if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                citemHeadword.UCImage = PharmacyTermDictionary.Properties.Resources.add;
            else
                citemHeadword.UCImage = PharmacyTermDictionary.Properties.Resources.support8;
            citemHeadword.BoxSize = BoxSize.SingleLine;

            if (isE2V == Setting.IS_E2V)
                if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                    citemHeadword.ToolTip = "Nhập nghĩa thuật ngữ (tiếng Việt)";
                else citemHeadword.ToolTip = "Phần nghĩa thuật ngữ (tiếng Việt)";
            else
                if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                    citemHeadword.ToolTip = "Nhập nghĩa thuật ngữ (tiếng Anh)";
                else citemHeadword.ToolTip = "Phần nghĩa thuật ngữ (tiếng Anh)";

            if (isE2V == Setting.IS_E2V) citemHeadword.SetText(_astrKeys[Setting.VIETNAMESE_INDEX]);
            else citemHeadword.SetText(_astrKeys[Setting.ENGLISH_INDEX]);
            if (isSupported == Setting.DATA_NOT_SUPPORTED_BY_LINKS_INTERNET)
                citemHeadword.SetSelected_Process += new ContentItemUC.SetItemVisible_ProcessHandler(process);
            else citemHeadword.Enabled = false;
            return citemHeadword;
        }

        private ContentItemUC DisplayRefs(byte isE2V, byte isSupported, ContentItemUC.SetItemVisible_ProcessHandler process)
        {
            // Shows only the stored reference at ENGLISH_INDEX, or empty text when there are no
            // references; the tooltip keeps its input wording even when the item is disabled.
            ContentItemUC citRef = new ContentItemUC();
            citRef.UCImage = PharmacyTermDictionary.Properties.Resources._ref;
            citRef.BoxSize = BoxSize.MultiLine;
            citRef.ToolTip = "Nhập tài liệu tham khảo";
            citRef.SetForeColor(Color.Green);

            if (_astrReference == null || _astrReference.Length == 0)
                citRef.SetText("");
            else
                citRef.SetText(_astrReference[Setting.ENGLISH_INDEX]);

            if (isSupported == Setting.DATA_SUPPORTED_BY_LINKS_INTERNET)
                citRef.Enabled = false;
            else
                citRef.SetSelected_Process += new ContentItemUC.SetItemVisible_ProcessHandler(process);
            return citRef;
        }

        /// <summary>
        /// Returns the stream position where the record begins, the offset a later ReadFile needs,
        /// or ulong.MaxValue on failure. The record's byte length is the stream position after the
        /// call minus the returned value.
        /// </summary>
        public ulong WriteFile(BinaryWriter bw)
        {
            ulong lineLgh = ulong.MaxValue;
            try
            {
                lineLgh = (ulong)bw.BaseStream.Position;

                //Lưu trữ dữ liệu
                Byte[] byteList;

                String str = ToStringForSaving();
                // Encoding.Unicode writes two bytes per character, the same encoding ReadFile
                // decodes.
                byteList = Encoding.Unicode.GetBytes(str);
                bw.Write(byteList);

                //Save image
                if (_strImageName != "")
                {
                    // An image file is written only when both a name and a bitmap exist; SaveImage
                    // disposes the bitmap, so DisplayImage must not be reused after a write.
                    if (_bmpDisplayImage != null)
                    {
                        FileOperation.SaveImage(_bmpDisplayImage, Setting.ImageDir + "/" + _strImageName);
                    }
                }
            }
            catch
            {
                lineLgh = ulong.MaxValue;
            }
            return lineLgh;

        }

        /// <summary>
        /// Pads with spaces up to MAX_IMG_NAME_LENGTH characters, so a 10-character name gets 40
        /// spaces; names at or above the limit are returned unchanged.
        /// </summary>
        public string CreateFixedImgName(string fileName)
        {
            string str = "";

            str += fileName;
            for (int i = fileName.Length; i < MAX_IMG_NAME_LENGTH; i++)
                str += " ";

            return str;
        }

        public String ToStringForSaving()
        {
            // Produces "en::vn$$enDef$$vnDef$$ref$$paddedImage"; field texts must not contain
            // "$$", and keys must not contain "::", or Parse(String) will split them differently.
            String str = _astrKeys[Setting.ENGLISH_INDEX] + KEY_SEPERATE_STRING;
            str += _astrKeys[Setting.VIETNAMESE_INDEX] + ANALYSIS_STRING;
            str += _aobjDefines[Setting.ENGLISH_INDEX].GetContent() + ANALYSIS_STRING;
            str += _aobjDefines[Setting.VIETNAMESE_INDEX].GetContent() + ANALYSIS_STRING;
            str += _astrReference[Setting.ENGLISH_INDEX];

            // The image field is always written, padded even when empty, so every saved record has
            // five fields, and an empty name becomes 50 spaces that Parse trims back to "".
            str += ANALYSIS_STRING + CreateFixedImgName(_strImageName);
            return str;
        }

        public bool Compare(TermEntity term)
        {
            bool t = false;
            // Keys compare case-insensitively, references case-sensitively and position by
            // position, definitions through DefineEntity.Compare, and image names exactly.
            if (string.Compare(Keys[Setting.ENGLISH_INDEX], term.Keys[Setting.ENGLISH_INDEX], true) == 0
                 && string.Compare(Keys[Setting.VIETNAMESE_INDEX], term.Keys[Setting.VIETNAMESE_INDEX], true) == 0)
            {
                int j = 0;
                // Reference arrays of different lengths leave the result false.
                if (_astrReference.Length == term._astrReference.Length)
                {
                    for (j = 0; j < _astrReference.Length; j++)
                    {
                        t = string.Compare(_astrReference[j], term._astrReference[j], false) == 0;
                        if (!t) return t;
                    }

                    if (_aobjDefines.Length == term._aobjDefines.Length)
                    {
                        j = 0;
                        for (j = 0; j < _aobjDefines.Length; j++)
                        {
                            t = _aobjDefines[j].Compare(term._aobjDefines[j]);
                            if (!t) return t;
                        }
                    }
                    else t = false;

                    if (_strImageName != term._strImageName) { t = false; }
                    else t = true;
                }

            }
            return t;
        }
    }
}
