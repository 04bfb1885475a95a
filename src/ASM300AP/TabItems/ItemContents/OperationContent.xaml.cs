/*
 * Returns the screen to plain live operation when sequence monitoring starts. It sets the
 * controller's DisposeDataMode for the whole run, stops the display control timer, resets audio
 * and cropping notifications, and clears the last group ID. If a start sequence number is set, it
 * finds that sequence in the remote database list. On a match it resets fisheye driving, stops the
 * expiration timer, brings a playing image of equipment type 1 back to live, and reselects the
 * sequence in the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// OperationContent.xaml の相互作用ロジック
    /// </summary>
    public partial class OperationContent : Border, IDisposable
    {
        /// <summary>
        /// シーケンスの一時停止時間順を監視する
        /// </summary>
        private void StartMonitorSequence()
        {
            APLog.Print("OperationContent", APLog.LogLevel.Trace, "StartMonitorSequence()");

            // Cleared again just before returning, so every step in between runs with this flag
            // set.
            _cu950Control.cu950ControllerEventManager.DisposeDataMode = true;

            _displayControl.StopControlTimer();


            //音声ON
            LiveIPAssist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.SedHigh, "0");

            //切り出し情報通知
            LiveIPAssist.WcfCtl.CroppingNty(SvCroppingNtyData.CroppingAreaType.Cancel, "0");

            _commonData._lastGroupID = 0;

            //ダイアログ表示ポインタを押されたら鍵外し
            if (_commonData.cameraControlPanelPage == 2 || _commonData.cameraControlPanelPage == 3)
            {
                // Reuses the click handler with null sender and arguments, only when the panel
                // page is 2 or 3.
                commonControl.picMicReturn_MouseClick(null, null);
            }

            //　解除
            LiveIPAssist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.All, "");

            // A value of 0 skips the lookup, leaving only the resets above.
            if (_commonData._startSequenceSeq != 0)
            {
                Collection<SequenceListModel> sequenceList = null;

                // The list is filled through the ref argument before the loop walks it.
                ASDBRemoteObjectManager.Instance.ASDB.GetSequenceList(ref sequenceList);

                // The break after the first match means any later entries with the same
                // SequenceSeq are ignored.
                foreach (SequenceListModel m in sequenceList)
                {
                    if (_commonData._startSequenceSeq == m.SequenceSeq)
                    {
                        // 駆動状態を戻す
                        LiveIPAssist.WcfCtl.FisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType.DrivingSpeedType, 0, 0);

                        // 停止有効期限チェック対応
                        ((MasterWindow)Application.Current.MainWindow).ExpirationTimer.ExpirationStop();

                        // 停止画像の映像倍率が元に戻らなかった件
                        if (_commonData._areaInfo[_commonData._selectArea].imageInfo.equipmentType == 1)
                        {
                            // 停止画像だったら
                            if (_commonData.PlayState == PlayStateType.Play)
                            {
                                // The notification is built for the selected area with ctrlType
                                // and directStep both 0.
                                SvEdgeRecordingCtlNtyData data = new SvEdgeRecordingCtlNtyData();
                                data.areaNo = _commonData._selectArea;
                                data.ctrlType = 0;
                                data.directStep = 0;
                                LiveIPAssist.WcfCtl.EdgeRecordingCtlNty(data);   // 停止画像再生通知

                                // PlayState switches to Live only after the notification, and the
                                // display mode is then set to match.
                                _commonData.PlayState = PlayStateType.Live;
                                commonControl.SetDisplaySdPlayMode(SdSearchStatus.LiveSearch);
                            }
                        }

                        // シーケンスを選択する
                        AsmTreeViewModel m2 = GetSequenceTreeViewItem(SequenceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, _commonData._startSequenceSeq);

                        // With no matching tree item the selection is skipped, but the speed
                        // notification below is still sent.
                        if (m2 != null)
                        {
                            // Passes the view model as sender with null event arguments.
                            SequenceListBoxItem_PreviewMouseLeftButtonDown(m2, null);
                        }

                        LiveIPAssist.WcfCtl.FisheyeCtlNty(SvFisheyeCtlNtyData.FisheyeCtlDataType.SpeedType, 0, 0);

                        break;
                    }
                }
            }

            _cu950Control.cu950ControllerEventManager.DisposeDataMode = false;

            return;
        }
    }
}
