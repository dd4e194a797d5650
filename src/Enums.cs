/*
 * Integer-backed enumerations for mouse events, parts of speech, and file-opening modes.
 */
namespace PharmacyTermDictionary
{
    public enum MouseEvent : int { None = 0, Click = 1, Hover = 2 };
    public enum PartOfSpeech : int { n = 0, v = 1, adj = 2 };
    public enum OpenFileIndex : int { Create = 1, AddToEnd = 3 };	//Tùy chọn của FileOperation.OpenFile
    
}
