/*
 * Integer-backed enumerations for text box layout, control state, shape, and the five parts of a
 * dictionary term.
 */
using System.Windows.Forms;

namespace PharmacyTermDictionary.Boundaries
{
    public enum BoxSize:int{SingleLine = 0, MultiLine = 1};
    public enum State:int{Focus = 0, LostFocus = 1, Click = 2};
    public enum Shape:int{None = 0, Round = 1};
    public enum TermElement : int
    {
        Enlish = 0, VnMeaning = 1, EnDefination = 2, VnDefTran = 3, Ref = 4,
    }

}
