/*
 * Translates HTTP-command area positions and camera assignments into the display's area table.
 * ChangeAreaPsitionForASM30HttpCommand maps a 1-based position to a zero-based area index for the
 * current area mode. To do so it uses the two GetScreenCount overloads, which turn a plain screen
 * count plus mode into the layout code that GetAreaNo takes, and turn the code back into a count.
 * GetImageInfoFromHttpCommand resolves each commanded slot's camera and equipment through the ASDB
 * remote object and writes the results into the _areaInfo table held on the class. It then returns
 * one record per area, read back from that table. Two small helpers read a registry flag and send
 * an area-image notification over WCF.
 */
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.FW.HttpCommandLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    public partial class DisplayControl : WcfCall
    {
        /// <summary>
        /// Returns true with a zero-based area index in outAreaPosition, or false with -1 when the
        /// position is outside the range accepted for the current mode. Most modes look the index
        /// up in the layout's area-number array. The 64, 87 and 108 modes compute it arithmetically
        /// instead, and AREA_8X8 just subtracts one.
        /// </summary>
        public bool ChangeAreaPsitionForASM30HttpCommand(int inAreaPosition, out int outAreaPosition)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "LiveMainForm.ChangeAreaPsitionMuriyari() AreaPos=" + inAreaPosition.ToString("d"));
            // -1 is the failure marker that the final comparison tests, and each case overwrites
            // it only when the position is in range.
            outAreaPosition = -1;
            // The plain count derived from the mode is re-encoded as a layout code because
            // GetAreaNo expects that code rather than the raw count. For example, 4 with AREA_4_2
            // becomes 402.
            int screenCount = this.AreaModeToScreenCnt(this._owner._commonData._areaMode);
            screenCount = DisplayControl.GetScreenCount(screenCount, this._owner._commonData._areaMode);
            // areaNumbers[k] is the area index shown in layout slot k+1. It is fetched for every
            // mode, even though the AREA_1, 64, 87, 108 and 8X8 cases do not read it.
            int[] areaNumbers = this._G._screenComponent.GetAreaNo(screenCount);
            switch (this._owner._commonData._areaMode)
            {
                case AreaModeType.AREA_1:
                    // A single-area layout accepts only position 1, which maps to area 0.
                    if (inAreaPosition == 1)
                    {
                        outAreaPosition = inAreaPosition - 1;
                    }
                    break;
                case AreaModeType.AREA_4_1:
                case AreaModeType.AREA_4_2:
                case AreaModeType.AREA_4_3:
                case AreaModeType.AREA_4_4:
                case AreaModeType.AREA_4_1B_5:
                case AreaModeType.AREA_4_2B:
                case AreaModeType.AREA_4_3B:
                    // Positions are 1-based, so position 3 under AREA_4_2 returns areaNumbers[2].
                    if (inAreaPosition >= 1 && inAreaPosition <= 4)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_6_TATE:
                case AreaModeType.AREA_6_YOKO:
                case AreaModeType.AREA_6_1B_5:
                case AreaModeType.AREA_6_2B_3:
                    if (inAreaPosition >= 1 && inAreaPosition <= 6)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_9_YOKO:
                case AreaModeType.AREA_9_TATE:
                    if (inAreaPosition >= 1 && inAreaPosition <= 9)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_16:
                    if (inAreaPosition >= 1 && inAreaPosition <= 16)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_64:
                    // Positions 1-25 fill five rows of five, and each row adds a larger offset so
                    // that the result lands on an eight-wide grid, index = row*8 + column.
                    // Position 13 is row 2, column 2, so 13+5 = 18 = 2*8+2.
                    if (inAreaPosition >= 1 && inAreaPosition <= 5)
                    {
                        outAreaPosition = inAreaPosition - 1;
                    }
                    else if (inAreaPosition >= 6 && inAreaPosition <= 10)
                    {
                        outAreaPosition = inAreaPosition + 2;
                    }
                    else if (inAreaPosition >= 11 && inAreaPosition <= 15)
                    {
                        outAreaPosition = inAreaPosition + 5;
                    }
                    else if (inAreaPosition >= 16 && inAreaPosition <= 20)
                    {
                        outAreaPosition = inAreaPosition + 8;
                    }
                    else if (inAreaPosition >= 21 && inAreaPosition <= 25)
                    {
                        outAreaPosition = inAreaPosition + 11;
                    }
                    break;
                case AreaModeType.AREA_87:
                    // Six rows of six are placed on the same eight-wide grid, with each block's
                    // offset two more than the last. So 7 maps to 8, and 31 maps to 40, which is
                    // row 5, column 0.
                    if (inAreaPosition >= 1 && inAreaPosition <= 6)
                    {
                        outAreaPosition = inAreaPosition - 1;
                    }
                    else if (inAreaPosition >= 7 && inAreaPosition <= 12)
                    {
                        outAreaPosition = inAreaPosition + 1;
                    }
                    else if (inAreaPosition >= 13 && inAreaPosition <= 18)
                    {
                        outAreaPosition = inAreaPosition + 3;
                    }
                    else if (inAreaPosition >= 19 && inAreaPosition <= 24)
                    {
                        outAreaPosition = inAreaPosition + 5;
                    }
                    else if (inAreaPosition >= 25 && inAreaPosition <= 30)
                    {
                        outAreaPosition = inAreaPosition + 7;
                    }
                    else if (inAreaPosition >= 31 && inAreaPosition <= 36)
                    {
                        outAreaPosition = inAreaPosition + 9;
                    }
                    break;
                case AreaModeType.AREA_108:
                    // Seven rows of seven are placed on the eight-wide grid, with each block's
                    // offset one more than the last. So 8 maps to 8, and 43 maps to 48, which is
                    // row 6, column 0.
                    if (inAreaPosition >= 1 && inAreaPosition <= 7)
                    {
                        outAreaPosition = inAreaPosition - 1;
                    }
                    else if (inAreaPosition >= 8 && inAreaPosition <= 14)
                    {
                        outAreaPosition = inAreaPosition;
                    }
                    else if (inAreaPosition >= 15 && inAreaPosition <= 21)
                    {
                        outAreaPosition = inAreaPosition + 1;
                    }
                    else if (inAreaPosition >= 22 && inAreaPosition <= 28)
                    {
                        outAreaPosition = inAreaPosition + 2;
                    }
                    else if (inAreaPosition >= 29 && inAreaPosition <= 35)
                    {
                        outAreaPosition = inAreaPosition + 3;
                    }
                    else if (inAreaPosition >= 36 && inAreaPosition <= 42)
                    {
                        outAreaPosition = inAreaPosition + 4;
                    }
                    else if (inAreaPosition >= 43 && inAreaPosition <= 49)
                    {
                        outAreaPosition = inAreaPosition + 5;
                    }
                    break;
                case AreaModeType.AREA_8X8:
                    // There is no range check here. Every input is accepted except 0, whose result
                    // of -1 makes the method return false.
                    outAreaPosition = inAreaPosition - 1;
                    break;
                case AreaModeType.AREA_3_1B_2:
                case AreaModeType.AREA_3_2B:
                case AreaModeType.AREA_3_3B:
                    if (inAreaPosition >= 1 && inAreaPosition <= 3)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_7_TATE:
                case AreaModeType.AREA_7_YOKO:
                    if (inAreaPosition >= 1 && inAreaPosition <= 7)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_16_YOKO:
                    if (inAreaPosition >= 1 && inAreaPosition <= 10)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_13_YOKO:
                    if (inAreaPosition >= 1 && inAreaPosition <= 13)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_2_1B:
                case AreaModeType.AREA_2_VS:
                    if (inAreaPosition >= 1 && inAreaPosition <= 2)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                case AreaModeType.AREA_5_1B:
                    if (inAreaPosition >= 1 && inAreaPosition <= 5)
                    {
                        outAreaPosition = areaNumbers[inAreaPosition - 1];
                    }
                    break;
                default:
                    // Unlisted modes report area 0, which counts as success at the return below.
                    outAreaPosition = 0;
                    break;
            }
            return outAreaPosition != -1;
        }
        /// <summary>
        /// Builds the area table from an HTTP command in two passes and returns one
        /// ImageAreaInfoData per area, so the list has OperationContentData.AREA_COUNT entries in
        /// area order. The first pass resolves camera and equipment for each commanded slot. The
        /// second places each area into its layout slot and writes _areaInfo. For placed areas, the
        /// existing width, height and location are reused, not recomputed.
        /// </summary>
        public List<ImageAreaInfoData> GetImageInfoFromHttpCommand(HttpCommandEventArgs e)
        {
            List<ImageAreaInfoData> imageAreaInfos = new List<ImageAreaInfoData>();
            // There is one entry per commanded slot, indexed from 0, and the fields are assigned
            // in place below.
            ImageInfo[] imageInfos = new ImageInfo[e.ScreenCount];
            for (int i = 0; i < e.ScreenCount; ++i)
            {
                CameraModel inCameraInfo = null;
                int cameraInfoResult = -1;
                // On the ASM290 lineup, PosInfo is read by array index i. On other lineups it is
                // searched for the entry whose 1-based position equals i+1, and camera 0 is looked
                // up when none matches.
                if (ConstantManager.Lineup == ConstantManager.LineupValue.ASM290)
                {
                    cameraInfoResult = ASDBRemoteObjectManager.Instance.ASDB.GetControllerCameraInfo(e.PosInfo[i].camereNo, ref inCameraInfo);
                }
                else
                {
                    int camera = 0;
                    // The search stops at the first match, so if positions are duplicated the
                    // earliest entry wins.
                    foreach (PosInfo pos in e.PosInfo)
                    {
                        if (pos.position == i + 1)
                        {
                            camera = pos.camereNo;
                            break;
                        }
                    }
                    cameraInfoResult = ASDBRemoteObjectManager.Instance.ASDB.GetExternalCameraInfo(camera, ref inCameraInfo);
                }
                // A lookup result of 0 means the camera was found. Ids and names are copied only
                // when the logged-on user's partition enables the camera under
                // InEquipmentCameraOfEquipmentNarrowScope. Every other case leaves a zeroed entry
                // whose type is still "NW".
                if (cameraInfoResult == 0)
                {
                    if (FW.Account.PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(EnumCameraPartitionType.InEquipmentCameraOfEquipmentNarrowScope, inCameraInfo.CameraId))
                    {
                        EquipmentModel inEquipmentInfo = null;
                        // The equipment is fetched by the camera's own EquipmentId, so the
                        // equipment stored is the one the camera record points at.
                        ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(inCameraInfo.EquipmentId, ref inEquipmentInfo);
                        imageInfos[i].equipmentID = inEquipmentInfo.EquipmentId;
                        imageInfos[i].equipmentName = inEquipmentInfo.EquipmentName;
                        imageInfos[i].cameraID = inCameraInfo.CameraId;
                        imageInfos[i].cameraCH = inCameraInfo.ChannelId;
                        imageInfos[i].cameraName = inCameraInfo.CameraName;
                        imageInfos[i].type = "NW";
                    }
                    else
                    {
                        imageInfos[i].equipmentID = 0;
                        imageInfos[i].equipmentName = "";
                        imageInfos[i].cameraID = 0;
                        imageInfos[i].cameraCH = 0;
                        imageInfos[i].cameraName = "";
                        imageInfos[i].type = "NW";
                    }
                }
                else
                {
                    imageInfos[i].equipmentID = 0;
                    imageInfos[i].equipmentName = "";
                    imageInfos[i].cameraID = 0;
                    imageInfos[i].cameraCH = 0;
                    imageInfos[i].cameraName = "";
                    imageInfos[i].type = "NW";
                }
            }
            // Slot numbering here comes from a new ScreenComponent built from the registry's
            // maximum screen number and the command's JudgeScreenType. It is not the component
            // used by ChangeAreaPsitionForASM30HttpCommand.
            ScreenComponent screenComponent = new ScreenComponent(RegistryAssistant.Instance.OperationMaxScreenNumber);
            int[] areaNumbers = screenComponent.GetAreaNo(e.JudgeScreenType);
            for (int i = 0; i < OperationContentData.AREA_COUNT; ++i)
            {
                bool existCameraFlag = false;
                // fullAreaNoToGroupLayoutNo returns the layout slot that area i occupies, or -1
                // when it has none, and it sets existCameraFlag. That flag decides whether data
                // goes to _areaInfo[areaNumbers[slot]] or to _areaInfo[i].
                int layoutPosition = this.fullAreaNoToGroupLayoutNo(LayoutAssistant.GetScreenCount(e.ScreenCount), i, areaNumbers, out existCameraFlag);
                if (layoutPosition != -1)
                {
                    // The models are fetched again by the stored ids so that names, equipment type
                    // and camera details come from the database. A zero id skips its lookup and
                    // leaves the model as constructed.
                    EquipmentModel equipmentModel = new EquipmentModel();
                    CameraModel cameraModel = new CameraModel();
                    if (imageInfos[layoutPosition].equipmentID != 0)
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(imageInfos[layoutPosition].equipmentID, ref equipmentModel);
                    }
                    if (imageInfos[layoutPosition].cameraID != 0)
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(imageInfos[layoutPosition].cameraID, ref cameraModel);
                    }
                    if (existCameraFlag)
                    {
                        // Writing through areaNumbers puts a slot's data on the area index the
                        // layout assigns to that slot, which need not be i.
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.equipmentID = imageInfos[layoutPosition].equipmentID;
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.equipmentName = equipmentModel.EquipmentName;
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.equipmentType = equipmentModel.EquipmentType;
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.cameraID = imageInfos[layoutPosition].cameraID;
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.cameraCH = imageInfos[layoutPosition].cameraCH;
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.cameraName = cameraModel.CameraName;
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.type = "NW";
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.additionImageInfo.alarmMessage = "";
                        // getTarget starts at 0 and is replaced only when equipment is set and the
                        // camera lookup below returns 0.
                        this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.getTarget = 0;
                        if (imageInfos[layoutPosition].equipmentID == 0)
                        {
                            this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.iconType = "";
                        }
                        else
                        {
                            // The icon type is read from EquipmentManager per equipment id. The
                            // camera is then fetched once more by the id just stored, to take its
                            // GetTarget.
                            this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.iconType = EquipmentManager.Instance.GetInfo(imageInfos[layoutPosition].equipmentID, "IconType");
                            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.cameraID, ref cameraModel) == 0)
                            {
                                this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.getTarget = cameraModel.GetTarget;
                            }
                        }
                    }
                    else
                    {
                        // These are the same field writes as above, but aimed at area i itself.
                        this._G._areaInfo[i].imageInfo.equipmentID = imageInfos[layoutPosition].equipmentID;
                        this._G._areaInfo[i].imageInfo.equipmentName = equipmentModel.EquipmentName;
                        this._G._areaInfo[i].imageInfo.equipmentType = equipmentModel.EquipmentType;
                        this._G._areaInfo[i].imageInfo.cameraID = imageInfos[layoutPosition].cameraID;
                        this._G._areaInfo[i].imageInfo.cameraCH = imageInfos[layoutPosition].cameraCH;
                        this._G._areaInfo[i].imageInfo.cameraName = cameraModel.CameraName;
                        this._G._areaInfo[i].imageInfo.type = "NW";
                        this._G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                        this._G._areaInfo[i].imageInfo.getTarget = 0;
                        if (imageInfos[layoutPosition].equipmentID == 0)
                        {
                            this._G._areaInfo[i].imageInfo.iconType = "";
                        }
                        else
                        {
                            this._G._areaInfo[i].imageInfo.iconType = EquipmentManager.Instance.GetInfo(imageInfos[layoutPosition].equipmentID, "IconType");
                            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(this._G._areaInfo[i].imageInfo.cameraID, ref cameraModel) == 0)
                            {
                                this._G._areaInfo[i].imageInfo.getTarget = cameraModel.GetTarget;
                            }
                        }
                    }
                }
                else
                {
                    // An area with no layout slot is cleared completely, including its size and
                    // position, so it appears with zero extent in the returned list.
                    this._G._areaInfo[i].width = 0;
                    this._G._areaInfo[i].height = 0;
                    this._G._areaInfo[i].locationX = 0;
                    this._G._areaInfo[i].locationY = 0;
                    this._G._areaInfo[i].imageInfo.equipmentID = 0;
                    this._G._areaInfo[i].imageInfo.equipmentName = "";
                    this._G._areaInfo[i].imageInfo.equipmentType = 0;
                    this._G._areaInfo[i].imageInfo.cameraID = 0;
                    this._G._areaInfo[i].imageInfo.cameraCH = 0;
                    this._G._areaInfo[i].imageInfo.cameraName = "";
                    this._G._areaInfo[i].imageInfo.type = "";
                    this._G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = "";
                    this._G._areaInfo[i].imageInfo.iconType = "";
                    this._G._areaInfo[i].imageInfo.getTarget = 0;
                }
                // Each area yields one record, copied from the _areaInfo entry chosen by the same
                // flag as above. Names and icon type are not carried into it.
                ImageAreaInfoData imageAreaInfoData = new ImageAreaInfoData();
                if (!existCameraFlag)
                {
                    imageAreaInfoData.width = this._G._areaInfo[i].width;
                    imageAreaInfoData.height = this._G._areaInfo[i].height;
                    imageAreaInfoData.locationX = this._G._areaInfo[i].locationX;
                    imageAreaInfoData.locationY = this._G._areaInfo[i].locationY;
                    imageAreaInfoData.equipmentID = this._G._areaInfo[i].imageInfo.equipmentID;
                    imageAreaInfoData.cameraID = this._G._areaInfo[i].imageInfo.cameraID;
                    imageAreaInfoData.cameraCH = this._G._areaInfo[i].imageInfo.cameraCH;
                    imageAreaInfoData.getTarget = this._G._areaInfo[i].imageInfo.getTarget;
                    imageAreaInfoData.type = this._G._areaInfo[i].imageInfo.type;
                    imageAreaInfoData.alarmMessage = this._G._areaInfo[i].imageInfo.additionImageInfo.alarmMessage;
                    imageAreaInfos.Add(imageAreaInfoData);
                }
                else
                {
                    // This reads back the redirected entry, so the record at list position i
                    // carries the data of area areaNumbers[slot].
                    imageAreaInfoData.width = this._G._areaInfo[areaNumbers[layoutPosition]].width;
                    imageAreaInfoData.height = this._G._areaInfo[areaNumbers[layoutPosition]].height;
                    imageAreaInfoData.locationX = this._G._areaInfo[areaNumbers[layoutPosition]].locationX;
                    imageAreaInfoData.locationY = this._G._areaInfo[areaNumbers[layoutPosition]].locationY;
                    imageAreaInfoData.equipmentID = this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.equipmentID;
                    imageAreaInfoData.cameraID = this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.cameraID;
                    imageAreaInfoData.cameraCH = this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.cameraCH;
                    imageAreaInfoData.getTarget = this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.getTarget;
                    imageAreaInfoData.type = this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.type;
                    imageAreaInfoData.alarmMessage = this._G._areaInfo[areaNumbers[layoutPosition]].imageInfo.additionImageInfo.alarmMessage;
                    imageAreaInfos.Add(imageAreaInfoData);
                }
            }
            return imageAreaInfos;
        }

        /// <summary>
        /// Returns true when the ASM300_Setting registry value CameraSelectDisplay equals 0.
        /// </summary>
        private bool GetCameraSelectDisplay()
        {
            return RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "CameraSelectDisplay") == 0;
        }

        /// <summary>
        /// Reverses the encoding of the two-argument overload. 201-202 give 2, 301-303 give 3,
        /// 401-406 give 4, 601 and 603 give 6, and 701 gives 7. Any value not listed, including
        /// plain counts such as 9, is returned unchanged.
        /// </summary>
        public static int GetScreenCount(int screenCount)
        {
            int result = screenCount;
            // The value is split into three ranges so that each switch handles only its own codes,
            // and anything unmatched falls through to the final return.
            if (screenCount <= 303)
            {
                switch (screenCount)
                {
                    case 201:
                    case 202:
                        result = 2;
                        return result;
                    // 203 breaks out of the switch without a match and is returned as is.
                    case 203:
                        break;
                    default:
                        switch (screenCount)
                        {
                            case 301:
                            case 302:
                            case 303:
                                result = 3;
                                return result;
                        }
                        break;
                }
            }
            else if (screenCount <= 601)
            {
                switch (screenCount)
                {
                    case 401:
                    case 402:
                    case 403:
                    case 404:
                    case 405:
                    case 406:
                        result = 4;
                        return result;
                    default:
                        if (screenCount == 601)
                        {
                            result = 6;
                            return result;
                        }
                        break;
                }
            }
            else
            {
                switch (screenCount)
                {
                    case 603:
                        result = 6;
                        return result;
                    default:
                        if (screenCount == 701)
                        {
                            result = 7;
                            return result;
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Encodes a plain screen count and area mode as the layout code used by
        /// ScreenComponent.GetAreaNo. For example, 3 with AREA_3_2B gives 302 and 9 with
        /// AREA_9_TATE gives 999. By contrast, 4 with AREA_4_1B_5 and 9 with AREA_9_YOKO stay at
        /// their plain count. A count or mode not listed returns the count unchanged.
        /// </summary>
        public static int GetScreenCount(int screenCount, AreaModeType areaModeIP)
        {
            int result = screenCount;
            if (screenCount == 2)
            {
                if (areaModeIP == AreaModeType.AREA_2_1B)
                {
                    result = 201;
                }
                else if (areaModeIP == AreaModeType.AREA_2_VS)
                {
                    result = 202;
                }
            }
            else if (screenCount == 3)
            {
                if (areaModeIP == AreaModeType.AREA_3_1B_2)
                {
                    result = 301;
                }
                else if (areaModeIP == AreaModeType.AREA_3_2B)
                {
                    result = 302;
                }
                else if (areaModeIP == AreaModeType.AREA_3_3B)
                {
                    result = 303;
                }
            }
            else if (screenCount == 4)
            {
                if (areaModeIP == AreaModeType.AREA_4_1B_5)
                {
                    result = 4;
                }
                else if (areaModeIP == AreaModeType.AREA_4_1)
                {
                    result = 401;
                }
                else if (areaModeIP == AreaModeType.AREA_4_2)
                {
                    result = 402;
                }
                else if (areaModeIP == AreaModeType.AREA_4_3)
                {
                    result = 403;
                }
                else if (areaModeIP == AreaModeType.AREA_4_4)
                {
                    result = 404;
                }
                else if (areaModeIP == AreaModeType.AREA_4_2B)
                {
                    result = 405;
                }
                else if (areaModeIP == AreaModeType.AREA_4_3B)
                {
                    result = 406;
                }
            }
            else if (screenCount == 6)
            {
                // These are separate ifs rather than else-ifs, but the three modes are distinct
                // values, so at most one matches.
                if (areaModeIP == AreaModeType.AREA_6_TATE)
                {
                    result = 601;
                }
                if (areaModeIP == AreaModeType.AREA_6_YOKO)
                {
                    result = 602;
                }
                if (areaModeIP == AreaModeType.AREA_6_1B_5)
                {
                    result = 603;
                }
            }
            else if (screenCount == 7)
            {
                if (areaModeIP == AreaModeType.AREA_7_YOKO)
                {
                    result = 701;
                }
            }
            else if (screenCount == 9)
            {
                if (areaModeIP == AreaModeType.AREA_9_YOKO)
                {
                    result = 9;
                }
                if (areaModeIP == AreaModeType.AREA_9_TATE)
                {
                    result = 999;
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the area-image notification with true through the WCF controller held by
        /// LiveIP_Assist.
        /// </summary>
        private void NotifyAreaImage()
        {
            this.LiveIP_Assist.WcfCtl.AreaImageNty(true);
        }
    }
}
