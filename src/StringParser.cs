using System;


namespace MSDynamicsLinker
{
    /// <summary>
    /// Splits and joins the strings that carry fields between the caller, MappingForm and
    /// MSDynamicsService: "|a|b" holds the items a and b, and entry 0 of a divided string is the
    /// header that stands before the first '|'.
    /// </summary>
    public class StringParser
    {
        /// <summary>
        /// "|a|b" gives {"", "a", "b"}; a string with no '|' gives itself as the header alone.
        /// </summary>
        public string[] DivideString(string Str)
        {
            return Str.Split('|');
        }

        /// <summary>
        /// The reverse of DivideString without the header: {"a", "b"} gives "|a|b", and no items
        /// give "".
        /// </summary>
        public string UniteString(string[] Items)
        {
            string Res = "";
            for (int i = 0; i < Items.Length; i++)
                Res += "|" + Items[i];
            return Res;
        }

        /// <summary>
        /// Reads a piece "name^type^value"; the value keeps any '^' it holds, and a missing part
        /// gives "".
        /// </summary>
        public void DivideNPString(string Str, out string Name, out string Type, out string Value)
        {
            string[] Parts = Str.Split(new char[] { '^' }, 3);
            Name = Parts[0];
            Type = (Parts.Length > 1) ? Parts[1] : "";
            Value = (Parts.Length > 2) ? Parts[2] : "";
        }

        /// <summary>
        /// Reads a piece "index^type^name^value", as MappingForm writes it; false when the piece
        /// has fewer parts or its index is not a number.
        /// </summary>
        public bool DivideINVString(string Str, out int Index, out string Type, out string Name, out string Value)
        {
            string[] Parts = Str.Split(new char[] { '^' }, 4);
            Index = 0;
            Type = "";
            Name = "";
            Value = "";
            if ((Parts.Length < 4) || !Int32.TryParse(Parts[0], out Index))
                return false;
            Type = Parts[1];
            Name = Parts[2];
            Value = Parts[3];
            return true;
        }
    }
}
