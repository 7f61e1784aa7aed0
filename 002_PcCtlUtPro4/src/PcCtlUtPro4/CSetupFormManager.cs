/*
 * Manages the single projector setup child window: it creates a FormSetup when one is requested,
 * and before the window appears it gives it the chosen projector's data, the shared projector list
 * view and the setup callbacks. Later, when a setup query completes, it passes the result to
 * whichever setup window is still open. The callback properties and ProjectorList must be filled
 * in before a window is shown, because f_BeforeShow reads them at that moment.
 */
using System.Collections;
using System.Windows.Forms;
namespace PcCtlUtPro4;
public class CSetupFormManager : CChildFormManager
{
    // 最大のSetup画面数
    public const int DEFAULT_MAX_SETUP = 1;

    /**
     * 画面表示用その他データ領域
     */
    // プロジェクタ一覧
    protected SortedList m_colPjDatas;
    // プロジェクタ設定要求コールバック
    protected FormSetup.GetSetupRequestDelegate m_GetSetupReauestProc;
    // レンズシャッタ設定コールバック
    protected FormSetup.SetLensShutterDelegate m_SetLensShutterProc;
    // レンズ制御設定コールバック
    protected FormSetup.SetLensControlDelegate m_SetLensControlProc;
    // ランプ制御設定コールバック
    protected FormSetup.SetLampModesDelegate m_SetLampModesProc;
    // キーストン設定コールバック
    protected FormSetup.SetKeystonDelegate m_SetKeystonProc;
    // プロジェクター選択リスト
    protected ListView m_lsvPjList;

    /// <summary>
    /// ID of the projector whose setup window was shown last; -1 until any window has been shown.
    /// </summary>
    protected int m_typicalID;

    public SortedList ProjectorList
    {
        get => m_colPjDatas;
        set => m_colPjDatas = value;
    }

    public FormSetup.GetSetupRequestDelegate GetSetupReauestProc
    {
        get => m_GetSetupReauestProc;
        set => m_GetSetupReauestProc = value;
    }

    public FormSetup.SetLensShutterDelegate SetLensShutterProc
    {
        get => m_SetLensShutterProc;
        set => m_SetLensShutterProc = value;
    }

    public FormSetup.SetLensControlDelegate SetLensControlProc
    {
        get => m_SetLensControlProc;
        set => m_SetLensControlProc = value;
    }

    public FormSetup.SetLampModesDelegate SetLampModesProc
    {
        get => m_SetLampModesProc;
        set => m_SetLampModesProc = value;
    }

    public FormSetup.SetKeystonDelegate SetKeystonProc
    {
        get => m_SetKeystonProc;
        set => m_SetKeystonProc = value;
    }

    public ListView lsvPjList
    {
        get => m_lsvPjList;
        set => m_lsvPjList = value;
    }

    public int TypicalID
    {
        get => m_typicalID;
        set => m_typicalID = value;
    }


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CSetupFormManager()
    {
        // Stays false if anything in the try block throws, so the finally block disposes the
        // half-built manager.
        bool blnNormalEnded = false;

        try
        {
            // 最大画面数を規定値にセット
            m_intMaxChildCount = DEFAULT_MAX_SETUP;
            m_typicalID = -1;
            blnNormalEnded = true;
        }
        finally
        {
            if (!blnNormalEnded)
            {
                Dispose(true);
            }
        }
    }


    /// <summary>
    /// 子画面生成
    /// </summary>
    /// <returns>生成された子画面</returns>
    protected override Form f_CreateForm()
    {

        return (new FormSetup());
    }

    /// <summary>
    /// 画面表示前処理
    /// </summary>
    /// <param name="objManageData">子画面管理情報</param>
    protected override void f_BeforeShow(CChildFormManageData objManageData)
    {
        // 子画面生成直後の処理
        FormSetup form = (FormSetup)objManageData.FormChild;

        // The child's ID must be a key in the projector list: IndexOfKey gives -1 for a missing
        // key, and GetByIndex(-1) then throws.
        form.ProjectorData = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(m_colPjDatas.IndexOfKey(objManageData.ID));
        form.ID = objManageData.ID;
        m_typicalID = objManageData.ID;
        form.lsvPjList = m_lsvPjList;
        // The handlers are attached to each new window before it is displayed, so its requests
        // reach the owner's callbacks.
        form.OnGetSetupRequest += m_GetSetupReauestProc;
        form.OnSetLensShutter += m_SetLensShutterProc;
        form.OnSetLensControl += m_SetLensControlProc;
        form.OnSetLampModes += m_SetLampModesProc;
        form.OnSetKeyston += m_SetKeystonProc;
    }

    /// <summary>
    /// 画面表示後処理
    /// </summary>
    /// <param name="objManageData">子画面管理情報</param>
    protected override void f_AfterShow(CChildFormManageData objManageData)
    {
    }

    public FormSetup GetSetupForm(int intID)
    {
        FormSetup objForm = null;
        // Returns the first child whose IsExisting flag is set; since at most one setup window
        // exists, that is the open one, or null when none is.
        foreach (CChildFormManageData objManageData in m_colChildForms.Values)
        {
            if (objManageData.IsExisting)
            {
                objForm = (FormSetup)objManageData.FormChild;
                break;
            }
        }
        return (objForm);
    }

    /// <summary>
    /// errsts is marshaled as a one-byte value for interop callers.
    /// </summary>
    public void f_OnCompleteGetSetup(int dataID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool errsts)
    {
        FormSetup form = GetSetupForm(dataID);
        // If no setup window is open, the completion result is dropped.
        if (form != null)
        {
            form.f_CompleteGetSetup(dataID, errsts);
        }
    }
}
