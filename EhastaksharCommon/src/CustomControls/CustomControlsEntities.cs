/*
 * Declares character classes as bit flags that can be combined with bitwise OR, and a list of date
 * formats.
 */
using System;

namespace EhastaksharCommon.CustomControls
{
    [Flags]
    public enum CharType
    {
        Numeric = 0x02,
        LowerAlpha = 0x04,
        UpperAlpha = 0x08,
        SpecialChar = 0x10,
        Space = 0x20,
        Other = 0x40,
        Dot = 0x80
    }
    public enum Formats { Long, Short, Time, Custom }
}
