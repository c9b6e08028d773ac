/*
 * Provides a static notification hub through which parts of the program signal one another. Each
 * notification pairs a private static delegate field with a public event whose add and remove
 * accessors update that field. It also pairs each one with a Fire method, or for the file-stop
 * flag a property setter, that invokes the current subscribers only when at least one is attached.
 * Because everything is static, a handler subscribed anywhere receives every Fire call made
 * anywhere in the process, and it stays attached until it removes itself. WelcomeProcIndex
 * supplies the slot numbers that callers pass to the welcome-screen progress notification.
 */
using System;
using System.Windows.Forms;
namespace TelmeDor
{
    /// <summary>
    /// ウェルカムスレッドのメッセージ受取り配列用のインデックス
    /// </summary>
    public class WelcomeProcIndex
    {
        /// <summary>
        /// Number of slots, matching the indices 0 through 7 below.
        /// </summary>
        public static int MaxIndex = 8;
        public static int Window = 0;
        public static int Offset = 1;
        public static int Param = 2;
        public static int Macro = 3;
        public static int Plc = 4;
        public static int PlcVar = 5;
        public static int Logs = 6;
        public static int Tool = 7;
    }
	/// <summary>レイアウト変更時のイベント処理クラス</summary>
	public class VELRETOREventClass
	{
		#region ファイルの削除や名前が変更された時のイベント
		private static EventHandler _eFileStop = null;
		public static event EventHandler EventFileChangedStop { add { _eFileStop += value; } remove { _eFileStop -= value; } }
		private static bool bFileChangedStop = false;
		/// <summary>
		/// This flag is write-only: assigning a new value notifies subscribers, while repeating the
		/// current value does nothing. Handlers get a fresh EventArgs when the flag turns true and
		/// null when it turns false. Since there is no getter, they must tell the two cases apart
		/// by testing e for null.
		/// </summary>
		public static bool FileChangedStop
		{
			set
			{
				if(bFileChangedStop != value){
					bFileChangedStop = value;
					EventArgs es = null;
					if(bFileChangedStop) es = new EventArgs();

					if(_eFileStop != null)
						_eFileStop(null, es);
				}
			}
		}
		#endregion

        //ノーズR指令のパーサからメッセージを出す場合、他のパーサから出す場合、ログのステータスから出す場合　用のイベント
        //通常のパーサのメッセージ　： EventSetMsgFromCSharp
        //ノーズRのパーサからのメッセージ　： EventSetMsgFromLogStatus

		#region メッセージウィンドウへの通知(EventSetMsgFromCSharp_Fire)
		/// <summary>The part of the panel that raises a message (its index).</summary>
		public enum Component { SysDate = 0 }
		/// <summary>Message groups by level (system errors: group 9).</summary>
		public static class LogLevel { public const int Error = 9; }
		/// <summary>Message number of an error while clearing/reading memory (the generic error 902).</summary>
		public const int DIR_ERR_MEMORY_CLEAR = 902;
		/// <summary>
		/// Shared by both Fire overloads below; all five arguments reach subscribers unchanged.
		/// </summary>
		public delegate void EventSetMsgFromCSharpDelegate(int index, int MsgG, int MsgN, int chInd, string MsgPs);
		private static EventSetMsgFromCSharpDelegate _eSetMsg2 = null;
		public static event EventSetMsgFromCSharpDelegate EventSetMsgFromCSharp { add { _eSetMsg2 += value; } remove { _eSetMsg2 -= value; } }
		/// <summary>
		/// This short overload fills chInd with 0 before invoking subscribers.
		/// </summary>
		public static void EventSetMsgFromCSharpFire(int index, int MsgG, int MsgN,string MsgPs)
		{
			if(_eSetMsg2 != null)
				_eSetMsg2(index,MsgG,MsgN,0,MsgPs);
		}
		public static void EventSetMsgFromCSharpFire(int index, int MsgG, int MsgN, int chInd, string MsgPs)
		{
			if(_eSetMsg2 != null)
				_eSetMsg2(index,MsgG,MsgN,chInd,MsgPs);
		}
        //以下旧
		public delegate void EventSetMsgFromLogStatusDelegate(int type, int index, int MsgG, int MsgN, int chInd, string MsgPs);
		private static EventSetMsgFromLogStatusDelegate _eSetMsg = null;
		public static event EventSetMsgFromLogStatusDelegate EventSetMsgFromLogStatus { add { _eSetMsg += value; } remove { _eSetMsg -= value; } }
		/// <summary>
		/// Both overloads pass 3 as the leading type argument, so subscribers of this event always
		/// receive type 3 from this class. This short overload also passes channel 0.
		/// </summary>
		public static void EventSetMsgFromLogStatusFire(int index, int MsgG, int MsgN,string MsgPs)
		{
			if(_eSetMsg != null)
				_eSetMsg(3,index,MsgG,MsgN,0,MsgPs);
		}
		public static void EventSetMsgFromLogStatusFire(int index, int MsgG, int MsgN, int chInd, string MsgPs)
		{
			if(_eSetMsg != null)
				_eSetMsg(3,index,MsgG,MsgN,chInd,MsgPs);
		}
		#endregion

		#region ウェルカム画面データ設定中表示(EventWelcomeDataWrite_Fire)
		/// <summary>
		/// ウェルカム画面データ設定中表示を設定するデリゲート
		/// </summary>
		/// <param name="Progressbar">プログレスバーでない表示の場合はWelcomeProcIndexの値</param>
		/// <param name="percent">プログレスバーの場合の進捗率、そうでない場合は-1</param>
		/// <param name="process">プログレスバーの場合のパーセント文字列以外のテキスト、そうでない場合は進捗テキスト</param>
		public delegate void EventWelcomeDataWriteDelegate(int Progressbar, int percent, string process);
		private static EventWelcomeDataWriteDelegate _eWelDataWrite = null;
		public static event EventWelcomeDataWriteDelegate EventWelcomeDataWrite { add { _eWelDataWrite += value; } remove { _eWelDataWrite -= value; } }
		/// <summary>
		/// Forwards all three values unchanged; the caller chooses between the progress-bar form
		/// and the slot-index form described on the delegate.
		/// </summary>
		public static void EventWelcomeDataWriteFire(int Progressbar, int percent, string process)
		{
			if(_eWelDataWrite != null)
				_eWelDataWrite(Progressbar, percent, process);
		}
		#endregion

		#region FileModifiedが実行されたことを通知する(EventFileModified_Fire)
		public delegate void EventFileModifiedDelegate(string filename, bool existedFront);
		private static EventFileModifiedDelegate _eFileModified = null;
		public static event EventFileModifiedDelegate EventFileModified { add { _eFileModified += value; } remove { _eFileModified -= value; } }
		/// <summary>
		/// Nothing is checked here, so an empty or null name reaches subscribers as it was passed.
		/// </summary>
		public static void EventFileModifiedFire(string filename, bool existedFront)
		{
			if(_eFileModified != null)
				_eFileModified(filename,existedFront);
		}
		#endregion

		#region FolderModifiedが実行されたことを通知する(EventFolderModified_Fire)
		public delegate void EventFolderModifiedDelegate(string foldername, bool existedFront);
		private static EventFolderModifiedDelegate _eFolderModified = null;
		public static event EventFolderModifiedDelegate EventFolderModified { add { _eFolderModified += value; } remove { _eFolderModified -= value; } }
		/// <summary>
		/// Works the same way as the file notification, but for a folder name.
		/// </summary>
		public static void EventFolderModifiedFire(string foldername, bool existedFront)
		{
			if(_eFolderModified != null)
				_eFolderModified(foldername,existedFront);
		}
		#endregion

		#region BlockModifiedが実行されたことを通知する(EventBlockModified_Fire)
		public delegate void EventBlockModifiedDelegate(int ch, int index, int line);
		private static EventBlockModifiedDelegate _eBlockModified = null;
		public static event EventBlockModifiedDelegate EventBlockModified { add { _eBlockModified += value; } remove { _eBlockModified -= value; } }
		/// <summary>
		/// The three integers are forwarded unchanged; no range is checked.
		/// </summary>
		public static void EventBlockModifiedFire(int ch, int index, int line)
		{
			if(_eBlockModified != null)
				_eBlockModified(ch,index,line);
		}
		#endregion

		#region テキストボックスに文字列入力補助を表示要求(EventShowHideTextbox_Fire)
		public delegate void EventShowHideTextboxDelegate(Control control, bool show, bool number);
		private static EventShowHideTextboxDelegate _eShowHideTextbox = null;
		public static event EventShowHideTextboxDelegate EventShowHideTextbox { add { _eShowHideTextbox += value; } remove { _eShowHideTextbox -= value; } }
		/// <summary>
		/// Subscribers receive the control reference passed in, together with both flags, without
		/// any checks.
		/// </summary>
		public static void EventShowHideTextboxFire(Control control, bool show, bool number)
		{
			if(_eShowHideTextbox != null)
				_eShowHideTextbox(control, show, number);
		}
		#endregion

		#region テキストボックスに計算結果表示を要求(EventShowCalc_Fire)
		public delegate void EventShowCalcDelegate(Control control, string text);
		private static EventShowCalcDelegate _eShowCalc = null;
		public static event EventShowCalcDelegate EventShowCalc { add { _eShowCalc += value; } remove { _eShowCalc -= value; } }
		/// <summary>
		/// The text is handed to subscribers as given, with the target control.
		/// </summary>
		public static void EventShowCalcFire(Control control, string text)
		{
			if(_eShowCalc != null)
				_eShowCalc(control, text);
		}
		#endregion

		#region 描画自動変更が変更されたことを通知(EventChAutoWinChange_Fire)
		private static EventHandler _eChauto = null;
		public static event EventHandler EventChAutoWinChange { add { _eChauto += value; } remove { _eChauto -= value; } }
		/// <summary>
		/// The bool is boxed into the sender slot of the EventHandler, so handlers read the new
		/// value by casting sender, not from e.
		/// </summary>
		public static void EventChAutoWinChangeFire(bool value)
		{
			if(_eChauto != null)
				_eChauto(value, new EventArgs());
		}
		#endregion

		#region ステップモードの値が変更されたことを通知(EventChStepChange_Fire)
		private static EventHandler _eChstep = null;
		public static event EventHandler EventChStepChange { add { _eChstep += value; } remove { _eChstep -= value; } }
		/// <summary>
		/// Unlike the bool-valued notifications beside it, this one passes the caller's own object
		/// as sender.
		/// </summary>
		public static void EventChStepChangeFire(object sender)
		{
			if(_eChstep != null)
				_eChstep(sender, new EventArgs());
		}
		#endregion

		#region SBLモードの値が変更されたことを通知(EventChModesForSBLChange_Fire)
		private static EventHandler _eChmodes = null;
		public static event EventHandler EventChModesForSBLChange { add { _eChmodes += value; } remove { _eChmodes -= value; } }
		/// <summary>
		/// As with EventChAutoWinChangeFire, the new value travels in sender as a boxed bool.
		/// </summary>
		public static void EventChModesForSBLChangeFire(bool value)
		{
			if(_eChmodes != null)
				_eChmodes(value, new EventArgs());
		}
		#endregion

		#region 本体終了処理(EventProgExit_Fire)
		private static EventHandler _ePrExit = null;
		public static event EventHandler EventProgExit { add { _ePrExit += value; } remove { _ePrExit -= value; } }
		/// <summary>
		/// The caller's sender and EventArgs are passed straight through, so subscribers may
		/// receive null for either.
		/// </summary>
		public static void EventProgExitFire(object sender, EventArgs e)
		{
			if(_ePrExit != null)
				_ePrExit(sender, e);
		}
		#endregion

		#region マウスホイール移動(EventMouseWheel_Fire)
		public delegate void EventMouseWheelDelegate(MouseEventArgs e, int Clicks, int Delta);
		private static EventMouseWheelDelegate _eMWheel = null;
		public static event EventMouseWheelDelegate EventMouseWheel { add { _eMWheel += value; } remove { _eMWheel -= value; } }
		/// <summary>
		/// Clicks and Delta are passed separately from the MouseEventArgs; nothing here compares
		/// them with e.Clicks or e.Delta.
		/// </summary>
		public static void EventMouseWheelFire(MouseEventArgs e, int Clicks, int Delta)
		{
			if(_eMWheel != null)
				_eMWheel(e,Clicks,Delta);
		}
		#endregion

		#region ドラッグ＆ドロップ(EventDragDrop_Fire)
		public delegate void EventDragDropDelegate(string[] filenames,int dropevent);
		private static EventDragDropDelegate _eDrag = null;
		public static event EventDragDropDelegate EventDragDrop { add { _eDrag += value; } remove { _eDrag -= value; } }
		/// <summary>
		/// The same array reference goes to every subscriber, so if one handler changes its
		/// elements, the next handler sees the change.
		/// </summary>
		public static void EventDragDropFire(string[] filenames,int dropevent)
		{
			if(_eDrag != null)
				_eDrag(filenames,dropevent);
		}
		#endregion

		#region BaseTouch/GestureをEnable/Disableにするイベント
		public delegate void EventBaseTouchGestureEnabledDelegate(bool enabled);
		private static EventBaseTouchGestureEnabledDelegate _eBTouchEn = null;
		public static event EventBaseTouchGestureEnabledDelegate EventBaseTouchGestureEnabled { add { _eBTouchEn += value; } remove { _eBTouchEn -= value; } }
		/// <summary>
		/// Internal, so only code in this assembly can raise it, while subscribers may come from
		/// anywhere the event is visible.
		/// </summary>
		internal static void EventBaseTouchGestureEnabledFire(bool set)
		{
			if(_eBTouchEn != null)
				_eBTouchEn(set);
		}
		#endregion

        #region ToolNoseHandModified 加工原点変更通知イベント
        private static EventHandler _eTNoseHand = null;
        public static event EventHandler EventToolNoseHandModified { add { _eTNoseHand += value; } remove { _eTNoseHand -= value; } }
        /// <summary>
        /// Parameterless notification: sender is null and the EventArgs carries no data, so
        /// handlers learn only that it happened.
        /// </summary>
        public static void EventToolNoseHandModifiedFire()
        {
            if (_eTNoseHand != null)
                _eTNoseHand(null, new EventArgs());
        }

		#endregion

        #region UserWinVisibleModified ユーザ用ウィンドウ(周期・工具・トルク)の表示状態の変更完了通知イベント
        private static EventHandler _eUserWinVis = null;
        public static event EventHandler EventUserWinVisibleModified { add { _eUserWinVis += value; } remove { _eUserWinVis -= value; } }
        /// <summary>
        /// Same null sender and empty EventArgs as the tool notification above.
        /// </summary>
        public static void EventUserWinVisibleModifiedFire()
        {
            if (_eUserWinVis != null)
                _eUserWinVis(null, new EventArgs());
        }

        #endregion

        #region SidebarStateModified 操作メニュー部の表示状態の変更完了通知イベント
        private static EventHandler _eSideState = null;
        public static event EventHandler EventSidebarStateModified { add { _eSideState += value; } remove { _eSideState -= value; } }
        /// <summary>
        /// Carries no data; handlers must query the sidebar state themselves.
        /// </summary>
        public static void EventSidebarStateModifiedFire()
        {
            if (_eSideState != null)
                _eSideState(null, new EventArgs());
        }

        #endregion 

        #region LanguageModified 言語変更
        private static EventHandler _eLang = null;
        public static event EventHandler EventLanguageModified { add { _eLang += value; } remove { _eLang -= value; } }
        /// <summary>
        /// 言語が変更された時に発生。プロセス変更したくないWelcomeProcに対して設定せよ
        /// </summary>
        public static void EventLanguageModifiedFire()
        {
            // Sender is null and e carries no data, so subscribers must read the new language
            // setting themselves.
            if (_eLang != null)
                _eLang(null, new EventArgs());
        }

        #endregion
        
        #region GraphItemClickChange　ラダー画面の接点クリックに基づく、ラダー表示位置移動イベント
        public delegate void EventGraphItemClickChangeDelegate(object sender, int ch, int level, int charPos);
        private static EventGraphItemClickChangeDelegate _eGraphPos = null;
        public static event EventGraphItemClickChangeDelegate EventGraphItemClickChange { add { _eGraphPos += value; } remove { _eGraphPos -= value; } }
        /// <summary>
        /// The delegate declares a sender, but this method always passes null for it.
        /// </summary>
        public static void EventGraphItemClickChangeFire(int ch, int level, int charPos)
        {
            if (_eGraphPos != null)
                _eGraphPos(null, ch, level, charPos);
        }

        #endregion
    }
}
