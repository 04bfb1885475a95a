/*
 * Process-wide registry of exclusion state per monitor tab, each entry holding one counter each
 * for event, GUI and external requests. Callers create an entry when a tab starts, acquire before
 * an operation and release afterwards with the same call kind and the same OperationContent, then
 * remove the entry when the tab goes away. Acquisition checks for conflicts across all tabs but
 * counts only on the caller's tab; acquire, release and removal run under one lock. When
 * ExclusionControl is absent from ConstantManager.OptionList, acquire always succeeds and nothing
 * is counted.
 */
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using static Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl
{
	public class ExclusionControlManage
	{
        public Dictionary<int, ExclusionControl> ExclusionControlDic
        {
            get { return _exclusionControlDic; }
        }

		private static ExclusionControlManage _instance;
		private Dictionary<int, ExclusionControl> _exclusionControlDic = new Dictionary<int, ExclusionControl>();
        protected object _lock = new object();

        /// <summary>
        /// インスタンス取得（シングルトン対応）
        /// </summary>
		public static ExclusionControlManage Instance
		{
			get
			{
				// The instance is created on first access.
				if (_instance == null)
				{
					_instance = new ExclusionControlManage();
				}
				return _instance;
			}
		}

		/// <summary>
		/// コンストラクタ（シングルトン対応）
		/// </summary>
		private ExclusionControlManage()
		{		}

        /// <summary>
        /// 対象モニター分の状態管理を作成
        /// </summary>
        /// <param name="tabId"> tabId</param>
		public void CreateExclusionControl(int tabId)
		{
            Log(string.Format("モニター {0}状態管理　生成", tabId));

            // An existing entry for the tab is replaced by a new one whose counts start at zero.
            if (_exclusionControlDic.ContainsKey(tabId))
            {
                _exclusionControlDic[tabId] = new ExclusionControl(tabId);
            }
            else
            {
                _exclusionControlDic.Add(tabId, new ExclusionControl(tabId));
            }
		}

        /// <summary>
        /// 排他制御を取得する
        /// </summary>
        /// <param name="callControl">Call時の要求元</param>
        /// <param name="operationContent"> OperationContentオブジェクト</param>
        /// <returns>取得に成功=true :取得に失敗=false </returns>
        public bool GetExclusionControl(ConstantManager.CallControls callControl, OperationContent operationContent)
        {
            // Without the option every request is allowed and nothing is counted, so the matching
            // release also does nothing.
            if (!ConstantManager.OptionList.Contains(OptionFunction.ExclusionControl))
            {
                return true;
            }
            if (operationContent == null)
            {
                return false;
            }

            lock (_lock)
            {
                // A tab with no entry from CreateExclusionControl is refused.
                if (_exclusionControlDic.ContainsKey(operationContent.TabId))
                {
                    ExclusionControl exclusionControl = _exclusionControlDic[operationContent.TabId];

                    // Each call kind counts against a different slot: GuiAssist takes
                    // ExternalRemote, RemoteAssist takes Gui, BatchAssist takes Event, and
                    // EventAssist takes nothing and succeeds. ReleaseExclusionControl uses the
                    // same pairing, so the two must be changed together.
                    switch (callControl)
                    {
                        case ConstantManager.CallControls.EventAssist:
                            break;
                        case ConstantManager.CallControls.GuiAssist:
                            // GuiAssist is refused if any slot on any tab is held. For example,
                            // after a RemoteAssist acquisition on tab 1 its Gui slot is busy, so a
                            // GuiAssist on tab 2 fails.
                            foreach (var exclusionControlAll in _exclusionControlDic.Values)
                            {
                                if (exclusionControlAll.Event.IsExclusion() || exclusionControlAll.Gui.IsExclusion() || exclusionControlAll.ExternalRemote.IsExclusion())
                                {
                                    string errmsg = System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;
                                    errmsg += string.Format("★　状態異常（モニター {0}）：GUI、イベント又は、外部制御が処理中　処理を行わない", operationContent.TabId);
                                    errmsg += System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;

                                    APLog.RnoteOverUSER(errmsg);
                                    Log(errmsg);

                                    return false;
                                }
                            }
                            exclusionControl.ExternalRemote.GetExclusionControl(operationContent);
                            break;
                        case ConstantManager.CallControls.RemoteAssist:
                            // RemoteAssist looks only at the ExternalRemote slots of all tabs. It
                            // is blocked by a held GuiAssist or external acquisition, but not by
                            // another RemoteAssist or a batch.
                            foreach (var exclusionControlAll in _exclusionControlDic.Values)
                            {
                                if (exclusionControlAll.ExternalRemote.IsExclusion())
                                {
                                    string errmsg = System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;
                                    errmsg += string.Format("★　状態異常（モニター {0}）：外部制御が処理中　処理を行わない", operationContent.TabId);
                                    errmsg += System.Environment.NewLine + "★★★★★★★★★★★★★★★★★★★★★★" + System.Environment.NewLine;

                                    APLog.RnoteOverUSER(errmsg);
                                    Log(errmsg);

                                    return false;
                                }
                            }
                            exclusionControl.Gui.GetExclusionControl(operationContent);
                            break;
                        case ConstantManager.CallControls.BatchAssist:
                            // BatchAssist counts without any conflict check.
                            exclusionControl.Event.GetExclusionControl(operationContent);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 外部制御用の排他制御を取得する
        /// </summary>
        /// <param name="operationContent"> OperationContentオブジェクト</param>
        public void GetExclusionControlExternal(OperationContent operationContent)
        {
            if (!ConstantManager.OptionList.Contains(OptionFunction.ExclusionControl))
            {
                return;
            }
            if (operationContent == null)
            {
                return;
            }
            lock (_lock)
            {
                if (_exclusionControlDic.ContainsKey(operationContent.TabId))
                {
                    // Counts an external acquisition without checking other slots; a missing tab
                    // or null content is ignored.
                    _exclusionControlDic[operationContent.TabId].ExternalRemote.GetExclusionControl(operationContent);
                }
            }
        }
		
        /// <summary>
        /// 排他制御を解放する
        /// </summary>
        /// <param name="callControl">Call時の要求元</param>
        /// <param name="operationContent"> OperationContentオブジェクト</param>
        public void ReleaseExclusionControl(ConstantManager.CallControls callControl, OperationContent operationContent)
        {
            if (!ConstantManager.OptionList.Contains(OptionFunction.ExclusionControl))
            {
                return;
            }
            if (operationContent == null)
            {
                return;
            }

            lock (_lock)
            {
                if (_exclusionControlDic.ContainsKey(operationContent.TabId))
                {
                    ExclusionControl exclusionControl = _exclusionControlDic[operationContent.TabId];

                    // One release per live entry undoes the count added at acquisition; e.g. 3
                    // entries release 3 times. The LiveIP length must equal the one used at
                    // acquisition, or the count is left over until the timeout, or the extra
                    // releases reach the zero-count error log.
                    for (int cnt = 0; cnt < operationContent.LiveIPAssist.LiveIP.Length; cnt++)
                    {
                        switch (callControl)
                        {
                            case ConstantManager.CallControls.EventAssist:
                                // EventAssist and unknown kinds acquire nothing, so they release
                                // nothing; continue moves to the next iteration.
                                continue;
                            case ConstantManager.CallControls.GuiAssist:
                                exclusionControl.ExternalRemote.ReleaseExclusionControl();
                                break;
                            case ConstantManager.CallControls.RemoteAssist:
                                exclusionControl.Gui.ReleaseExclusionControl();
                                break;
                            case ConstantManager.CallControls.BatchAssist:
                                exclusionControl.Event.ReleaseExclusionControl();
                                break;
                            default:
                                continue;
                        }
                    }
                }
            }
        }
		
        /// <summary>
        ///  対象モニタタブIDの排他管理オブジェクトを破棄する
        /// </summary>
        /// <param name="tabId">対象モニタタブＩＤ</param>
        public void RemoveExclusionControl(int tabId)
        {
            lock (_lock)
            {
                Log(string.Format("モニター {0}状態管理　破棄", tabId));

                if (_exclusionControlDic.ContainsKey(tabId))
                {
                    // All three timers are stopped before the entry is dropped, so no timeout
                    // fires for a removed tab.
                    _exclusionControlDic[tabId].Event.Close();
                    _exclusionControlDic[tabId].Gui.Close();
                    _exclusionControlDic[tabId].ExternalRemote.Close();
                    _exclusionControlDic.Remove(tabId);
                }
            }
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
