/*
 * Dispatch collection of DiscountLine objects with index access, removal, append and a count.
 */
using System;
using System.Collections.Generic;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("C79170C5-9DE1-42C0-9182-F9B7A4C707F3")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDiscountLines
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, which lets clients such as VBScript walk the lines with For
        /// Each.
        /// </summary>
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();

        [DispId(4)]
        DiscountLine item(int Index);

        [DispId(5)]
        void Remove(int Index);

        [DispId(6)]
        void Add(DiscountLine Item);

        [DispId(7)]
        int Count { get; }
    }
}
