/*
 * Tracks the exclusion state of one request source on one monitor tab as a counter, with a
 * one-shot timer that forces the counter back to zero if it is not released in time. Acquisition
 * adds the number of live entries, each release subtracts one, and every write through
 * ExclusionControlCount restarts or stops the timer and logs the new value. When the timer fires
 * with a nonzero count, it resets the field directly, logs a forced release and may show a popup.
 * Timeout and popup settings come from ConstantManager.
 */
using System.Timers;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl
{
	public class ExclusionBase
	{
        private int _exclusionControlCount = 0;
		private System.Timers.Timer _releaseTimer;
	    protected Caller _callerId;
        protected int _tabId;


        /// <summary>
	    /// 排他制御中フラグ取得用プロパティ
	    /// </summary>
	    protected int ExclusionControlCount
	    {
	        get { return _exclusionControlCount; }
	        // Any nonzero write restarts the full timeout, so each acquisition or release extends
	        // it; writing 0 stops it. The 'processing' line is logged only for a step from 0 to
	        // exactly 1, so adding 3 at once from 0 skips it, while the release line is logged on
	        // every write of 0.
	        set
	        {
	            if (value == 0)
	            {
	                _releaseTimer.Stop();
	            }
	            else if (_releaseTimer.Enabled)
	            {
	                _releaseTimer.Stop();
                    _releaseTimer.Start();
	            }
	            else
	            {
	                _releaseTimer.Start();
	            }

	            if (value == 1 && _exclusionControlCount == 0)
	            {
                    APLog.SeqArrowUserToOpe(string.Format("{0}状態（モニター {1}）：処理中", _callerId.Name(), _tabId));
	            }

	            _exclusionControlCount = value;
	            Log(string.Format("{0}状態（モニター {1}） {2}", _callerId.Name(), _tabId, _exclusionControlCount));

                if (_exclusionControlCount == 0)
                {
                    APLog.SeqArrowOpeToUser(string.Format("{0}状態（モニター {1}）：処理中 解除", _callerId.Name(), _tabId));
                }
	        }
	    }

	    /// <summary>
	    /// コンストラクタ
	    /// </summary>
	    private ExclusionBase()
	    { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="callerId">call時の要求元</param>
		/// <param name="tabId">監視モニタータブID</param>
		public ExclusionBase(Caller callerId, int tabId)
		{
			int timeOutval = 0;
			_callerId = callerId;
		    _tabId = tabId;

			_releaseTimer = new System.Timers.Timer();			
			timeOutval = GetTimeOutval(callerId);
			// The interval is in milliseconds, e.g. a 15 second setting gives 15000. AutoReset
			// false makes each Start fire at most once.
			_releaseTimer.Interval = timeOutval * 1000;
			_releaseTimer.AutoReset = false;

		    // System.Timers.Timer raises Elapsed on a thread-pool thread. The field is cleared
		    // directly, bypassing the property, so neither the timer restart nor the normal
		    // release log runs.
		    _releaseTimer.Elapsed += (sender, e) =>
		    {
                if (_exclusionControlCount != 0)
                {
                    _exclusionControlCount = 0;
                    string errmsg = System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;
                    errmsg += string.Format("★　{0}状態（モニター {1}）：処理中 強制解除", _callerId.Name(), _tabId);
                    errmsg += System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;

                    APLog.RnoteOverUSER(errmsg);
                    Log(errmsg);

                    if (GetExclusionControlErrorPopup())
                    {
                        MessageBox.Show(errmsg);
                    }

                    Log(string.Format("{0}状態（モニター {1}）：操作中⇒アイドル", _callerId.Name(), _tabId));
                }
		    };
		}

		/// <summary>
		/// 排他制御取得状態チェック
		/// </summary>
		public bool IsExclusion()
		{
			// Negative counts are treated as free.
			if (_exclusionControlCount <= 0)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// 排他制御を解放する
        /// </summary>
	    public void EndExclusionCtlNty()
	    {
	        ReleaseExclusionControl();
	    }

		/// <summary>
		/// 排他制御を解放する
		/// </summary>
		public void ReleaseExclusionControl()
		{
			// Releasing with nothing held leaves the count unchanged and only logs an error,
			// optionally also as a popup.
			if (ExclusionControlCount <= 0)
			{
				string errmsg = System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;
                errmsg += string.Format("★　{0}状態（モニター {1}）：解放異常", _callerId.Name(), _tabId);
			    errmsg += System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;

                APLog.RnoteOverUSER(errmsg);
                Log(errmsg);

                if (GetExclusionControlErrorPopup())
                {
                    MessageBox.Show(errmsg);
                }
			}
		    else
		    {
		        ExclusionControlCount--;
		    }
		}

        /// <summary>
        /// 排他制御を取得する
        /// </summary>
        /// <param name="operationContent"> OperationContentオブジェクト</param>
        public void GetExclusionControl(TabItems.ItemContents.OperationContent operationContent)
        {
            if (operationContent != null)
            {
                // Adds one per live entry; e.g. 3 entries raise the count by 3, matching the three
                // single releases made later. With 0 entries the unchanged value is still written,
                // which stops the timer and logs a release.
                ExclusionControlCount += operationContent.LiveIPAssist.LiveIP.Length;
            }
        }

		/// <summary>
		/// このクラス使用終了時に指示する
		/// </summary>
		public void Close()
		{
			// Stopping the timer first keeps a pending timeout from firing for a closed instance;
			// the count is zeroed without logging.
			_releaseTimer.Stop();
			_exclusionControlCount = 0;
		}

		/// <summary>
		///  管理者用設定よりタイムアウト値を取得
		/// </summary>
		/// <param name="callerId">call時の要求元</param>
		/// <returns>タイムアウト値</returns>
		private int GetTimeOutval(Caller callerId)
		{
            // 10 seconds is used when the setting cannot be read, when the caller has no entry, or
            // when the value is outside 1 to 60; e.g. a setting of 90 gives 10.
            int TimeOutVal = 10;
			try
			{
                switch (callerId)
				{
                    case Caller.Event:
                        TimeOutVal = ConstantManager.Instance.GetAsInt("ExclusionControlTimeOutEvent");
						break;
					case Caller.Gui:
                        TimeOutVal = ConstantManager.Instance.GetAsInt("ExclusionControlTimeOutGui");
						break;
					case Caller.External:
                        TimeOutVal = ConstantManager.Instance.GetAsInt("ExclusionControlTimeOutExternal");
						break;
					default:
						break;
				}

                if (TimeOutVal < 1 || TimeOutVal > 60)
                {
                    TimeOutVal = 10;
                }
			}
			catch
			{ }

            return TimeOutVal;
		}

        /// <summary>
        /// 管理者用設定より通知エラーポップアップ表示有無を取得
        /// </summary>
        /// <returns></returns>
        private bool GetExclusionControlErrorPopup()
        {
            int flg = 0;

            try
            {
                flg = ConstantManager.Instance.GetAsInt("ExclusionControlErrorPopup");

                // Only 1 enables the popup; any other value or a read failure leaves it off.
                if (flg < 0 || flg > 1)
                {
                    flg = 0;
                }
            }
            catch
	        { }


            if (flg != 0)
            {
                return true;
            }

            return false;
        }
						
		/// <summary>
		/// ログ出力
		/// </summary>
		/// <param name="msg">ログメッセージ</param>
		private void Log(string msg)
		{
            APLog.PrintEx("状態管理", APLog.LogLevel.Info, msg);
		}
	}
}
