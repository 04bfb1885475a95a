/*
 * Connects one group id to a set of remote services over duplex net.tcp WCF channels, one channel
 * per URL. Each channel's callback object is wired to handlers on an OperationContent and on the
 * group's exclusion controllers, and the working proxies are stored in a static table keyed by
 * group id. Nearly every public method reads that table and forwards its arguments, usually packed
 * into a data object, to each proxy in list order, logging and swallowing failures; a few combine
 * the replies into a return value. A background loop started by the constructor runs actions
 * queued by SetAction one at a time, woken by an auto-reset event. Close stops that loop, closes
 * the open channels and removes the group from the table, after which every forwarding method only
 * logs a lookup failure.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using static Lorvolin.Bus.Asx.FW.Common.ConstantManager;
using static Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// Instances are created only through the public constructor, since the parameterless one is
    /// private. Close and Dispose cover different resources: Close releases the channels, the table
    /// entry and the worker loop, while Dispose releases only the wait handle.
    /// </summary>
    public class ClientWcfCtrl : IDisposable
    {
        /// <summary>
        /// Wakes the worker loop when SetAction adds an action and when Close asks it to stop.
        /// Being auto-reset, several Set calls made while nobody waits collapse into one signal, so
        /// the loop must drain by re-checking the queue rather than counting signals.
        /// </summary>
        private AutoResetEvent _autoEvent = null;
        /// <summary>
        /// Condition for the worker loop. Close sets it to false, and the loop sees this only on
        /// its next pass, which is why Close also signals the event.
        /// </summary>
        private bool _mainFlag = true;
        /// <summary>
        /// Actions waiting for the worker, run in enqueue order. Every Enqueue and Dequeue is done
        /// under a lock on this object, because SetAction runs on caller threads and Dequeue runs
        /// on the worker.
        /// </summary>
        private Queue<Action> _actionQueue = new Queue<Action>();
        /// <summary>
        /// Key into the static service table. Every forwarding method looks its proxy list up with
        /// this value, so two instances built with the same id would share one entry.
        /// </summary>
        private int _grupId;
        /// <summary>
        /// Shared by every instance in the process: group id to the proxies created for that group.
        /// The constructor adds an entry with Dictionary.Add, which throws on an id that is already
        /// present, so a group must be closed before it is constructed again.
        /// </summary>
        private static Dictionary<int, List<IServer>> serciceDic = new Dictionary<int, List<IServer>>();
        private static Dictionary<string, Queue<Action>> queueDic = new Dictionary<string, Queue<Action>>();
        /// <summary>
        /// Channel factories whose proxy was initialised. Close walks this list to shut the
        /// channels down. A factory whose proxy failed to initialise is not added, so it sits in
        /// neither list.
        /// </summary>
        List<DuplexChannelFactory<IServer>> _channelList = new List<DuplexChannelFactory<IServer>>();

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        private ClientWcfCtrl() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="grupId">ギバリアのグループID</param>
        /// <param name="urlList">AP300の機器情報用IP情報リスト</param>
        /// <param name="operationContent">コントロールリスト</param>
        public ClientWcfCtrl(int grupId, List<string> urlList, OperationContent operationContent)
        {
            // Stored before the loop so that the error logs inside the loop can name the group.
            _grupId = grupId;
            // Filled in the same order as urlList, minus any URL that failed. An empty list is
            // still registered, so the forwarding methods then run loops with no body instead of
            // failing the lookup.
            List<IServer> clientList = new List<IServer>();            

            // Each URL gets its own callback object and its own channel factory, so callbacks from
            // different servers arrive on separate objects that all raise the same
            // OperationContent handlers.
            foreach (string url in urlList)
            {
                // 呼出しインスタンスの生成
                ClientImpl client = new ClientImpl();

                #region ===== 映像操作用コールバック登録 =====
                // AVMD認識枠表示
                client.ClAVMDFrameVisibleNtyEvent += operationContent.ClAVMDFrameVisibleNtyEvent;
                // Alarm初期化開始
                client.ClAlarmResetNtyEvent += operationContent.ClAlarmResetNtyEvent;
                // 映像Off開始
                client.ClVideoOffNtyEvent += operationContent.ClVideoOffNtyEvent;
                // ライブ画面終了
                client.ClLiveCloseNtyEvent += operationContent.ClLiveCloseNtyEvent;
                // 枠拡大
                client.ClFullScreenNtyEvent += operationContent.ClFullScreenNtyEvent;
                // グループ変更
                client.ClGroupChangeNtyEvent += operationContent.ClGroupChangeNtyEvent;
                // シークエンス
                client.ClSequenceNtyEvent += operationContent.ClSequenceNtyEvent;
                // モニタチェック
                client.ClMoniVisibleNtyEvent += operationContent.ClMoniVisibleNtyEvent;
                // NetworkError情報通知
                client.ClNetworkErrorNtyEvent += operationContent.ClNetworkErrorNtyEvent;
                // HardwareError情報通知
                client.ClHardwareErrorNtyEvent += operationContent.ClHardwareErrorNtyEvent;
                // フォーカスカメラ存在確認
                client.ClForcusCamExistChkNtyEvent += operationContent.ClForcusCamExistChkNtyEvent;
                // 動画書き出し中フラグセット
                client.ClFlgDownloadNtyEvent += operationContent.ClFlgDownloadNtyEvent;
                // 画像タクト判定
                client.ClJudgeContinueNtyEvent += operationContent.ClJudgeContinueNtyEvent;
                // ライブPop-up画面
                client.ClPopupNtyEvent += operationContent.ClPopupNtyEvent;
                // 設定中テキストに切り替え
                client.ClFormEnableSetNtyEvent += operationContent.ClFormEnableSetNtyEvent;
                // 顔追尾開始
                client.ClFaceTrackStartNtyEvent += operationContent.ClFaceTrackStartNtyEvent;
                // Main画面終了
                client.ClMainExitNtyEvent += operationContent.ClMainExitNtyEvent;
                // 全面、顔トリミング時、切り出しエリアクリック
                client.ClCroppingAreaClickNtyEvent += operationContent.ClCroppingAreaClickNtyEvent;
                // PC・MOR附值範囲判定
                client.ClJudgeCroppingModeNtyEvent += operationContent.ClJudgeCroppingModeNtyEvent;
                // PC画面からの歪み補正モード
                client.ClPcMorModeNtyEvent += operationContent.ClPcMorModeNtyEvent;
                // 歪み補正補正指示
                client.ClDistortionCorrectionNtyEvent += operationContent.ClDistortionCorrectionNtyEvent;
                // 指定した短行と編集エリア表示
                client.ClMorRectEditPrevAreaModeNtyEvent += operationContent.ClMorRectEditPrevAreaModeNtyEvent;
                // 画像確定通知
                client.ClStateChangeNtyEvent += operationContent.ClStateChangeNtyEvent;
                // 動画書き出し
                client.ClDownloadNtyEvent += operationContent.ClDownloadNtyEvent;
                // 全面選択
                client.ClAreaSelectNtyEvent += operationContent.ClAreaSelectNtyEvent;
                // 画面クリア
                client.ClAreaClearNtyEvent += operationContent.ClAreaClearNtyEvent;
                // SD Stream無し通知
                client.ClSdStreamErrorNtyEvent += operationContent.ClSdStreamErrorNtyEvent;
                // シーケンス終了通知
                client.ClSequenceCloseNtyEvent += operationContent.ClSequenceCloseNtyEvent;
                // フォーカスエリア枚数切替保存要求通知
                client.ClChangeRaiseNumberOfAreaNtyEvent += operationContent.ClChangeRaiseNumberOfAreaNtyEvent;
                // 撮像情報取得指示
                client.ClGetEnhancementNtyEvent += operationContent.ClGetEnhancementNtyEvent;
                // 同一IP系統撮像判
                client.ClCamCtlJudgeImaegNtyEvent += operationContent.ClCamCtlJudgeImaegNtyEvent;
                // PingResp通知
                client.ClGetStatusNtyEvent += operationContent.ClGetStatusNtyEvent;
                // カメラプリセット補足
                client.ClPresetSuccessNtyEvent += operationContent.ClPresetSuccessNtyEvent;
                // カメラテキスト指示
                client.ClCamTextReqNtyEvent += operationContent.ClCamTextReqNtyEvent;
                // シーケンスタイマ起動
                client.ClSetSequenceTimerNtyEvent += operationContent.ClSetSequenceTimerNty;
                // 排他赤枠消去通知
                client.ClEndExclusionCtlEventNtyEvent += ExclusionControlManage.Instance.ExclusionControlDic[grupId].Event.EndExclusionCtlNty;
                // The three exclusion callbacks and the one on the line above index
                // ExclusionControlDic by grupId. These lookups are outside any try, so a group
                // with no entry there makes the constructor throw before any channel is opened and
                // before anything is registered in the static table.
                client.ClEndExclusionCtlGuiNtyEvent += ExclusionControlManage.Instance.ExclusionControlDic[grupId].Gui.EndExclusionCtlNty;
                client.ClEndExclusionCtlExternalNtyEvent += ExclusionControlManage.Instance.ExclusionControlDic[grupId].ExternalRemote.EndExclusionCtlNty;                              
                // 排他フラグ状態確認要求
                client.ClCheckExclusionControlNtyEvent += operationContent.ClCheckExclusionControlNty;
                #endregion

                // The outer try covers building and configuring the factory. The inner try covers
                // the remote calls. Both only log, so one bad URL is skipped and the remaining
                // URLs are still processed.
                try
                {
                    // A duplex factory takes the callback instance, so messages pushed by the
                    // server are dispatched to this client object and then to the handlers
                    // attached above.
                    var channel = new DuplexChannelFactory<IServer>(client);
                    // A default NetTcpBinding, so timeouts, message size limits and security are
                    // the binding's defaults. The URL therefore has to use the net.tcp scheme.
                    channel.Endpoint.Binding = new NetTcpBinding();
                    channel.Endpoint.Contract.ContractType = typeof(IServer);
                    // The address is set after the binding and contract. CreateChannel below reads
                    // all three, so they must be in place before it is called.
                    channel.Endpoint.Address = new EndpointAddress(url);

                    // Failures here come from creating the proxy or from the first remote call.
                    // Either way the URL is dropped: nothing is added to clientList or
                    // _channelList.
                    try
                    {
                        // サービス用インスタンス
                        IServer service = channel.CreateChannel();
                        // Called before the proxy is stored. A server that cannot be reached or
                        // that rejects Initialize never becomes a broadcast target.
                        service.Initialize();

                        // サービス用インスタンスのリスト
                        clientList.Add(service);
                        // Adding to both lists only after Initialize succeeds keeps their entries
                        // paired one to one.
                        _channelList.Add(channel);
                    }
                    catch (Exception ex)
                    {
                        // Logs the method name and group id with the exception message.
                        // Construction continues with the next URL.
                        APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + " GroupId = " + _grupId + " ex=" + ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    // Same logging as the inner handler, for failures while building the factory
                    // itself, such as an address string that EndpointAddress rejects.
                    APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + " GroupId = " + _grupId + " ex=" + ex.Message);
                }
            }

            // Registers the group even when no URL succeeded. This throws if grupId is already a
            // key, and then the worker below is never started.
            serciceDic.Add(grupId, clientList);

            // Created unsignalled, so whichever worker loop starts will wait until the first
            // SetAction or Close.
            _autoEvent = new AutoResetEvent(false);
            // The "QueueUncount" setting chooses how the worker finds out the queue is empty. The
            // first loop is used only when the key exists and its integer value is exactly 1; a
            // missing key or any other value selects the second loop.
            if (ConstantManager.Instance.CheckKey("QueueUncount") && ConstantManager.Instance.GetAsInt("QueueUncount") == 1)
            {
                // First worker mode: it dequeues without checking Count and treats the exception
                // as "queue empty". The loop runs on a pool thread for the whole life of the
                // instance.
                Task.Run
                (
                    () =>
                    {
                        // Re-checked once per action or once per wake-up. After Close clears the
                        // queue and signals, the next Dequeue fails, the wait returns at once
                        // because of that signal, and the loop then exits.
                        while (_mainFlag)
                        {
                            try
                            {
                                Action action;
                                // Dequeue on an empty Queue throws InvalidOperationException. That
                                // exception is the only way this mode reaches the wait in the
                                // catch below.
                                lock (_actionQueue)
                                {
                                    action = _actionQueue.Dequeue();
                                }
                                APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Uncount GroupId = " + _grupId + " ####### START #######");
                                // Count is read outside the lock, so the logged value can already
                                // be stale.
                                APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Uncount GroupId = " + _grupId + " action = " + action.Target + " Count = " + _actionQueue.Count);
                                // Each action runs on its own pool task, and this worker blocks
                                // until that task finishes. Actions therefore never overlap and
                                // finish in enqueue order. An exception thrown by the action comes
                                // back from Wait wrapped in AggregateException.
                                Task.Run(action).Wait();
                                APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Uncount GroupId = " + _grupId + " #######  END  #######");
                            }
                            catch (Exception)
                            {
                                // This handler catches both the empty-queue case and a failing
                                // action. After a failing action the loop also waits here, so any
                                // actions still queued run only after the next SetAction or Close
                                // signal.
                                APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Uncount GroupId = " + _grupId + " WaitOne");
                                // If SetAction signalled while the queue was being drained, the
                                // event is already set and this returns at once; the next Dequeue
                                // then finds the queue empty and waits again.
                                _autoEvent.WaitOne();
                            }
                        }
                    }
                );
            }
            else
            {
                // Second worker mode: it checks Count before waiting and before dequeuing, and
                // swallows any exception thrown by an action, so a failure never stalls the queue.
                Task.Run
                (
                    () =>
                    {
                        while (_mainFlag)
                        {
                            // Count is read without the lock here. A stale zero only causes one
                            // extra wait, which the pending signal from SetAction ends straight
                            // away.
                            if(_actionQueue.Count == 0)
                            {
                                APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Count GroupId = " + _grupId + " WaitOne");
                                // Returns on the next Set from SetAction or Close. The Count check
                                // below then decides whether there is work to do.
                                _autoEvent.WaitOne();
                            }

                            // After a wake-up from Close the queue has been cleared, so this is
                            // false and the loop goes back to check _mainFlag.
                            if (_actionQueue.Count > 0)
                            {
                                Action action;
                                lock (_actionQueue)
                                {
                                    // The check is repeated under the lock because the Count read
                                    // above was unlocked. If the queue emptied in between,
                                    // continue returns to the top of the while loop, which skips
                                    // the Dequeue.
                                    if (_actionQueue.Count == 0) continue;
                                    action = _actionQueue.Dequeue();
                                }
                                // Dequeue succeeded, so only the run itself is guarded. The empty
                                // catch discards failures of the action, including the
                                // AggregateException thrown by Wait.
                                try
                                {
                                    APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Count GroupId = " + _grupId + " ####### START #######");
                                    APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Count GroupId = " + _grupId + " action = " + action.Target + " Count = " + _actionQueue.Count);
                                    // Same blocking run as in the other mode: one action at a
                                    // time, in queue order.
                                    Task.Run(action).Wait();
                                    APLog.Print("WCF ", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " Count GroupId = " + _grupId + " #######  END  #######");
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// クライアントチャンネルクローズ処理
        /// </summary>
        public void Close()
        {
            // Cleared first so that the worker, once woken, leaves its loop instead of taking more
            // work.
            _mainFlag = false;
            // Actions still queued are dropped without running. An action the worker is already
            // running is not interrupted.
            lock (_actionQueue)
            {
                _actionQueue.Clear();
            }
            // Wakes a worker blocked on WaitOne so that it can see the cleared flag. This uses the
            // handle, so Close has to come before Dispose, which nulls the handle.
            _autoEvent.Set();
            // The list is initialised with the field and never set to null in this class, so this
            // check always passes here.
            if (_channelList != null)
            {
                foreach (var channel in _channelList)
                {
                    // Only Opened factories are closed. Faulted or already closed ones are left as
                    // they are and are still removed from the list below.
                    if (channel.State == CommunicationState.Opened)
                    {
                        try
                        {
                            // A failed graceful close is logged at TRACE together with the state
                            // the factory reached, and the loop goes on to the next factory.
                            channel.Close();
                        }
                        catch (Exception)
                        {
                            APLog.Print("WCF", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " GroupId = " + _grupId + " channel.State = " + channel.State);
                        }
                    }                  
                }
                // Emptying the list lets a second Close pass over it without touching any factory
                // again.
                _channelList.Clear();
            }             
            // Remove returns false without throwing when the key is missing, so a repeated Close
            // is harmless here. From this point every forwarding method fails the lookup and only
            // logs.
            serciceDic.Remove(_grupId);
        }

        /// <summary>
        /// Actionをキューに追加する。
        /// </summary>
        /// <param name="action"></param>
        public void SetAction(Action action)
        {
            // Queues an action for the worker loop and signals it. Actions queued after Close are
            // never run, because the worker has already left its loop.
            try
            {
                // Same lock as the worker's Dequeue and Close's Clear, so these three never
                // interleave on the Queue.
                lock (_actionQueue)
                {
                    _actionQueue.Enqueue(action);
                }
                // Frame 1 is the method that called SetAction, so the log line names who queued
                // the action.
                string method = new System.Diagnostics.StackFrame(1).GetMethod().Name;
                APLog.Print("WCF", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " GroupId = " + _grupId + " Queue Count = " + _actionQueue.Count + " Method = " + method + ", HashCode = " + action.GetHashCode());
                // Signalled after the enqueue, so the worker cannot wake up and find the new
                // action missing. After Dispose the handle is null, this throws, and the catch
                // below only logs, leaving the action queued.
                _autoEvent.Set();
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + " GroupId = " + _grupId + " ex=" + ex.Message);
            }
        }

        #region　制御
        /// <summary>
        /// 排他赤枠消去通知クローズ要求[ExclusionControl]
        /// </summary>
        public void EndExclusionCtlNty(CallControls callControl)
        {
            // Sends the end-of-exclusion notice that matches the calling side to every server in
            // the group. When the licence option list lacks OptionFunction.ExclusiveControl,
            // nothing is sent and nothing is logged.
            try
            {
                // Checked before any logging, so a disabled option leaves no trace in either log.
                if (!ConstantManager.OptionList.Contains(OptionFunction.ExclusiveControl)) return;

                // The three listed values share one logging path. For any other CallControls
                // value, START is not logged, no remote call is made, and only END is logged.
                switch (callControl)
                {
                    case CallControls.ExternalRemote:
                    case CallControls.GUI:
                    case CallControls.Event:

                        APLog.SeqArrowOpeToLiveIp($"★{callControl} ");
                        APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                        break;
                }

                // The same three values pick one of three remote methods for each server. The
                // first server that throws stops the loop, so later servers do not get the notice.
                foreach (IServer service in serciceDic[_grupId])
                {
                    switch(callControl)
                    {
                        case CallControls.ExternalRemote:
                            service.EndExclusionCtlExternalNty();
                            break;
                        case CallControls.GUI:
                            service.EndExclusionCtlGuiNty();
                            break;
                        case CallControls.Event:
                            service.EndExclusionCtlEventNty();
                            break;
                    }
                }
                // Reached also when callControl matched no case, so an END line alone means
                // nothing was sent.
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// Sends the close-context-menu notice to every server in the group. It does not call
        /// SeqArrowOpeToLiveIp, unlike most methods below, so this path adds only TRACE lines to
        /// the log.
        /// </summary>
        public void CloseContextMenuNty()
        {
            try
            {
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                foreach (IServer service in serciceDic[_grupId])
                {
                    // Proxies are called one after another in registration order. An exception
                    // from one proxy ends the loop in the catch below, so servers later in the
                    // list miss the notice.
                    service.SvCloseContextMenuEventNty();
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// Audio出力通知 (実行者 = サーバー)
        /// </summary>
        /// <param name="msgData"> 音声出力指示情報　</param>
        public void ExtractionAudioNty(SvExtractionAudioNtyData.AudioType type, string msgData)
        {
            // Forwards an audio instruction to every server in the group, with the text wrapped in
            // SvExtractionAudioNtyData.settingMode and the type passed separately.
            try
            {
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                // Indexing the static table throws KeyNotFoundException once Close has removed the
                // group; the catch below turns that into an ERROR log line.
                var serviceList = serciceDic[_grupId];
                // One data object is built and the same instance is passed to every proxy.
                var data = new SvExtractionAudioNtyData
                {
                    settingMode = msgData
                };
                foreach (IServer service in serviceList)
                {
                    service.SvExtractionAudioNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 切り出しエリア保存通知 (実行者 = IMAGE枠)
        /// </summary>
        /// <param name="type">切り出しエリアの種別</param>
        /// <param name="data">切り出し範囲情報</param>
        public void CroppingNty(SvCroppingNtyData.CroppingAreaType type, string data)
        {
            // Sends the cropping-area save notice, moving the work off any non-background thread
            // first. The actual sending is done by CroppingNtyNoBackgroundConversion.
            try
            {
                //UIスレッド対策
                if (System.Threading.Thread.CurrentThread.ThreadState != System.Threading.ThreadState.Background)
                {
                    // The state of a foreground or UI thread is not exactly Background, so the
                    // same call is posted to the thread pool and this invocation returns at once
                    // without waiting. Pool threads are background threads, so the re-posted call
                    // passes the check and does not post again.
                    Task.Run(() =>
                    {
                        CroppingNty(type, data);
                    });
                    // The caller gets no signal when the send has finished or whether it failed.
                    // Failures inside the posted task are logged by that task's own catch.
                    return;
                }

                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");


                // The inner method has its own START/END logging and try, so exceptions from the
                // send are logged there and never reach this catch.
                CroppingNtyNoBackgroundConversion(type, data);


                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// Sends the cropping notice on the calling thread with no thread check, for callers that
        /// are already on a background thread or that must know the send has finished before they
        /// continue.
        /// </summary>
        public void CroppingNtyNoBackgroundConversion(SvCroppingNtyData.CroppingAreaType type, string data)
        {
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");


                // Throws KeyNotFoundException after Close. The catch below logs it and nothing is
                // sent.
                var serviceList = serciceDic[_grupId];
                // The area string is passed through unparsed as msgdata, and the area type goes as
                // a separate argument next to it.
                var croppingNtyData = new SvCroppingNtyData
                {
                    msgdata = data
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCroppingNty(type, croppingNtyData);
                }


                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 音量設定通知 (実行者 = フォーカス枠/フルスクリーン枠/ポップアップ枠)
        /// </summary>
        /// <param name="volume">音量設定指示情報</param>
        public void VolumeNty(SvVolumeNtyData.VolumeType type, int volume)
        {
            // Forwards a volume value and its type to every server in the group. The int is not
            // checked for range on this side.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                // Only the volume goes in the data object; the type is passed to SvVolumeNty as a
                // separate argument.
                var data = new SvVolumeNtyData
                {
                    volume = volume
                };
                foreach (IServer service in serviceList)
                {
                    service.SvVolumeNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// プリセット連動予約通知 (実行者 = イベント枠)
        /// </summary>
        /// <param name="equipmentID">設備識別</param>
        /// <param name="cameraID">カメラ識別</param>
        /// <param name="cameraCh">カメラch</param>
        /// <param name="ptzPreset">カメラプリセット番号</param>
        public void PresetLinkageNty(int equipmentID, int cameraID, int cameraCh, int ptzPreset)
        {
            // Packs the four identifiers into one SvPresetLinkageNtyData and forwards it unchanged
            // to each server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvPresetLinkageNtyData
                {
                    equipmentID = equipmentID,
                    cameraID = cameraID,
                    cameraCh = cameraCh,
                    ptzPreset = ptzPreset
                };
                // Because the proxies are called one after another, a server that times out delays
                // every server after it in the list, and an exception skips them.
                foreach (IServer service in serviceList)
                {
                    service.SvPresetLinkageNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 選択カメラ設定通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="cameraID">カメラ識別</param>
        public void ChangeSelectAreaNty(int cameraID)
        {
            // Forwards the selected camera id to every server in the group in an
            // SvChangeSelectAreaNtyData.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var changeSelectAreaData = new SvChangeSelectAreaNtyData
                {
                    CameraID = cameraID
                };
                foreach (IServer service in serviceList)
                {
                    service.SvChangeSelectAreaNty(changeSelectAreaData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 歪み補正設定通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="decodeMode">歪み補正ON・OFF</param>
        public void ChangeFisheyeDecNty(FishEyeReceiveModeType decodeMode)
        {
            // Forwards the decode mode to every server in the group. The enum is cast to int for
            // the data object, so the receiving side gets the enum's underlying number, not its
            // name.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var decNtyData = new SvClearFisheyeDecNtyData
                {
                    decodeMode = (int)decodeMode
                };
                foreach (IServer service in serviceList)
                {
                    service.SvClearFisheyeDecNty(decNtyData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// フォーカスカメラ設定通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="cameraID">カメラ識別</param>
        public void SelectCamIdNty(int cameraID)
        {
            // Forwards the focus camera id to every server in the group in an
            // SvSelectCamIdNtyData.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                var selectCamIdData = new SvSelectCamIdNtyData
                {
                    cameraId = cameraID
                };
                foreach (IServer service in serciceList)
                {
                    service.SvSelectCamIdNty(selectCamIdData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// PC・MOR附値モード設定通知 (実行者 = 切出し枠)
        /// </summary>
        /// <param name="type">PC・MOR附値モード表示種別指示</param>
        /// <param name="morPcNtyData">PC・MOR附値モード表示指示、 表示エリア情報</param>
        public void MorPcNty(SvMorPcNtyData.MorPcType type, SvMorPcNtyData morPcNtyData)
        {
            // Forwards the caller's data object as received, together with the type, to every
            // server in the group. No copy is made, so every proxy is given the same instance.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                foreach (IServer service in serciceList)
                {
                    service.SvMorPcNty(type, morPcNtyData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// シーケンスタイマ起動要求通知 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="tabId">変更するシーケンスタブID</param>
        public void SetSequenceTimerNty(int tabId)
        {
            // Forwards the sequence tab id as a plain int to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                foreach (IServer service in serciceList)
                {
                    service.SvSetSequenceTimerNty(tabId);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 全面表示指示通知 (実行者 = InformationPanel、LiveMonitor_IP全画面枠（BTN_EXIT、BTN_SETTING、枠設定削除）
        /// </summary>
        /// <param name="flg">Trueの場合切り出し枠を表示する。Falseの場合切り出し枠を非表示にする。</param>
        public void AreaImageNty(bool flg)
        {
            // Forwards the show/hide flag as a plain bool to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                foreach (IServer service in serciceList)
                {
                    service.SvAreaImageNty(flg);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 全体自動連動要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">連動要求フラグ</param>
        public void StopAllAreaNty(int value)
        {
            // Single-argument overload: always sends isClose as false. Unlike the two-argument
            // overload, one failing server ends the loop, so the servers after it are not
            // notified.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvStopAllAreaNty(value, false);                      
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 全体自動連動要求通知 (実行者 = EventLogRecord、EventMatrix、Sequence)
        /// </summary>
        /// <param name="value">連動要求フラグ</param>
        public void StopAllAreaNty(int value, bool isClose)
        {
            // Two-argument overload: each server has its own try, so one failing server is logged
            // and the rest are still notified. The outer catch is left only for a failed table
            // lookup.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    try
                    {
                        // A failure logged here does not stop the loop. END is therefore logged
                        // even when every call in the loop failed.
                        service.SvStopAllAreaNty(value, isClose);
                    }
                    catch (Exception ex)
                    {
                        APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
                    }
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ライブ開始通知 (実行者 = EventLogRecord、EventMatrix、Sequence、Map)
        /// </summary>
        /// <param name="type">ライブ開始モード</param>
        /// <param name="areaMode">最大化出力枠</param>
        /// <param name="selectArea">選択出力枠</param>
        /// <param name="equipmentID">設備親番</param>
        /// <param name="cameraID">カメラ親番</param>
        /// <param name="alarmMessage">アラームメッセージ</param>
        public void LiveStartNty(SvLiveStartNtyData.LiveType type, int areaMode, int selectArea, int equipmentID, int cameraID, string alarmMessage)
        {
            // Packs the live-start parameters into one SvLiveStartNtyData and forwards it with the
            // live type to every server in the group. alarmMessage is sent as given, null
            // included.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvLiveStartNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    equipmentID = equipmentID,
                    cameraID = cameraID,
                    alarmMessage = alarmMessage
                };
                foreach (IServer service in serviceList)
                {
                    service.SvLiveStartNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// セレクタ状態設定通知 (実行者 = EventLogRecord、EventMatrix、Sequence、シーケンスのArrow。)
        /// </summary>
        /// <param name="type">ライブ開始モード</param>
        /// <param name="value">変更する値</param>
        public void ResetSelNty(SvResetSelNtyData.ResetType type, int value)
        {
            // Forwards the reset type with the value wrapped in SvResetSelNtyData to every server
            // in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];

                SvResetSelNtyData data = new SvResetSelNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvResetSelNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// PC・MOR附値モード設定要求通知 (実行者 = 切出し枠)
        /// </summary>
        public bool JudgePcMorModeReq()
        {
            // Returned when no server replies with result true, when the list is empty, and when
            // the lookup fails.
            bool result = false;
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");

                var serviceList = serciceDic[_grupId];
                // Each server is asked in turn, and every reply with result true overwrites the
                // answer, so the last such server in list order decides. Example: replies (true,
                // true), (false, false), (true, false) give false. If a server throws, the loop
                // stops and the value collected so far is returned.
                foreach (IServer service in serviceList)
                {
                    var res = service.SvJudgePcMorModeReq();
                    if (res.result == true)
                    {
                        result = res.judgePcMor;
                    }
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 歪み補正補正設定要求通知 (実行者 = 切出し枠)
        /// </summary>
        /// <param name="areaMode">最大化出力枠</param>
        /// <param name="selectArea">選択出力枠</param>
        public bool DistortionCorrectionReq(int areaMode, int selectArea)
        {
            // Same rule as the PC/MOR query: false unless a server replies with result true, and
            // the last such reply wins.
            var result = false;
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
               
                var serviceList = serciceDic[_grupId];
                var correctionReq = new SvDistortionCorrectionReqData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                // Example: with two servers replying (result true, getDisioration true) then
                // (result false, getDisioration false), the second reply is ignored because its
                // result is false, and the method returns true.
                foreach (IServer service in serviceList)
                {
                    var response = service.SvDistortionCorrectionReq(correctionReq);
                    if(response.result == true)
                    {
                        result = response.getDisioration;
                    }
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// エリア変更要求通知 (実行者 = 切出し枠)
        /// </summary>
        public void AreaChangeNty()
        {
            // Sends a parameterless area-change notice to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvAreaChangeNty();
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// グループ切り替え実行通知 (実行者 = フォーカス枠)
        /// </summary>
        /// <param name="seq">グループセレクタのSEQ番号</param>
        public void GroupChangeNty(int seq)
        {
            // Forwards the group selector sequence number to every server in the group in an
            // SvGroupChangeNtyData.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvGroupChangeNtyData {
                    groupSeq = seq
                };
                foreach(IServer service in serviceList)
                {
                    service.SvGroupChangeNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// シーケンス実行通知 (実行者 = シーケンスのArrow)
        /// </summary>
        /// <param name="type">Arrowボタン種別</param>
        /// <param name="seq">シーケンスのSEQ番号</param>
        public void SequenceNty(SvSequenceNtyData.SequenceType type, int seq)
        {
            // Forwards the sequence number and arrow type to every server. Here the data object
            // comes before the type in the remote call, the reverse of most methods in this class.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvSequenceNtyData
                {
                    SequenceSeq = seq
                };
                foreach (IServer service in serviceList)
                {
                    service.SvSequenceNty(data, type);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// モニタチェック表示指示通知 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="type">モニタチェック表示状況</param>
        /// <param name="value">現在の値</param>
        public void MoniCheckNty(SvMoniCheckNtyData.MoniCheckType type, int value)
        {
            // Forwards the monitor-check type and value to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvMoniCheckNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvMoniCheckNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 表示ステータス設定通知
        /// </summary>
        /// <param name="flg">表示ステータスを (true:表示, false:非表示)で設定します</param>
        public void CamDateChangeNty(bool flg)
        {
            // Forwards the show/hide flag as statusIndication to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamDateChangeNtyData
                {
                    statusIndication = flg
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamDateChangeNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 枠拡大通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">最大化状態フラグ</param>
        public void FullScreenNty(int value)
        {
            // Forwards the full-screen state value to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvFullScreenNty(value);
                }
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            // Placed after the try/catch, so END is logged even when the loop failed and the ERROR
            // line is already written. The methods above log END inside the try instead.
            APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
        }

        /// <summary>
        /// 映像Off開始要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">映像Off実施要求</param>
        /// <param name="value">映像Off実施状態</param>
        public void VideoOffNty(SvVideoOffNtyData.VideoOffType type, int value)
        {
            // Forwards the video-off type and value to every server. As in FullScreenNty, END is
            // logged after the catch and appears whether or not the loop failed.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvVideoOffNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvVideoOffNty(type, data);                    
                }
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
        }

        /// <summary>
        /// レイアウト通知 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="value">設定する枠の数</param>
        public void CamLayoutNty(int value)
        {
            // Forwards the layout value as a plain int to every server. END is logged outside the
            // try, so it appears on both success and failure.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                foreach (IServer service in serciceList)
                {
                    service.SvCamLayoutNty(value);
                }
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
        }

        /// <summary>
        /// 自動戻り通知 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="mode">最大化出力枠 </param>
        public void AlarmAutoRetNty(int monitaStateType, int mode)
        {
            // Builds the data object before the table lookup, so a missing group fails only after
            // that step. END is logged after the catch, whatever the outcome.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                // The parameter named mode fills areaMode, and monitaStateType is copied under the
                // same name.
                var data = new SvAlarmAutoRetNtyData
                {
                    areaMode = mode,
                    monitaStateType = monitaStateType
                };
                var serciceList = serciceDic[_grupId];
                foreach (IServer service in serciceList)
                {
                    service.SvAlarmAutoRetNty(data);
                }
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
        }
        
        /// <summary>
        /// 静止画書込み通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">印刷／履歴保存 実行状態</param>
        /// <param name="saveType">外部イベント識別項目</param>
        public void StillPictureNty(SvStillPictureNtyData.PicutureType type, int saveType)
        {
            // Forwards the picture type and saveType to every server. END is logged outside the
            // try, as in the methods just above.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                SvStillPictureNtyData data = new SvStillPictureNtyData
                {
                    saveType = saveType
                };
                foreach (IServer service in serviceList)
                {
                    service.SvStillPictureNty(type, data);
                }
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
        }

        /// <summary>
        /// ワイパー動作要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">ワイパー動作方法 </param>
        /// <param name="areaMode">最大化出力枠</param>
        /// <param name="selectArea">選択出力枠</param>
        /// <param name="wiperType">ワイパー動作方向</param>
        public void WiperNty(SvWiperNtyData.Type type, int areaMode, int selectArea, int wiperType)
        {
            // Packs the frame indices and wiper direction into one SvWiperNtyData and forwards it
            // with the wiper type to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvWiperNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    wiperType = wiperType
                };
                foreach (IServer service in serviceList)
                {
                    service.SvWiperNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ビデオクリア通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">設定値</param>
        public void VideoClearNty(int value)
        {
            // Forwards the clear value in an SvVideoClearNtyData to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvVideoClearNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvVideoClearNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// シース表示要求通知 (実行者 = InformationPanel、LiveMonitor_IP )
        /// </summary>
        /// <param name="visible">設定OK、戻ボタン表示Flag</param>
        public void AreaRefleshNty(bool visible)
        {
            // Forwards the visibility flag as a plain bool to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvAreaRefleshNty(visible);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// HDD領域確保処理中通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">Cancelまたは、領域確保中のダイアログのON・OFF</param>
        /// <param name="iptr">非ビットマップ</param>
        public void HddCommandNty(SvHddCommandNtyData.CommandType type, IntPtr iptr)
        {
            // Forwards the command type and the pointer to every server. The IntPtr is stored in
            // IParam as a raw number; this method does not read or free what it points to.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvHddCommandNtyData()
                {
                    IParam = iptr
                };
                foreach (IServer service in serviceList)
                {
                    service.SvHddCommandNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// カメラテキスト表示指示要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">テキスト表示(ON・OFF)</param>
        public void CamTextReq(int value)
        {
            // Forwards the text display value in an SvCamTextReqData to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamTextReqData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamTextReq(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 動画書出し中フラグ有効・無効設定要求通知 (実行者 =　Map) 
        /// </summary>
        /// <param name="flg">画像書出し中フラグ</param>
        /// <param name="chk">元画像フラグ</param>
        public void FlgDownloadNty(int flg, int chk)
        {
            // The two ints are copied as flgDlForm and CtlPnlChk and forwarded unchanged to every
            // server.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvFlgDownloadNtyData
                {
                    flgDlForm = flg,
                    CtlPnlChk = chk
                };
                foreach (IServer service in serviceList)
                {
                    service.SvFlgDownloadNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 時刻表示状態要求通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="value">時刻表示 (ON・OFF)</param>
        public void CamDateTimeReq(int value)
        {
            // Forwards the time display value in an SvCamDateTimeReqData to every server in the
            // group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamDateTimeReqData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamDateTimeReq(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// バックアップ要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">SDバックアップ</param>
        public void SdBackupNty(int value)
        {
            // Forwards the backup value in an SvSdBackupNtyData to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvSdBackupNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvSdBackupNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 音声状態有効・無効設定通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">音声設定 (On・Off)</param>
        public void SoundNty(SvSoundNtyData.SoundType type, int value)
        {
            // Forwards the sound type and value to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");

                var serviceList = serciceDic[_grupId];
                var data = new SvSoundNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvSoundNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 設備再起動×登録カメラ削除通知 (実行者 = SensorParticipate)
        /// </summary>
        /// <param name="equipmentId">カメラ設備親番</param>
        /// <param name="cameraId">登録カメラ親番</param>
        public void DelAndRestartNty(int equipmentId, int cameraId)
        {
            // Packs equipment and camera ids into an SvDelAndRestartNtyData and forwards it to
            // every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");

                var serviceList = serciceDic[_grupId];
                var data = new SvDelAndRestartNtyData
                {
                    cameraId = cameraId,
                    equipmentId = equipmentId
                };
                foreach (IServer service in serviceList)
                {
                    service.SvDelAndRestartNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// エリア情報削除通知 (実行者 = SensorParticipate)
        /// </summary>
        /// <param name="equipmentId">カメラ設備親番</param>
        /// <param name="cameraId">登録カメラ親番</param>
        public void DelAreaImageInfoNty(int equipmentId, int cameraId)
        {
            // Uses the same SvDelAndRestartNtyData type as DelAndRestartNty. Only the remote
            // method differs, SvDelAreaImageInfoNty, so the two notices carry identical fields.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");

                var serviceList = serciceDic[_grupId];
                var data = new SvDelAndRestartNtyData
                {
                    cameraId = cameraId,
                    equipmentId = equipmentId
                };
                foreach (IServer service in serviceList)
                {
                    service.SvDelAreaImageInfoNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 設備再起動×選択エリア表示再開通知 (実行者 = SensorParticipate)
        /// </summary>
        /// <param name="equipmentId">カメラ設備親番</param>
        /// <param name="cameraId">登録カメラ親番</param>
        public void RestartNogoodNty(int equipmentId, int cameraId)
        {
            // Packs equipment and camera ids into an SvRestartNogoodNtyData and forwards it to
            // every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvRestartNogoodNtyData
                {
                    cameraId = cameraId,
                    equipmentId = equipmentId
                };
                foreach (IServer service in serviceList)
                {
                    service.SvRestartNogoodNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// モニタリング×選択カメラ再起動通知 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="type">Livemonitor_IP→外連動要求</param>
        /// <param name="equipmentId">カメラ設備親番</param>
        /// <param name="cameraId">登録カメラ親番</param>
        public void MoniRestartNty(SvMoniRestartNtyData.RestartType type, int equipmentId, int cameraId)
        {
            // The ids go into the data object's capitalised fields and the restart type is passed
            // separately to every server.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                var data = new SvMoniRestartNtyData
                {
                    EquipmentId = equipmentId,
                    CameraId = cameraId
                };
                foreach (IServer service in serciceList)
                {
                    service.SvMoniRestartNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// アラーム外部連動要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">アラーム外部連動状態</param>
        public void AlarmLinkageNty(int value)
        {
            // Forwards the linkage value as a plain int to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                //異常検知時、外部接点連動をする。
                foreach (IServer service in serviceList)
                {
                    service.SvAlarmLinkageNty(value);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// Avmdチェック指示通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">Avmdチェック</param>
        public void AvmdCheckNty(SvAvmdCheckNtyData.AvmdType type, int value)
        {
            // Forwards the AVMD type and value to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvAvmdCheckNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvAvmdCheckNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }
        /// <summary>
        /// 顔追尾要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">追尾指示フラグ 0:ON / 1:OFF</param>
        public void FaceflameCheckNty(int value)
        {
            // Forwards the tracking flag in an SvFaceflameCheckNtyData to every server in the
            // group. The value is not checked against the two values the summary lists.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvFaceflameCheckNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvFaceflameCheckNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// EV扱モード指示通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">EV扱モード状態</param>
        public void EvmodeCheckNty(SvEvmodeCheckNtyData.EvmodeCheckType type, int value)
        {
            // Forwards the mode type and value to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvEvmodeCheckNtyData
                {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvEvmodeCheckNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 全体自動戻り要求通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="value">アラーム終了チェックボック</param>
        public void RestartAllAreaNty(int value)
        {
            // Forwards the value in an SvRestartAllAreaNtyData to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvRestartAllAreaNtyData {
                    val = value
                };
                foreach (IServer service in serviceList)
                {
                    service.SvRestartAllAreaNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// カメラ生存確認要求 (実行者 = SensorParticipate)
        /// </summary>
        /// <param name="type">設定種類</param>
        /// <param name="equipmentId">設備ID</param>
        public void HealthCheckNty(SvHealthCheckNtyData.HealthCheckSetType type, int equipmentId)
        {
            // Forwards the check type and equipment id to every server. The caller's equipmentId
            // fills the field named equipmentID.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvHealthCheckNtyData
                {
                    equipmentID = equipmentId
                };
                foreach (IServer service in serviceList)
                {
                    service.SvHealthCheckNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// EquipExclusionWarnChk。 (実行者 = SensorParticipate)
        /// </summary>
        public void EquipExclusionClearNty()
        {
            // Sends a parameterless exclusion-clear notice to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvEquipExclusionClearNty();
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 切り出し枠の切り出し表示消去通知 (実行者 = SensorParticipate)
        /// </summary>
        public void ImageAreaClearNty()
        {
            // Sends a parameterless image-area clear notice to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvImageAreaClearNty();
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// シー　状態処理指示要求通知 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="flg">シー　状態</param>
        public void SequenceStateNty(bool flg)
        {
            // Forwards the state flag as statusIndication to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvSequenceStateNtyData
                {
                    statusIndication = flg
                };
                foreach (IServer service in serviceList)
                {
                    service.SvSequenceStateNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ライブ暗号化キー設定通知 (実行者 = SensorParticipate)
        /// </summary>
        /// <param name="cameraId">カメラ識別</param>
        /// <param name="cipherKey">暗号キー文字列</param>
        /// <param name="selectArea">選択出力枠</param>
        public void SetCipherKeyNty(int cameraId, string cipherKey, int selectArea)
        {
            // Forwards the key string with camera id and frame to every server. The key is sent as
            // given and is not written to the log lines here.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvSetCipherKeyNtyData
                {
                    selectArea = selectArea,
                    cameraId = cameraId,
                    cipherKey = cipherKey
                };
                foreach (IServer service in serviceList)
                {
                    service.SvSetCipherKeyNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 画像属性情報表示通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="imageInfoDisplayNtyData">画像属性情報表示通知込みデータ (取得：TabItemOperationAreaPanelGetOnComm関数)</param>
        public void SetImageInfoDisplayNty(SvSetImageInfoDisplayNtyData imageInfoDisplayNtyData)
        {
            // Forwards the caller's data object as received to every server. The lookup is done
            // inside the foreach header, so a missing group throws before any call is made.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                foreach (IServer service in serciceDic[_grupId])
                {
                    service.SvSetImageInfoDisplayNty(imageInfoDisplayNtyData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 魚眼情報更新通知 (実行者 = SensorParticipate、 AlarmRecode)
        /// </summary>
        /// <param name="type">未設定</param>
        /// <param name="equipmentId">カメラ設備親番</param>
        /// <param name="cameraId">データベース登録カメラ親番</param>
        public void FisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType type, int equipmentId, int cameraId)
        {
            // Same thread rule as CroppingNty: a call from a non-background thread is re-posted to
            // the pool and returns at once, so the caller never sees the result or a failure.
            try
            {
                if (System.Threading.Thread.CurrentThread.ThreadState != System.Threading.ThreadState.Background)
                {
                    Task.Run(() =>
                    {
                        FisheyeCtlNty(type, equipmentId, cameraId);
                    });
                    return;
                }
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                // Runs only on the pool thread, or on a caller that was already background.
                // Exceptions there are logged by this method's own catch.
                var serviceList = serciceDic[_grupId];
                var data = new SvFisheyeCtlNtyData
                {
                    cameraID = cameraId ,
                    equipmentID = equipmentId
                };
                foreach (IServer service in serviceList)
                {
                    service.SvFisheyeCtlNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ASR500パンチルトRW終了通知 (実行者 = 切出し枠)
        /// </summary>
        public void ASR500PantiltCloseNty()
        {
            // Sends a parameterless pan-tilt close notice to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];

                foreach (IServer service in serviceList)
                {
                    service.SvASR500PantiltCloseNty();
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 生死確認要求通知131010 (実行者 = SensorParticipate)
        /// </summary>
        public int LifeCheckReq()
        {
            // Returned when the list is empty, when any server reports -1, and when any call
            // throws. Otherwise the last server's reply is returned.
            int value = -1;
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];

                // Example: replies 3 then 5 return 5; replies 3 then -1 return -1 at the second
                // server, and any servers after it are not asked. That early return also skips the
                // END log line.
                foreach (IServer service in serviceList)
                {
                    int temp = service.SvLifeCheckReq();
                    if (temp == -1)
                    {
                        return temp;
                    }
                    else
                    {
                        value = temp;
                    }
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch(System.TimeoutException ex)
            {
                // Timeouts are caught separately from other exceptions but handled the same way:
                // the result becomes -1 and the message is logged.
                value = -1;
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            catch (Exception ex)
            {
                value = -1;
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            return value;
        }

        /// <summary>
        /// エリア消去要求通知140424 (実行者 = ContextMenu)
        /// </summary>
        /// <param name="area">全面VAR:15 / 1区画VAR:1〜16</param>
        public void AreaClearNty(int area)
        {
            // Forwards the area number in an SvAreaClearNtyData to every server. The value is not
            // checked against the ranges in the summary.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                var data = new SvAreaClearNtyData
                {
                    area = area
                };
                foreach (IServer service in serciceList)
                {
                    service.SvAreaClearNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// エリア選択要求通知140425 (実行者 = LiveMonitor_IP)
        /// </summary>
        /// <param name="ipIdx">選択したカメラ表示エリア出力IPNo.</param>
        /// <param name="areaMode">最大化出力枠</param>
        /// <param name="selectArea">選択出力枠</param>
        public void AreaSelectNty(int ipIdx, int areaMode, int selectArea)
        {
            // ipIdx is copied as procIdx next to the two frame indices and forwarded to every
            // server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                var data = new SvAreaSelectNtyData
                {
                    procIdx = ipIdx,
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serciceList)
                {
                    service.SvAreaSelectNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// SD逆光補正装置通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamSuperdynamicNty(SvCamSuperdynamicNtyData.SuperdynamicType type, int areaMode, int selectArea)
        {
            // Forwards the type with output and selected frame indices to every server in the
            // group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamSuperdynamicNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamSuperdynamicNty(type, data);                    
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// AFBスピード通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="areaMode">出力枠 </param>
        /// <param name="selectArea">選択枠</param>
        public void CamAutoBackForcusNty(int areaMode, int selectArea)
        {
            // Forwards output and selected frame indices in an SvCamAutoBackForcusNtyData to every
            // server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamAutoBackForcusNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamAutoBackForcusNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 補正装置選択技内容通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        /// <param name="compensationValue">選択内容</param>
        public void CamCompensationNty(SvCamCompensationNtyData.CompensationType type, int areaMode, int selectArea, String compensationValue)
        {
            // Forwards type, frame indices and the selected value string to every server in the
            // group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceLsit = serciceDic[_grupId];
                var data = new SvCamCompensationNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    compensationValue = compensationValue
                };
                foreach (IServer service in serviceLsit)
                {
                    service.SvCamCompensationNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 連続再生要求通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="equipmentID">設備識別</param>
        /// <param name="playMode">再生モード指示</param>
        /// <param name="playSpeed">カメラ再生スピード指示</param>
        public void PlayContinueNty(int equipmentID, int playMode, int playSpeed)
        {
            // Packs equipment id, play mode and speed into an SvPlayContinueNtyData and forwards
            // it to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvPlayContinueNtyData
                {
                    equipmentID = equipmentID,
                    playMode = playMode,
                    playSpeed = playSpeed
                };
                foreach (IServer service in serviceList)
                {
                    service.SvPlayContinueNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// その他カメラプライバシーモード通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamPrivacyModeNty(SvCamPrivacyModeNtyData.PrivacyModeType type, int areaMode, int selectArea)
        {
            // Forwards the privacy type with frame indices to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamPrivacyModeNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamPrivacyModeNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// SDGE再生通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="equipmentID">設備識別</param>
        /// <param name="cameraCH">カメラch</param>
        /// <param name="cameraID">カメラ識別</param>
        /// <param name="searchTime">再生する年月日時刻</param>
        /// <param name="timeZone">再生年月日時刻のタイムゾーン</param>
        /// <param name="summertime">再生年月日時刻の夏時間情報</param>
        /// <param name="sdSearchStatus">再生年月日時刻の未使用項目</param>
        /// <param name="sdStream">再生ストリーム</param>
        /// <param name="sdDstType">再生年月日時刻の未使用項目</param>
        public void SdgeRecordingNty(int equipmentID, int cameraCH, int cameraID, DateTime searchTime, int timeZone, int summertime, int sdSearchStatus, int sdStream, int sdDstType)
        {
            // All nine arguments are copied field by field into an SvEdgeRecordingNtyData, sent
            // through the remote method SvEdgeRecordingNty, with timeZone stored in the
            // capitalised TimeZone field.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvEdgeRecordingNtyData
                {
                    equipmentID = equipmentID,
                    cameraCH = cameraCH,
                    cameraID = cameraID,
                    searchTime = searchTime,
                    TimeZone = timeZone, 
                    summertime = summertime,
                    sdSearchStatus = sdSearchStatus,
                    sdStream = sdStream,
                    sdDstType = sdDstType 
                };

                foreach (IServer service in serviceList)
                {
                    service.SvEdgeRecordingNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// エッジレコーディング装置制御通知 (実行者 = EventLogRecord、 AlarmRecode、SDGE)
        /// </summary>
        /// <param name="controlData">エッジレコーディング装置制御情報</param>
        public void EdgeRecordingCtlNty(SvEdgeRecordingCtlNtyData controlData)
        {
            // Forwards the caller's control data to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                // The object built here is replaced on the next line, so the caller's own instance
                // is what each proxy receives, not a copy.
                var data = new SvEdgeRecordingCtlNtyData();
                data = controlData;
                foreach (IServer service in serviceList)
                {
                    service.SvEdgeRecordingCtlNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// SD録画装置制御通知 (実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">LiveMonitor_IP設定有効・無効</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void SdRecordingCtlNty(SvSdRecordingCtlNtyData.SdRecordingType type, int areaMode, int selectArea)
        {
            // Forwards the recording type with frame indices to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvSdRecordingCtlNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvSdRecordingCtlNty(type, data);                   
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 可視化強調表示要求通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="type">設定有効無効種別</param>
        /// <param name="Edata">最大化エリアと設定有効無効</param>
        public void VisibleEnhancementNty(SvVisibleEnhancementNtyData.EnhancementType type, SvVisibleEnhancementNtyData Edata)
        {
            // No SeqArrowOpeToLiveIp call here, so only the TRACE lines mark this notice in the
            // log.
            try
            {
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                // As in EdgeRecordingCtlNty, this new object is replaced right away and the
                // caller's Edata instance is sent.
                var data = new SvVisibleEnhancementNtyData();
                data = Edata;
                foreach (IServer service in serviceList)
                {
                    service.SvVisibleEnhancementNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 画像送り要求通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="type">上記イベント名称</param>
        public void ImageSendNty(SvImageSendNtyData.SendType type)
        {
            // Forwards only the send type, with no data object, to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];                
                foreach (IServer service in serviceList)
                {
                    service.SvImageSendNty(type);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 終了通知140408 (実行者 = MainWindow)
        /// </summary>
        public void CloseNty()
        {
            // Sends a parameterless close notice to every server in the group. It does not close
            // the local channels; that is done by Close.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvCloseNty();
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 枠削除要求通知140428 (実行者 = MainWindow)
        /// </summary>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void AreaClearSearchNty(int areaMode, int selectArea)
        {
            // Forwards output and selected frame indices in an SvAreaClearSearchNtyData to every
            // server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serciceList = serciceDic[_grupId];
                var data = new SvAreaClearSearchNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serciceList)
                {
                    service.SvAreaClearSearchNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ライブアラーム実行通知
        /// </summary>
        /// <param name="areaMode">出力枠</param>
        /// <param name="dispScrNo">表示画面番号</param>
        /// <param name="equipmentID">設備識別</param>
        /// <param name="cameraID">カメラ識別</param>
        /// <param name="message">アラームメッセージ</param>
        /// <param name="mode">アラーム名称取得モード</param>
        public void LiveAlarmExecNty(int areaMode, int dispScrNo, int equipmentID, int cameraID, string message, int mode)
        {
            // The message is first rewritten by AlarmLinkageManager according to mode. If that
            // call throws, nothing is logged as START and nothing is sent.
            try
            {
                message = AlarmLinkageManager.Instance.GetFaceAlarmName(message, mode);
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                // The rewritten message, not the caller's original text, is the one forwarded to
                // every server.
                var data = new SvLiveAlarmExecNtyData
                {
                    areaMode = areaMode,
                    dispScrNo = dispScrNo,
                    equipmentID = equipmentID,
                    cameraID = cameraID,
                    message = message
                };
                foreach (IServer service in serviceList)
                {
                    service.SvLiveAlarmExecNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 画像情報通知
        /// </summary>
        /// <param name="infoData">画像情報</param>
        public void ImageInfoNty(SvImageInfoNtyData infoData)
        {
            // Forwards the caller's info object as received to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvImageInfoNty(infoData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ズーム通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamZoomNty(SvCamZoomNtyData.ZoomType type, int areaMode, int selectArea)
        {
            // Forwards the zoom type with frame indices to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamZoomNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamZoomNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// フォーカス通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamFocusNty(SvCamFocusNtyData.FocusType type, int areaMode, int selectArea)
        {
            // Forwards the focus type with frame indices to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamFocusNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamFocusNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// オートモード通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamAutoMoveNty(SvCamAutoMoveNtyData.MoveType type, int areaMode, int selectArea)
        {
            // Forwards the move type with frame indices to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamAutoMoveNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamAutoMoveNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 明るさ通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamLumiNty(SvCamLumiNtyData.LumiType type, int areaMode, int selectArea)
        {
            // Forwards the brightness type with frame indices to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamLumiNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamLumiNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// プリセット要求通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        /// <param name="presetId">プリセット番号</param>
        /// <param name="returnFlag">戻りフラグ</param>
        /// <param name="presetName">プリセット名称</param>
        public void CamPresetReq(SvCamPresetReqData.PresetType type, int areaMode, int selectArea, int presetId, bool returnFlag, string presetName)
        {
            // Packs frame indices, preset number, return flag and name into one SvCamPresetReqData
            // and forwards it with the type to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamPresetReqData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    presetId = presetId,
                    returnFlag = returnFlag,
                    presetName = presetName
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamPresetReq(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// AUX通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        /// <param name="auxtId">AUX番号</param>
        public void CamAuxNty(SvCamAuxNtyData.AuxType type, int areaMode, int selectArea, int auxtId)
        {
            // Forwards type, frame indices and the AUX number to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamAuxNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    auxtId = auxtId
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamAuxNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// カメラパンチルト通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        /// <param name="panTiltX">X座標</param>
        /// <param name="panTiltY">Y座標</param>
        public void CamPantiltNty(SvCamPantiltNtyData.PantiltPantiltType type, int areaMode, int selectArea, int panTiltX, int panTiltY)
        {
            // The two coordinate arguments become the data object's X and Y fields and go with the
            // type to every server.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamPantiltNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    X = panTiltX,
                    Y = panTiltY
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamPantiltNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 撮像判定要求
        /// </summary>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public SvJudgeImaegReqDataRes JudgeImaegReq(int areaMode, int selectArea)
        {
            // Null is returned when no server reports result true, when the list is empty, or when
            // a call throws; callers have to allow for null.
            SvJudgeImaegReqDataRes result = null;
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var judgeReq = new SvJudgeImaegReqData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                // The whole reply object of the last server with result true is returned, not a
                // single field. Earlier matching replies are overwritten.
                foreach (IServer service in serviceList)
                {
                    var response = service.SvJudgeImaegReq(judgeReq);
                    if (response.result == true)
                    {
                        result = response;
                    }
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 同一IP系統撮像判定通知
        /// </summary>
        /// <param name="type">実行種別</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        public void CamCtlJudgeImaegNty(ClCamCtlJudgeImaegNtyData.MethodType type, int areaMode, int selectArea)
        {
            // Takes a type from the client-side ClCamCtlJudgeImaegNtyData and passes it to the
            // server call together with a server-side data object.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCamCtlJudgeImaegNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCamCtlJudgeImaegNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// フォーカスエリア枚数切替通知
        /// </summary>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        /// <param name="callControl">呼出し元</param>
        public void ChangeRaiseNumberOfAreaNty(int areaMode, int selectArea, CallControls callControl)
        {
            // The caller identity travels inside the data object as callControl, next to the frame
            // indices, to every server.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvChangeRaiseNumberOfAreaData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    callControl = callControl
                };
                foreach (IServer service in serviceList)
                {
                    service.SvChangeRaiseNumberOfAreaNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// カメラテキスト通知
        /// </summary>
        /// <param name="text">テキスト</param>
        public void CamTextNty(string text)
        {
            // Forwards the text as a plain string to every server. The lookup is done in the
            // foreach header, as in SetImageInfoDisplayNty.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                foreach (IServer service in serciceDic[_grupId])
                {
                    service.SvCamTextNty(text);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 検索再生通知
        /// </summary>
        /// <param name="type">再生種別</param>
        /// <param name="data">検索再生情報</param>
        public void SearchPlayNty(SvSearchPlayNtyData.SearchPlayType type, SvSearchPlayNtyData data)
        {
            // Forwards the caller's type and data object as received to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                foreach (IServer service in serciceDic[_grupId])
                {
                    service.SvSearchPlayNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 再生時刻通知
        /// </summary>
        /// <param name="searchTime">再生する年月日時刻</param>
        /// <param name="timeZone">再生年月日時刻のタイムゾーン</param>
        /// <param name="summertime">再生年月日時刻の夏時間情報</param>
        public void PlayTimeNty(DateTime searchTime, int timeZone, int summertime)
        {
            // Packs time, time zone and summer-time values into an SvPlayTimeNtyData and forwards
            // it to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvPlayTimeNtyData
                {
                    searchTime = searchTime,
                    TimeZone = timeZone,
                    summertime = summertime
                };
                foreach (IServer service in serviceList)
                {
                    service.SvPlayTimeNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// マルチ再生通知
        /// </summary>
        /// <param name="multiData">マルチ再生情報</param>
        public void PlayMultiNty(SvPlayMultiNtyData multiData)
        {
            // Forwards the caller's multi-play object as received to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvPlayMultiNty(multiData);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ライブ接続・リトライ失敗時通知 (実行者 = SensorParticipate)
        /// </summary>
        /// <param name="equipmentID">設備識別</param>
        /// <param name="cameraID">カメラ識別</param>
        /// <param name="networkErrorInfo">メッセージ</param>
        public void StopAreaNty(int equipmentID, int cameraID, int networkErrorInfo, bool statusReset)
        {
            // Packs ids, error info and the reset flag into one SvStopAreaNtyData and forwards it
            // to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvStopAreaNtyData
                {
                    equipmentId = equipmentID,
                    cameraId = cameraID,
                    networkErrorInfo = networkErrorInfo,
                    statusReset = statusReset
                };
                foreach (IServer service in serviceList)
                {
                    service.SvStopAreaNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// パンチルト通知140501(実行者 = InformationPanel、LiveMonitor_IP)
        /// </summary>
        /// <param name="type">駆動方向の種類</param>
        /// <param name="areaMode">出力枠</param>
        /// <param name="selectArea">選択枠</param>
        /// <param name="pan">パン開始位置</param>
        /// <param name="tilt">チルト開始位置</param>
        /// <param name="zoom">ズーム開ー位置</param>
        /// <param name="direct">指示方向</param>
        public void CtrlerPantiltNty(SvCtrlerPantiltNtyData.PantiltType type, int areaMode, int selectArea, int pan, int tilt, int zoom, string direct)
        {
            // Packs frame indices, pan, tilt, zoom and the direction string into one
            // SvCtrlerPantiltNtyData and forwards it with the type to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvCtrlerPantiltNtyData
                {
                    areaMode = areaMode,
                    selectArea = selectArea,
                    pan = pan,
                    tilt = tilt,
                    zoom = zoom,
                    direct = direct
                };
                foreach (IServer service in serviceList)
                {
                    service.SvCtrlerPantiltNty(type, data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// ダイレクトの初回再生通知 (実行者 = InformationPanel、EventLogRecord)
        /// </summary>
        /// <param name="playFlags">ダクレトの初回再生flag</param>
        /// <param name="directStep">ダイレクトの初回再生の数</param>
        public void DirectFirstPlayNty(bool playFlags, int directStep)
        {
            // Forwards the flag and step count in an SvDirectFirstPlayNtyData to every server in
            // the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvDirectFirstPlayNtyData
                {
                    playFlags = playFlags,
                    directStep = directStep
                };
                foreach (IServer service in serviceList)
                {
                    service.SvDirectFirstPlayNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// フォーカスカメラ存在通知
        /// </summary>
        /// <param name="forcusCameraExistFlg">フォーカスカメラ存在flag</param>
        public void ForcusCamExistNty(bool forcusCameraExistFlg)
        {
            // Forwards the existence flag in an SvForcusCamExistNtyData to every server in the
            // group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                var data = new SvForcusCamExistNtyData()
                {
                    forcusCameraExistFlg = forcusCameraExistFlg
                };
                foreach (IServer service in serviceList)
                {
                    service.SvForcusCamExistNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// スナップショット以外の通知 (実行者 = EventLogRecord)
        /// </summary>
        public void SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType type)
        {
            // Forwards only the menu type, with no data object, to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvSetContextMenuNty(type);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// カメラ状態確認要求通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="data">カメラ状態確認要求通知込みデータ</param>
        public void GetStatusReq(SvGetStatusReqData data)
        {
            // The local name says Req but the remote call is SvGetStatusNty, and nothing is
            // returned. There is no SeqArrowOpeToLiveIp call on this path.
            try
            {
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvGetStatusNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// Alarm初期フレーム表示指示通知 (実行者 = InformationPanel、ライブIP)
        /// </summary>
        /// <param name="data">最大化エリアとエリア毎のフレーム表示</param>
        public void AlarmFrameNty(SvAlarmFrameNtyData data)
        {
            // Forwards the caller's frame data as received to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvAlarmFrameNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// Clear初期フレーム表示指示通知 (実行者 = InformationPanel、ライブIP)
        /// </summary>
        /// <param name="data">最大化エリアとエリア毎のフレーム表示</param>
        public void ClearFrameNty(SvClearFrameNtyData data)
        {
            // Forwards the caller's clear-frame data as received to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvClearFrameNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// シー画面モード通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="screenMode">画面状態</param>
        public void SetSeqModeNty(int screenMode)
        {
            // Forwards the screen mode as a plain int to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvSetSeqModeNty(screenMode);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 撮像情報取得指示通知
        /// </summary>
        /// <param name="data">撮像情報取得指示通知込みデータ</param>
        public void GetEnhancement(SvGetEnhancementNtyData data)
        {
            // Forwards the caller's data to every server. Like GetStatusReq, it logs only TRACE
            // lines and makes no SeqArrowOpeToLiveIp call.
            try
            {
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvGetEnhancementNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// スケール更新指示通知
        /// </summary>
        /// <param name="scale">変更後の撮像エリアのスケール</param>
        public void SetDisplayScaleNty(double scale)
        {
            // Forwards the scale as a plain double to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvSetDisplayScaleNty(scale);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// グループ起動通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="groupId">グループ親番</param>
        public void SetStartGroupNty(int groupId, CallControls callControl)
        {
            // Unlike the other forwarding methods, this one sends only to the first server in the
            // list: the break ends the loop after one call. With an empty list nothing is sent.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var data = new SvSetStartGroupNtyData { groupId = groupId, callControl = callControl };
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvSetStartGroupNty(data);
                    // Because of this break, servers after the first never receive the group start
                    // notice.
                    break;
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// シーケンス起動通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="sequenceId">シーケンス親番</param>
        public void SetStartSequenceNty(int sequenceId, CallControls callControl)
        {
            // Sends the sequence start to every server. The data object is filled by assignment
            // rather than an initializer, with the same effect.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var data = new SvSetStartSequenceNtyData();
                data.sequenceId = sequenceId;
                data.callControl= callControl;
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvSetStartSequenceNty(data);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// 音声停止要求通知 (実行者 = EventLogRecord)
        /// </summary>
        /// <param name="status">音声状態</param>
        public void AudioStopNty(SvAudioStopNtyData.AudioStatus status)
        {
            // Forwards the audio status value with no data object to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvAudioStopNty(status);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// メニューパネル表示通知 (実行者 = InformationPanel)
        /// </summary>
        /// <param name="open">表示状態</param>
        public void MenuPanelNty(bool open)
        {
            // Forwards the open flag as a plain bool to every server in the group.
            try
            {
                APLog.SeqArrowOpeToLiveIp(null);
                APLog.Print("WCF →\u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " START");
                var serviceList = serciceDic[_grupId];
                foreach (IServer service in serviceList)
                {
                    service.SvMenuPanelNty(open);
                }
                APLog.Print("WCF   \u3000", APLog.LogLevel.TRACE, MethodBase.GetCurrentMethod().Name + " END");
            }
            catch (Exception ex)
            {
                APLog.Print("WCF", APLog.LogLevel.ERROR, MethodBase.GetCurrentMethod().Name + ex.Message);
            }
        }

        /// <summary>
        /// IDisposable
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Releases only the wait handle. Channels, the worker loop and the static table entry
            // are released by Close, so Close is expected to run first; once the handle is null,
            // SetAction and Close fail on it.
            if (disposing && _autoEvent != null)
            {
                _autoEvent.Dispose();
                _autoEvent = null;
            }
        }

        /// <summary>
        /// IDisposable
        /// </summary>
        public void Dispose()
        {
            // There is no finalizer in the shown class, so SuppressFinalize just follows the
            // standard dispose pattern and has no further effect here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
