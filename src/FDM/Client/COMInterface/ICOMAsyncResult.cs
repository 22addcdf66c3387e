/*
 * COM clients see COMAsyncResult through this dispatch-only view: they poll IsCompleted, block
 * with Wait or WaitWithTimeout, read AsyncState, and then pass the object to the matching End
 * method.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("ABE90E2D-B85F-45F8-B260-F1537D92177B")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ICOMAsyncResult
    {
        [DispId(1)]
        bool Equals(object obj);
        [DispId(2)]
        int GetHashCode();
        [DispId(3)]
        string ToString();

        [DispId(4)]
        object AsyncState { get; }

        [DispId(5)]
        bool Wait();

        [DispId(6)]
        bool WaitWithTimeout(int Milliseconds);

        [DispId(7)]
        bool IsCompleted { get; }

        [DispId(8)]
        bool CompletedSynchronously { get; }
    }
}
