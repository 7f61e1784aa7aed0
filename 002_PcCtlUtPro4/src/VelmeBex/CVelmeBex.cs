/*
 * Wraps a native connection-selection dialog library and turns its callback messages into .NET
 * events and a list of IP address strings. The caller must put a non-zero native handle in
 * hConnectPtr before PreConnectSelectStart, which registers ConnectSelectCallback with the library
 * and copies the handle's memory into hConnectData. Each callback writes the message ID and error
 * code into the m_csResult byte buffer, copies the full native result only for an OK-button
 * message, and stores both values in fields. It then starts a new thread running
 * PjSearchCallBackProc, which either ends the session (destroy the handle, reset DialogCallFlg,
 * raise a close event) or restarts the dialog. The many OFFSET__/STRLEN__ constants give byte
 * positions inside native structures, and the code reads those structures by index from byte
 * arrays.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using VelmeBex;

namespace VelmeBex
{
    /// <summary>
    /// Holds the native handle, the byte buffers that mirror native structures, and the events
    /// raised when the dialog closes or the list editor opens. Dispose frees only the buffers and
    /// the unmanaged block in m_bytAdaptInfo.
    /// </summary>
    internal class CVelmeBex : IDisposable
    {
        /// <summary>
        /// Signature the native library uses for ConnectSelectStart's callback. pResultPtr is read
        /// only when idMessage is CS_MSG_OKBUTTON and lErrCode is CS_STAT_OK.
        /// </summary>
        public delegate void ConnectSelectCallbackDelegate(int idMessage, int lErrCode, IntPtr pResultPtr, int wParam, int lParam);
        /// <summary>
        /// Returns an IntPtr handle that the other ConnectSelect* imports take as their first
        /// argument.
        /// </summary>
        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectCreate")]
        public static extern IntPtr ConnectSelectCreate(int iFlag, IntPtr hParent, int iLangF, IntPtr apAI);

        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectStart")]
        public static extern bool ConnectSelectStart(IntPtr hConnectPtr, VelmeBex.CVelmeBex.ConnectSelectCallbackDelegate pfnCallback);

        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectDestroy")]
        public static extern void ConnectSelectDestroy(IntPtr hConnectPtr);

        /// <summary>
        /// PjSearchCallBackProc passes CONNECT or NOT_CONNECT as iCancel.
        /// </summary>
        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectRestart")]
        public static extern void ConnectSelectRestart(IntPtr hConnectPtr, int iCancel);

        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectClose")]
        public static extern void ConnectSelectClose(IntPtr hConnectPtr);

        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectOpen")]
        public static extern void ConnectSelectOpen(IntPtr hConnectPtr);

        /// <summary>
        /// PreConnectSelectLastPj passes a zeroed block of STRLEN__CS_PJLASTINFO bytes here.
        /// </summary>
        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectSetLastPJ")]
        public static extern void ConnectSelectSetLastPJ(IntPtr hConnectPtr, IntPtr pPJLastInfo);

        [DllImport("PelviNexSearch3.dll", EntryPoint="ConnectSelectSetApplication")]
        public static extern void ConnectSelectSetApplication(IntPtr hConnectPtr, int iAppID);

        public const int TEST_MAX_NICNUM = 50;
        public const int WIN_SOCK_VER_1_1 = 257;
        public const int NOT_CONNECT = 0;
        public const int CONNECT = 1;
        public const int CALL_FROM_FIRST = 1;
        public const int CALL_FROM_BUTTON = 2;
        public const int CALL_FROM_MENU = 3;
        public const int GET_MODE_SELECTABLE = 0;
        public const int GET_MODE_ALL = 1;
        public const int CS_STAT_OK = 0;
        public const int CS_ERR_FATAL = -1;
        public const int CS_MAIN_OK = 1;
        public const int CS_MAIN_CANCEL = 0;
        /// <summary>
        /// Option bits are distinct powers of two, so several can be combined with bitwise OR into
        /// a single iFlag value.
        /// </summary>
        public const int CS_NIC_HIDE = 1;
        public const int CS_CANCEL_ENDBUTTON = 2;
        public const int CS_SELECT_SINGLE = 4;
        public const int CS_AVAILABLE_HIDE = 8;
        public const int CS_CUT_USEREDIT = 16;
        public const int CS_EASYCONNECTION = 32;
        public const int CS_COMBOBOX_HIDE = 64;
        public const int CS_EBEAM_BOOT = 128;
        public const int CS_SAVE_RIREKIREG = 256;
        public const int CS_OLDMODEL_DISABLE = 512;
        public const int CS_STATUS_SHOW = 1024;
        public const int CS_CLOSE_ENDBUTTON = 2048;
        public const int CS_STANBY_ACTIVE = 4096;
        public const int CS_EINSTEIN_BOOT = 8192;
        public const int CS_EINSTEIN_TR_BOOT = 16384;
        public const int CS_EINSTEIN_TS_BOOT = 32768;
        public const int CS_SAVE_DETAILS = 65536;
        public const int CS_SEARCH_FLAG_NO_BRDCAST = 131072;
        public const int CS_SEARCH_FLAG_NO_RIREKI = 262144;
        public const int CS_SEARCH_FLAG_NO_LIST = 524288;
        public const int CS_SEARCH_FLAG_NO_PJSEARCH = 1048576;
        public const int CS_SEARCH_FLAG_NO_GROUP = 2097152;
        public const int CS_SEARCH_FLAG_NO_COM = 4194304;
        public const int CS_RESOLUTION_INVISIBLE = 16777216;
        public const int START_UP_FLG = 20973584;
        /// <summary>
        /// Application identifiers for ConnectSelectSetApplication. CS_APP_ALL is -1, which has
        /// every bit set.
        /// </summary>
        public const int CS_APP_PCCTL3 = 1;
        public const int CS_APP_PCCTLPRO3 = 16;
        public const int CS_APP_PCCTLPRO4 = 32;
        public const int CS_APP_GCT3 = 256;
        public const int CS_APP_GCT4 = 512;
        public const int CS_APP_SCT = 1024;
        public const int CS_APP_VREMOTE = 4096;
        public const int CS_APP_PEX8 = 65536;
        public const int CS_APP_PPTCONV3 = 1048576;
        public const int CS_APP_EBEAM = 4194304;
        public const int CS_APP_IEU2 = 16777216;
        public const int CS_APP_IEU3 = 33554432;
        public const int CS_APP_DCU1 = 268435456;
        public const int CS_APP_DCU2 = 536870912;
        public const int CS_APP_ALL = -1;
        /// <summary>
        /// Message IDs that arrive as idMessage in the callback. PjSearchCallBackProc switches on
        /// them.
        /// </summary>
        public const int CS_MSG_OKBUTTON = 2000;
        public const int CS_MSG_ENDBUTTON = 2001;
        public const int CS_MSG_CLOSEBUTTON = 2002;
        public const int CS_MSG_HELPBUTTON = 2003;
        public const int CS_MSG_UPDATEBUTTON = 2004;
        public const int CS_MSG_ADDBUTTON = 2005;
        public const int CS_MSG_LISTBUTTON = 2006;
        public const int CS_MSG_CHANGENIC = 2007;
        public const int CS_MSG_SELECTFOCUS = 2008;
        public const int CS_MSG_SELECTCHECK = 2009;
        public const int CS_LANGOPT_AUTO = 268435456;
        public const int CS_LANGOPT_JAPAN = 0;
        public const int CS_LANGOPT_ENGLISH = 1;
        public const int CS_LANGOPT_FRENCH = 2;
        public const int CS_LANGOPT_GERMAN = 3;
        public const int CS_LANGOPT_ITALIAN = 4;
        public const int CS_LANGOPT_SPANISH = 5;
        public const int CS_LANGOPT_SWEDISH = 6;
        public const int CS_LANGOPT_CHINESE = 7;
        public const int MAX_HOSTNAME_LEN = 132;
        public const int MAX_DOMAIN_NAME_LEN = 132;
        public const int MAX_SCOPE_ID_LEN = 260;
        public const int MAX_ADAPTER_NAME_LENGTH = 260;
        public const int MAX_ADAPTER_ADDRESS_LENGTH = 8;
        public const int MAX_ADAPTER_DESCRIPTION_LENGTH = 132;
        public const int ERROR_BUFFER_OVERFLOW = 111;
        public const int MIB_IF_TYPE_ETHERNET = 6;
        public const int MIB_IF_TYPE_TOKENRING = 9;
        public const int MIB_IF_TYPE_FDDI = 15;
        public const int MIB_IF_TYPE_PPP = 23;
        public const int MIB_IF_TYPE_LOOPBACK = 24;
        public const int MIB_IF_TYPE_SLIP = 28;
        public const int WSA_DESCRIPTIONLEN = 256;
        public const int WSA_DescriptionSize = 257;
        public const int WSA_SYS_STATUS_LEN = 128;
        public const int WSA_SysStatusSize = 129;
        public const int CS_USERNAME_SIZE = 65;
        public const int CS_LOGINPASS_SIZE = 17;
        public const int CS_PJNAME_SIZE = 32;
        public const int CS_IP_SIZE = 64;
        public const int CS_LIST_MAX_NUM = 2000;
        public const int SRCH_OPT_PJREPLY = 4096;
        public const int SRCH_OPT_CLASS_C_ONLY = 2;
        public const int SRCH_OPT_SUBNET_UCAST = 1;
        public const int SRCH_OPT_DEFAULT = 3;
        public const int CS_OPT_CLASS_C_ONLY = 2;
        public const int CS_GROUP = 1;
        public const int CS_PJ = 2;
        public const int STRLEN__IP_ADDR_STRING = 40;
        public const int OFFSET__IP_ADDR_STRING_NEXT = 0;
        public const int OFFSET__IP_ADDR_STRING_IPADDRESS = 4;
        public const int OFFSET__IP_ADDR_STRING_IPMASK = 20;
        public const int OFFSET__IP_ADDR_STRING_CONTEXT = 36;
        public const int STRLEN__IP_ADAPTER_INFO = 640;
        public const int OFFSET__IP_ADAPTER_INFO_NEXT = 0;
        public const int OFFSET__IP_ADAPTER_INFO_COMBOINDEX = 4;
        public const int OFFSET__IP_ADAPTER_INFO_ADAPTERNAME = 8;
        public const int OFFSET__IP_ADAPTER_INFO_DESCRIPTION = 268;
        public const int OFFSET__IP_ADAPTER_INFO_ADDRESSLENGTH = 400;
        public const int OFFSET__IP_ADAPTER_INFO_ADDRESS = 404;
        public const int OFFSET__IP_ADAPTER_INFO_INDEX = 408;
        public const int OFFSET__IP_ADAPTER_INFO_TYPE = 416;
        public const int OFFSET__IP_ADAPTER_INFO_DHCPENABLED = 420;
        public const int OFFSET__IP_ADAPTER_INFO_CURRENTIPADDRESS = 424;
        public const int OFFSET__IP_ADAPTER_INFO_IPADDRESSLIST = 428;
        public const int OFFSET__IP_ADAPTER_INFO_GATEWAYLIST = 468;
        public const int OFFSET__IP_ADAPTER_INFO_DHCPSERVER = 508;
        public const int OFFSET__IP_ADAPTER_INFO_HAVEWINS = 548;
        public const int OFFSET__IP_ADAPTER_INFO_PRIMARYWINSSERVER = 552;
        public const int OFFSET__IP_ADAPTER_INFO_SECONDARYWINSSERVER = 592;
        public const int OFFSET__IP_ADAPTER_INFO_LEASEOBTAINED = 632;
        public const int OFFSET__IP_ADAPTER_INFO_LEASEEXPIRES = 636;
        public const int STRLEN__WSADataType = 398;
        public const int OFFSET__WSADataType_WVERSION = 0;
        public const int OFFSET__WSADataType_WHIGHVERSION = 2;
        public const int OFFSET__WSADataType_SZDESCRIPTION = 4;
        public const int OFFSET__WSADataType_SZSYSTEMSTATUS = 261;
        public const int OFFSET__WSADataType_IMAXSOCKETS = 390;
        public const int OFFSET__WSADataType_IMAXUDPDG = 392;
        public const int OFFSET__WSADataType_LPVENDORINFO = 394;
        public const int STRLEN__CS_MAC = 8;
        public const int OFFSET__CS_MAC_ADD = 0;
        /// <summary>
        /// A CS_PJDATA record is 128 bytes: a 32-byte name at 0, a 64-byte IP string at 32, then
        /// status at 96 and product at 100.
        /// </summary>
        public const int STRLEN__CS_PJDATA = 128;
        public const int OFFSET__CS_PJDATA_UCPJNAME = 0;
        public const int OFFSET__CS_PJDATA_UCIP = 32;
        public const int OFFSET__CS_PJDATA_ISTATUS = 96;
        public const int OFFSET__CS_PJDATA_IPRODUCT = 100;
        public const int OFFSET__CS_PJDATA_BSELECTABLE = 104;
        public const int OFFSET__CS_PJDATA_LWIDTH = 104;
        public const int OFFSET__CS_PJDATA_LHEIGHT = 104;
        public const int OFFSET__CS_PJDATA_MAC = 104;
        public const int OFFSET__CS_PJDATA_ULMASK = 108;
        /// <summary>
        /// 256156 is 156 + 2000 * 128, which is the 156-byte CSRES header plus CS_LIST_MAX_NUM
        /// records of STRLEN__CS_PJDATA bytes each. The projector count sits at 152, just before
        /// the first record at 156.
        /// </summary>
        public const int STRLEN__CSRES = 256156;
        public const int OFFSET__CSRES_CPASS = 0;
        public const int OFFSET__CSRES_CUSERNAME = 20;
        public const int OFFSET__CSRES_IPJNUM = 152;
        public const int OFFSET__CSRES_PJDATA = 156;
        /// <summary>
        /// 256164 is 8 + 256156: a 4-byte message ID, a 4-byte error code, then the whole CSRES
        /// block at offset 8.
        /// </summary>
        public const int STRLEN__CS_RESULT = 256164;
        public const int OFFSET__CS_RESULT_IDMESSAGE = 0;
        public const int OFFSET__CS_RESULT_LERRCODE = 4;
        public const int OFFSET__CS_RESULT_CSRESDATA = 8;
        public const int STRLEN__CS_PJIP = 64;
        public const int OFFSET__CS_PJIP_UCIP = 0;
        /// <summary>
        /// 128004 is 4 + 2000 * 64: a 4-byte count followed by CS_LIST_MAX_NUM IP slots of
        /// STRLEN__CS_PJIP bytes.
        /// </summary>
        public const int STRLEN__CS_PJLASTINFO = 128004;
        public const int OFFSET__CS_PJLASTINFO_IPJNUM = 0;
        public const int OFFSET__CS_PJLASTINFO_PJIP = 4;
        /// <summary>
        /// Size of the native handle structure. hConnectData is allocated at this size, and exactly
        /// this many bytes are copied from hConnectPtr into it.
        /// </summary>
        public const int STRLEN__HCONNECT = 128992;
        public const int OFFSET__HCONNECT_IFLAG = 0;
        public const int OFFSET__HCONNECT_HTHREAD = 4;
        public const int OFFSET__HCONNECT_IDTHREAD = 8;
        public const int OFFSET__HCONNECT_LSTATUS = 12;
        public const int OFFSET__HCONNECT_HEVWAKEN = 16;
        public const int OFFSET__HCONNECT_HEVEXIT = 20;
        public const int OFFSET__HCONNECT_HEVSTART = 24;
        public const int OFFSET__HCONNECT_HEVRESTART = 28;
        public const int OFFSET__HCONNECT_HEVCLOSE = 32;
        public const int OFFSET__HCONNECT_HEVOPEN = 36;
        public const int OFFSET__HCONNECT_FBUSY = 40;
        public const int OFFSET__HCONNECT_IDIALOGF = 44;
        public const int OFFSET__HCONNECT_FCOMPATIBLE = 48;
        public const int OFFSET__HCONNECT_PFNCALLBACK = 52;
        public const int OFFSET__HCONNECT_ICANCEL = 56;
        public const int OFFSET__HCONNECT_HPARENT = 60;
        public const int OFFSET__HCONNECT_LLANOFFSET = 64;
        public const int OFFSET__HCONNECT_AI = 68;
        // HCONNECT_DATAに必要な追加メモリ
        public const int OFFSET__HCONNECT_HCONNECTDATAG = 708;
        public const int OFFSET__HCONNECT_HIPDLG = 712;
        public const int OFFSET__HCONNECT_HEDITDLG = 716;
        public const int OFFSET__HCONNECT_HADDDLG = 720;
        public const int OFFSET__HCONNECT_HSEARCHCONNECTDATAG = 724;
        public const int OFFSET__HCONNECT_NLENGTH = 728;
        public const int OFFSET__HCONNECT_PCONTENTA = 732;
        public const int OFFSET__HCONNECT_LASTPJ = 988;
        public const int LMEM_FIXED = 0;
        public const int LMEM_ZEROINIT = 64;

        /// <summary>
        /// Reset to 0 when the dialog ends through the OK, End or Close messages.
        /// </summary>
        public int DialogCallFlg;

        /// <summary>
        /// Managed snapshot of the native handle's memory. It is refreshed only after a successful
        /// PreConnectSelectStart and after PreConnectSelectLastPj.
        /// </summary>
        public byte[] hConnectData;
        /// <summary>
        /// Native dialog handle. Zero until the caller assigns it, and PreConnectSelectStart
        /// returns -2 while it is zero.
        /// </summary>
        public IntPtr hConnectPtr;
        public byte[] AdapterInfo;
        public byte[] IpAdapterInfoDt;
        public byte[] csPjLastInfo;
        /// <summary>
        /// IP strings from the most recent OK selection. PjSearchCallBackProc replaces the list
        /// before it raises OnCloseConnect.
        /// </summary>
        public ArrayList m_strIP;
        /// <summary>
        /// Laid out as STRLEN__CS_RESULT bytes. The callback writes the 8-byte header itself and
        /// copies the whole structure from native memory only on a successful OK.
        /// </summary>
        public byte[] m_csResult;
        public IntPtr DataPtr;
        public IntPtr gpResultPtr;
        /// <summary>
        /// Set by the callback and read by the worker thread it starts; these fields are how the
        /// message is handed between the two threads.
        /// </summary>
        public int m_idMessage;
        public int m_lErrCode;
        /// <summary>
        /// Released with Marshal.FreeHGlobal in ExplicitDisposal, so any block stored here has to
        /// come from Marshal.AllocHGlobal.
        /// </summary>
        public IntPtr m_bytAdaptInfo;
        /// <summary>
        /// Becomes true when the list-button message is handled. Nothing in this class sets it back
        /// to false.
        /// </summary>
        protected bool m_blnListOpened;
        protected Thread WorkThread;
        /// <summary>
        /// Keeps the delegate passed to ConnectSelectStart reachable. Otherwise the garbage
        /// collector could reclaim it while native code still holds its function pointer.
        /// </summary>
        public ConnectSelectCallbackDelegate m_csCallBack;
        public delegate void CloseEventDelegate();

        /// <summary>
        /// These events are raised from the worker thread that the callback starts, not from the
        /// thread that called PreConnectSelectStart.
        /// </summary>
        public event CloseEventDelegate OnCloseShowHelp;
        protected void raise_OnCloseShowHelp() { CloseEventDelegate e = OnCloseShowHelp; if (e != null) { e(); } }
        public event CloseEventDelegate OnCloseConnect;
        protected void raise_OnCloseConnect() { CloseEventDelegate e = OnCloseConnect; if (e != null) { e(); } }
        public event CloseEventDelegate OnCloseCancel;
        protected void raise_OnCloseCancel() { CloseEventDelegate e = OnCloseCancel; if (e != null) { e(); } }
        public delegate void ListEditOpeningDelegate();

        public event ListEditOpeningDelegate OnListEditOpening;
        protected void raise_OnListEditOpening() { ListEditOpeningDelegate e = OnListEditOpening; if (e != null) { e(); } }
        /// <summary>
        /// IP Helper API call. If the buffer is too small it returns ERROR_BUFFER_OVERFLOW and
        /// writes the needed size through pOutBufLen.
        /// </summary>
        [DllImport("IphlpApi", EntryPoint="GetAdaptersInfo", SetLastError=true)]
        public static extern unsafe int GetAdaptersInfo(IntPtr pAdapterInfo, int* pOutBufLen);
        /// <summary>
        /// Sizes each buffer to its native structure length. hConnectPtr starts as IntPtr.Zero, so
        /// the caller must supply the handle before starting.
        /// </summary>
        public CVelmeBex(): base()
        {
            DialogCallFlg = 0;
            m_strIP = new ArrayList();
            hConnectData = new byte[STRLEN__HCONNECT];
            hConnectPtr = IntPtr.Zero;
            AdapterInfo = new byte[32000];
            IpAdapterInfoDt = new byte[STRLEN__IP_ADAPTER_INFO];
            csPjLastInfo = new byte[STRLEN__CS_PJLASTINFO];
            m_csResult = new byte[STRLEN__CS_RESULT];
        }

        private void Dispose_Renamed()
        {
            ExplicitDisposal(true);
        }
        /// <summary>
        /// Drops the managed buffers and frees the unmanaged adapter block. The disposing argument
        /// does not change what happens.
        /// </summary>
        private void ExplicitDisposal(bool disposing)
        {
            {
                if (hConnectData != null)
                {
                    hConnectData = null;
                }
                if (AdapterInfo != null)
                {
                    AdapterInfo = null;
                }
                if (IpAdapterInfoDt != null)
                {
                    IpAdapterInfoDt = null;
                }
                if (csPjLastInfo != null)
                {
                    csPjLastInfo = null;
                }
                if (m_csResult != null)
                {
                    m_csResult = null;
                }
                // The pointer is set back to zero after freeing, so a second Dispose call skips
                // FreeHGlobal instead of freeing the same block twice.
                if (m_bytAdaptInfo != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_bytAdaptInfo);
                    m_bytAdaptInfo = IntPtr.Zero;
                }
            }
        }

        public bool ListOpened
        {
            // Marshals the bool as a single byte if it crosses into native code.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_blnListOpened;
            }
        }
        /// <summary>
        /// Runs on whatever thread the native library calls it from. Example header: idMessage 2000
        /// (0x7D0) is stored as bytes D0 07 00 00 at offsets 0 to 3, in little-endian order,
        /// matching OFFSET__CS_RESULT_IDMESSAGE and OFFSET__CS_RESULT_LERRCODE.
        /// </summary>
        public void ConnectSelectCallback(int idMessage, int lErrCode, IntPtr pResultPtr, int wParam, int lParam)
        {
            m_csResult[0] = (byte)(idMessage);
            m_csResult[1] = (byte)(idMessage >> 8);
            m_csResult[2] = (byte)(idMessage >> 16);
            m_csResult[3] = (byte)(idMessage >> 24);
            m_csResult[4] = (byte)(lErrCode);
            m_csResult[5] = (byte)(lErrCode >> 8);
            m_csResult[6] = (byte)(lErrCode >> 16);
            m_csResult[7] = (byte)(lErrCode >> 24);

            // Only a successful OK carries result data. The copy also overwrites the header just
            // written with the native structure's own header.
            if (lErrCode == CS_STAT_OK && idMessage == CS_MSG_OKBUTTON)
            {
                Marshal.Copy(pResultPtr, m_csResult, 0, STRLEN__CS_RESULT);
            }

            m_idMessage = idMessage;
            m_lErrCode = lErrCode;
            // The handling, which calls back into the library to destroy or restart the handle,
            // runs on a new thread instead of inside the native callback. WorkThread keeps the
            // most recent one.
            Thread tWorkThread = new Thread(new ThreadStart(PjSearchCallBackProc));
            WorkThread = tWorkThread;
            tWorkThread.Start();
        }
        /// <summary>
        /// Does nothing when m_lErrCode is not CS_STAT_OK. Otherwise, messages that end the session
        /// destroy the handle and raise a close event, and the rest restart the dialog.
        /// </summary>
        public void PjSearchCallBackProc()
        {
            byte[] csResult = m_csResult;
            if (m_lErrCode == CS_STAT_OK)
            {
                switch (m_idMessage)
                {
                    case CS_MSG_OKBUTTON:
                        {
                            // The IP list is stored before OnCloseConnect is raised, so handlers
                            // can read m_strIP.
                            m_strIP = PjSearchResultStringGet(csResult, GET_MODE_SELECTABLE);
                            ConnectSelectDestroy(hConnectPtr);
                            DialogCallFlg = 0;
                            raise_OnCloseConnect();
                            break;
                        }

                    // End and Close are handled the same way: destroy the handle and report a
                    // cancel.
                    case CS_MSG_ENDBUTTON:
                    case CS_MSG_CLOSEBUTTON:
                        {
                            ConnectSelectDestroy(hConnectPtr);
                            DialogCallFlg = 0;
                            raise_OnCloseCancel();
                            break;
                        }

                    case CS_MSG_HELPBUTTON:
                        {
                            // Help restarts with NOT_CONNECT and then raises OnCloseShowHelp,
                            // without destroying the handle.
                            ConnectSelectRestart(hConnectPtr, NOT_CONNECT);
                            raise_OnCloseShowHelp();
                            break;
                        }

                    case CS_MSG_UPDATEBUTTON:
                        {
                            ConnectSelectRestart(hConnectPtr, CONNECT);
                            break;
                        }

                    case CS_MSG_ADDBUTTON:
                        {
                            ConnectSelectRestart(hConnectPtr, CONNECT);
                            break;
                        }

                    case CS_MSG_LISTBUTTON:
                        {
                            // The event fires before the flag is set, so handlers still see the
                            // previous ListOpened value.
                            raise_OnListEditOpening();
                            m_blnListOpened = true;
                            ConnectSelectRestart(hConnectPtr, CONNECT);
                            break;
                        }

                    case CS_MSG_CHANGENIC:
                        {
                            ConnectSelectRestart(hConnectPtr, CONNECT);
                            break;
                        }

                    case CS_MSG_SELECTFOCUS:
                        {
                            ConnectSelectRestart(hConnectPtr, CONNECT);
                            break;
                        }

                    case CS_MSG_SELECTCHECK:
                        {
                            ConnectSelectRestart(hConnectPtr, CONNECT);
                            break;
                        }

                    // Unknown message IDs are ignored, and the dialog is not restarted for them.
                    default:
                        {
                            break;
                        }
                } // select
            }
        }
        /// <summary>
        /// Extracts IP strings from a CS_RESULT byte image, in the order the records appear. Only
        /// GET_MODE_SELECTABLE reads the buffer; any other mode returns a single empty string.
        /// </summary>
        public ArrayList PjSearchResultStringGet(byte[] csResData, int intMode)
        {
            string pUCIP;
            uint uintPJNum;
            int intSourceIdx;
            ArrayList IPArray;
            // One fixed-size IP field (64 bytes) is copied here for each record before decoding.
            byte[] UCIP_Buf = new byte[CS_IP_SIZE];

            IPArray = new ArrayList();

            if (intMode == GET_MODE_SELECTABLE)
            {
                // The projector count is read as a 32-bit value after the 8-byte result header. A
                // count of zero gives an empty list.
                int readIpjnum = BitConverter.ToInt32(csResData, OFFSET__CS_RESULT_CSRESDATA + OFFSET__CSRES_IPJNUM);
                if (readIpjnum > 0)
                {
                    // Entry n has its IP field at 8 + 156 + 32 + n * 128. For example, the first entry
                    // is at 196 and the second is at 324.
                    intSourceIdx = OFFSET__CS_RESULT_CSRESDATA + OFFSET__CSRES_PJDATA + OFFSET__CS_PJDATA_UCIP;
                    uintPJNum = (uint)readIpjnum;
                    // A do-while is safe here only because the count was already checked to be
                    // positive. It runs exactly readIpjnum times.
                    do
                    {
                        // IPを取り出す
                        System.Array.Clear(UCIP_Buf, 0, CS_IP_SIZE);
                        Buffer.BlockCopy(csResData, intSourceIdx, UCIP_Buf, 0, CS_IP_SIZE);
                        pUCIP = System.Text.Encoding.GetEncoding(932).GetString(UCIP_Buf);
                        // The field is NUL-padded, so the decoded 64-character string is cut at
                        // the first NUL. A 13-character address followed by padding becomes a
                        // 13-character string. If there is no NUL, all 64 characters are kept.
                        int nullIdx = pUCIP.IndexOf('\0');
                        if (nullIdx >= 0)
                        {
                            pUCIP = pUCIP.Substring(0, nullIdx);
                        }
                        IPArray.Add(pUCIP);
                        // Moves to the IP field of the next 128-byte record.
                        intSourceIdx = intSourceIdx + STRLEN__CS_PJDATA;
                        uintPJNum = uintPJNum - 1;
                    }
                    while (uintPJNum > 0);
                }
            }
            else
            {
                // 全選択
                // In GET_MODE_ALL the list always holds exactly one empty string instead of any
                // addresses.
                IPArray.Add("");
            }

            return IPArray;
        }
        /// <summary>
        /// Gives the library an all-zero last-projector block, meaning a count of 0 and empty IP
        /// slots, then refreshes the hConnectData snapshot. It needs a valid hConnectPtr.
        /// </summary>
        public void PreConnectSelectLastPj()
        {
            int i;
            IntPtr Temp_DataPtr;

            // AllocHGlobal does not zero memory, so the loop clears all 128004 bytes before the
            // block is passed on.
            Temp_DataPtr = Marshal.AllocHGlobal(STRLEN__CS_PJLASTINFO);
            i = 0;
            do
            {
                Marshal.WriteByte(Temp_DataPtr, i, 0);
                i = i + 1;
            }
            while (i < STRLEN__CS_PJLASTINFO);

            ConnectSelectSetLastPJ(hConnectPtr, Temp_DataPtr); // Pointer 渡し

            // The block is freed as soon as ConnectSelectSetLastPJ returns.
            Marshal.FreeHGlobal(Temp_DataPtr);
            // Copies STRLEN__HCONNECT bytes starting at the handle address, so the handle must
            // point to at least that much readable memory.
            Marshal.Copy(hConnectPtr, hConnectData, 0, hConnectData.Length);

        }

        /// <summary>
        /// Returns -2 when no handle has been set, CS_ERR_FATAL when the library refuses to start,
        /// and CS_STAT_OK after a successful start.
        /// </summary>
        public int PreConnectSelectStart()
        {
            if (hConnectPtr != IntPtr.Zero)
            {
                ConnectSelectCallbackDelegate ncsCallBack = new ConnectSelectCallbackDelegate(ConnectSelectCallback);
                m_csCallBack = ncsCallBack;
                if (!ConnectSelectStart(hConnectPtr, ncsCallBack))
                {
                    return CS_ERR_FATAL;
                }
                // The snapshot is taken only after a successful start.
                Marshal.Copy(hConnectPtr, hConnectData, 0, hConnectData.Length);
                return CS_STAT_OK;
            }
            else
                return -2;
        }



        #region IDisposable Support
        /// <summary>
        /// Both branches end in the same ExplicitDisposal(true) call.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ExplicitDisposal(true);
            }
            else
            {
                try
                {
                    ExplicitDisposal(true);
                }
                finally
                {
                }

            }
        }

        /// <summary>
        /// Releases the buffers and the unmanaged block, then tells the runtime that finalization
        /// is no longer needed for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }
        #endregion
    }// CVelmeBex
}
