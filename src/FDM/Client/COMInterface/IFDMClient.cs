/*
 * FDMClient's dispatch surface, for the object that COMFactory.CreateFDMClient returns. Each
 * operation comes as a blocking call and as a Begin/End pair: signing a PosEvent or
 * ClockOnOffEvent, opening a drawer, a drawer in/out, a no-operation, and fetching XZ reports for
 * a date. A Begin call takes an ICOMAsyncCallback and State and returns a COMAsyncResult, which is
 * then passed to the End method of the same operation.
 */
using System;

using FDM.Client;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FDM.Client.COMInterface
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("C1BEACD8-E8BB-462D-82F5-B73DE179DFB3")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IFDMClient
    {
        [DispId(1)]
        KeyFile Key { get; }
        [DispId(2)]
        Languages Language { get; set; }

        /// <summary>
        /// Both signing variants, 1 for PosEvent and 2 for ClockOnOffEvent, return a
        /// PosEventSignResult and share the single EndHashAndSign.
        /// </summary>
        [DispId(3)]
        COMAsyncResult BeginHashAndSign1(PosEvent Event, ICOMAsyncCallback Callback, object State);
        [DispId(4)]
        COMAsyncResult BeginHashAndSign2(ClockOnOffEvent Event, ICOMAsyncCallback Callback, object State);

        [DispId(5)]
        PosEventSignResult EndHashAndSign(COMAsyncResult ar);

        [DispId(6)]
        PosEventSignResult HashAndSign1(PosEvent Event);
        [DispId(7)]
        PosEventSignResult HashAndSign2(ClockOnOffEvent Event);

        [DispId(8)]
        COMAsyncResult BeginOpenDrawer(OpenDrawerEvent Event, ICOMAsyncCallback Callback, object State);

        [DispId(9)]
        OpenDrawerResult EndOpenDrawer(COMAsyncResult ar);

        [DispId(10)]
        OpenDrawerResult OpenDrawer(OpenDrawerEvent Event);

        [DispId(11)]
        COMAsyncResult BeginNOP(NoOperationEvent NOP, ICOMAsyncCallback Callback, object State);

        [DispId(12)]
        NoOperationResult EndNOP(COMAsyncResult ar);

        [DispId(13)]
        NoOperationResult NOP(NoOperationEvent NOP);

        [DispId(14)]
        bool WebBrowserMode { get; set; }

        [DispId(15)]
        COMAsyncResult BeginGetXZReports(DateTime Date, ICOMAsyncCallback Callback, object State);

        [DispId(16)]
        string EndGetXZReports(COMAsyncResult ar);

        [DispId(17)]
        string GetXZReports(DateTime Date);

        [DispId(18)]
        void BroadcastEOD();

        [DispId(19)]
        COMAsyncResult BeginDrawerInOut(DrawerInOutEvent Event, ICOMAsyncCallback Callback, object State);

        [DispId(20)]
        DrawerInOutResult EndDrawerInOut(COMAsyncResult ar);

        [DispId(21)]
        DrawerInOutResult DrawerInOut(DrawerInOutEvent Event);
    }
}
