using System;
using System.Diagnostics;

namespace PharmacyTermDictionary.PseudonymItems
{
    // Phát âm bằng chương trình espeak-ng (không chờ đọc xong)
    public class TextToSpeechEntity
    {
        public TextToSpeechEntity()
        {
        }

        #region User Define Functions
        public void Speech(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            // Any failure, such as espeak-ng missing from PATH, is swallowed and nothing is
            // spoken.
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("espeak-ng");
                info.UseShellExecute = false;
                info.RedirectStandardInput = true;
                // Văn bản được đưa qua stdin để khỏi phải xử lý dấu ngoặc kép
                using (Process proc = Process.Start(info))
                {
                    proc.StandardInput.Write(text);
                    // Closing stdin ends the input; disposing the Process object afterwards does
                    // not stop the speech.
                    proc.StandardInput.Close();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
