/*
 * Fetches device information for a list of equipment setting entries through a background catalog
 * lookup while a modal progress window is shown. When the worker completes, it reconciles the
 * fetched data with the entries and decides which devices may be registered. The completion
 * handler checks for replaced devices, offers to adopt fetched camera names, copies fetched models
 * onto entries by MAC address, and applies fixed demo caps or licence caps; in save mode it then
 * writes the allowed devices to the database through EquipmentSave. EquipmentSettingSave is a
 * second entry point that saves an already prepared list after confirmation prompts, and
 * ConnectionCompleted turns each per-device lookup result into the Result text, colours and dialog
 * fields that later steps read. SetEquipmentInfo must run before the completion handler, since the
 * window, save flag and both entry lists are kept in fields that the handler and the progress
 * callback share.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Clase para cargar elementos físicos en el Dispositivo setting.
    /// </summary>
    public class SetupSettingInnerGetInfo
    {
        #region fields

        /// <summary>
        /// Progreso.
        /// </summary>
        private EquipmentProgressView _progress;

        ///<summary>
        ///Ventana. 
        /// </summary>
        private Window _window;

        /// <summary>
        /// Registrada.
        /// </summary>
        private bool _isSave;

        /// <summary>
        /// Tasa de máxima grabación.
        /// </summary>
        private int _LicenceRecorderMax;

        /// <summary>
        /// Número máximo de cámaras reales
        /// </summary>
        private int _LicenceCameraMax;

        /// <summary>
        /// Número máximo de codificadores
        /// </summary>
        private int _LicenceEncoderMax;

        /// <summary>
        /// Número máximo de micrófonos
        /// </summary>
        private int _LicenceMicMax;

        /// <summary>
        /// El número total de dispositivos objetivo
        /// </summary>
        private int _totalDeviceCount;

        /// <summary>
        /// Número de dispositivos procesados
        /// </summary>
        private int _deviceCount;

        #endregion

        #region 委譲

        /// <summary>
        /// Cuando se complete el proceso, visualice un mensaje si es necesario.
        /// </summary>
        public delegate void delegateNoticeCompletedGetInfo();

        /// <summary>
        /// Cuando se complete el proceso, visualice un mensaje si es necesario.
        /// </summary>
        private delegateNoticeCompletedGetInfo _delegateNoticeCompletedGetInfo;

        /// <summary>
        /// Optional callback raised near the end of bw_RunWorkerCompleted in both modes. It is
        /// skipped when the fetched list is null or when the user cancels the save confirmation,
        /// and a null value means nobody is notified.
        /// </summary>
        public delegateNoticeCompletedGetInfo DelegateNoticeCompletedGetInfo
        {
            get { return _delegateNoticeCompletedGetInfo; }
            set { _delegateNoticeCompletedGetInfo = value; }
        }

        #endregion

        #region メッセージ

        /// <summary>
        /// Optimizando los parámetros de búsqueda
        /// </summary>
        private readonly string GET_EQUIPMENT_INFO_SAVE_MESSAGE = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0001;

        /// <summary>
        ///Obteniendo información de dispositivo ...
        /// </summary>
        private readonly string GET_EQUIPMENT_INFO_GETINFO_MESSAGE = SettingMessageResource.SETUP_SETTING_INNER_ADD_DEVICE_0023;

        #endregion

        /// <summary>
        /// Instancia del catálogo de uso de EquipmentCatalogListSetting.
        /// </summary>
        private readonly EquipmentCatalogListSetting _eqCatalogListSetteing = new EquipmentCatalogListSetting();

        /// <summary>
        /// Datos de información del dispositivo.
        /// </summary>
        private List<EquipmentSettingDataModel> _eqSettingInfoList = new List<EquipmentSettingDataModel>();

        /// <summary>
        /// Clave para la obtención de información / búsqueda.
        /// </summary>
        private List<EquipmentSettingDataModel> _eqCtSearchParamList = new List<EquipmentSettingDataModel>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public SetupSettingInnerGetInfo()
        {
            // Each licence maximum starts from a configured constant. These four values are only
            // used by the commercial branch of the completion handler; the demo branch uses fixed
            // caps instead.
            _LicenceRecorderMax =
                ConstantManager.Instance.GetAsInt("MaxRecorder");
            _LicenceCameraMax =
                ConstantManager.Instance.GetAsInt("MaxIndependenceCamera");
            _LicenceEncoderMax =
                ConstantManager.Instance.GetAsInt("MaxIndependenceEncoder");
            _LicenceMicMax =
                ConstantManager.Instance.GetAsInt("MaxIndependenceNetworkMic");

            // The four maxima are passed by ref, so the licence key manager can replace the
            // configured defaults with counts from the registered key options. Whatever values
            // remain after this call are what the commercial limit check applies.
            LicenceKeyManage.Instance.GetOptionInfoCountFromRegistKeyInfoOptionList(ref _LicenceRecorderMax,
                ref _LicenceCameraMax, ref _LicenceEncoderMax, ref _LicenceMicMax);
        }

        #region プロパティ

        /// <summary>
        /// Obtener  _eq CT SearchParamList.
        /// </summary>
        public List<EquipmentSettingDataModel> EqCtSearchParamList
        {
            // Returns the live list rather than a copy. The completion handler empties it when it
            // finishes, so a caller reading it after the dialog closes sees no entries.
            get { return this._eqCtSearchParamList; }
        }

        #endregion

        #region 機器情報取得

        /// <summary>
        /// Obtenga la información del dispositivo.
        /// </summary>
        /// <param name="eqModelList">Lista de dispositivos.</param>
        /// <param name="targetWindow">Ventana.</param>
        /// <param name="isSave">Registrada.</param>
        /// <param name="checkRecorder">Grabador de comprobación o no.</param>
        public void SetEquipmentInfo(List<EquipmentSettingDataModel> eqModelList, Window targetWindow, bool isSave, bool checkRecorder)
        {
            // The window, save flag and caller's list are stored in fields because
            // bw_RunWorkerCompleted reads them later. _eqSettingInfoList holds the caller's own
            // list instance, so the merge and limit steps change objects the caller still sees.
            _window = targetWindow;
            _isSave = isSave;
            _eqSettingInfoList = eqModelList;
            // Entries are appended to the search list that is handed to the catalog lookup and
            // cleared afterwards. The list is not emptied here, so this relies on the previous
            // run's completion handler having cleared it.
            foreach (EquipmentSettingDataModel eqModel in eqModelList)
            {
                _eqCtSearchParamList.Add(eqModel);
            }
            //Obteniendo información del dispositivo (Equymentcatalogistsetting.GetEquipmentCatalogListSetting)
            BackgroundWorker bw = new BackgroundWorker();
            // Only progress and completion are handled in this class. The worker object itself is
            // passed to the catalog lookup below, and both handlers work on this class's fields.
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            // The total is the denominator of the "done/total" progress text shown in save mode.
            // _deviceCount is reset so that a new run starts counting from zero.
            _totalDeviceCount = _eqCtSearchParamList.Count;
            _deviceCount = 0;
            // The progress window is owned by and centred on the target window. ProgressCanceled
            // is passed as its cancel callback and records the cancellation on the catalog lookup
            // object.
            _progress = new EquipmentProgressView(Visibility.Visible,
                ProgressCanceled)
            {
                Owner = _window,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            _progress.ProgressChange(0);
            // Save mode shows the message followed by a counter: with three entries the text ends
            // in "0/3", and bw_ProgressChanged advances it. Fetch-only mode shows a fixed message
            // with no counter.
            if (_isSave)
            {
                _progress.ProgressStringChange(GET_EQUIPMENT_INFO_SAVE_MESSAGE + 0 + @"/" + _totalDeviceCount);
            }
            else
            {
                _progress.ProgressStringChange(GET_EQUIPMENT_INFO_GETINFO_MESSAGE);
            }
            // The lookup receives the worker, the search list, EditType.NEW and
            // ConnectionCompleted as the per-device result callback, so each entry's Result and
            // dialog fields can be filled there. The completion handler later reads those fields.
            this._eqCatalogListSetteing.GetEquipmentCatalogListSettingForSetup(bw, _eqCtSearchParamList, EquipmentCatalogSetting.EditType.NEW,
                ConnectionCompleted, _isSave, checkRecorder);
            // ShowDialog blocks this method until the progress window closes. The completion
            // handler closes it if it is still visible, so SetEquipmentInfo returns only after the
            // dialog is gone.
            _progress.ShowDialog();
        }

        /// <summary>
        /// El bloqueo de interrupción es interrumpido.
        /// </summary>
        private void ProgressCanceled()
        {
            // This only sets a flag on the catalog lookup object. It does not close the progress
            // window or touch the worker itself.
            _eqCatalogListSetteing.IsProgressCanceled = true;
        }

        /// <summary>
        /// Ha sido completado.
        /// </summary>
        /// <param name="sender">Objeto de llamada de origen.</param>
        /// <param name="e">Evento.</param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Nivel máximo.
            int recorderMax = 0;
            //Nivel máximo.
            int cameraMax = 0;
            //Nivel máximo.
            int encoderMax = 0;
            //Nivel máximo.
            int micMax = 0;
            // Set when a device replacement was declined or a registered recorder exceeds the demo
            // camera cap. It only matters on the path with no new devices, where it suppresses the
            // summary dialog.
            bool isErrorExist = false;
            //Datos de información del dispositivo (se supone que el número de elementos es igual a la dirección IP * puerto http máximo).
            List<EquipmentSettingDataInfo> getEqInfoList = _eqCatalogListSetteing.EqSettingInfoList;
            var equipmentList = new Collection<EquipmentModel>();

            // The full list of equipment already in the database feeds the demo channel count and
            // both limit checks below.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentList);

            //Cerrar
            if (_progress.IsVisible)
            {
                // Closing the progress window ends the ShowDialog call in SetEquipmentInfo and
                // lets the prompts below be shown over _window.
                _progress.Close();
            }

            // A null fetched list skips every step below, including the notification callback;
            // only the final clearing of the search list runs.
            if (getEqInfoList != null)
            {
                //Confirme que el dispositivo se haya desplazado.
                if (CheckEequipmentReplacement(getEqInfoList))
                {
                    //Me salí porque hubo un reemplazo de dispositivo.
                    getEqInfoList.Clear();
                    // When CheckEequipmentReplacement reports that the user declined a
                    // replacement, the fetched list is emptied. The name and merge loops below
                    // then have nothing to process, and only the limit checks run.
                    isErrorExist = true;
                }

                #region Confirmación del nombre del dispositivo.

                // The first differing camera name triggers a single OK/Cancel prompt. The answer
                // is remembered in selectNum and applied to every later differing name without
                // asking again.
                bool isConfirmEquipmentName = false;
                // selectNum stays 0 until the prompt is shown, becomes 1 on OK and 2 on Cancel; a
                // value of 2 stops both loops.
                int selectNum = 0; //0: sin selección, 1: OK, 2: Cancelar

                foreach (EquipmentSettingDataInfo eqInfo in getEqInfoList)
                {
                    EquipmentModel recorderModel = eqInfo.RecorderInfo;
                    // Entries whose lookup returned no recorder model are skipped here. They also
                    // never match in the merge loop below, because that loop tests RecorderInfo
                    // for null.
                    if (recorderModel == null) continue;
                    foreach (KeyValuePair<int, CameraModel> camera in recorderModel.CameraList)
                    {
                        CameraModel intCemeraModel = camera.Value;
                        // A camera is considered only when the lookup returned a non-empty name
                        // that differs from the current CameraName. For example, "Gate" against
                        // "Gate", or an empty fetched name, causes no prompt.
                        if (string.IsNullOrEmpty(intCemeraModel.CameraNameGetInfo)) continue;
                        if (intCemeraModel.CameraName == intCemeraModel.CameraNameGetInfo) continue;
                        if (!isConfirmEquipmentName) //Solo la primera vez.
                        {
                            //Mostrar mensaje.
                            var caution = new ASMMessageBox(
                                SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0008, string.Empty,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Question, MessageBoxResult.Cancel, _window);
                            caution.ShowDialog();

                            isConfirmEquipmentName = true;

                            // On OK the first differing camera is renamed as well. The write goes
                            // through CameraList indexed by the camera's ChannelId, so it lands on
                            // the entry whose key equals that channel id.
                            if (caution.Result == MessageBoxResult.OK)
                            {
                                selectNum = 1;

                                //Cuando OK, reescribir el nombre del dispositivo adquirido.
                                recorderModel.CameraList[intCemeraModel.ChannelId].CameraName =
                                    intCemeraModel.CameraNameGetInfo;
                            }
                            else
                            {
                                selectNum = 2;

                                // Cancel leaves the camera loop at once, and the selectNum check
                                // after it leaves the outer loop, so no camera name on any device
                                // is rewritten.
                                break;
                            }
                        }
                        else
                        {
                            // Later names are rewritten only after an earlier OK. selectNum cannot
                            // be 0 here, because isConfirmEquipmentName is set together with it.
                            if (selectNum == 1)
                            {
                                //Cuando OK, reescribir el nombre del dispositivo adquirido.
                                recorderModel.CameraList[intCemeraModel.ChannelId].CameraName =
                                    intCemeraModel.CameraNameGetInfo;
                            }
                        }
                    }

                    //Cuando se cancela, no se reescriben más nombres.
                    if (selectNum == 2)
                    {
                        break;
                    }
                }

                #endregion

                #region Reemplazo de modelo (dirección IP y diferente dirección de MAC)

                // Each fetched result is matched to the first setting entry with the same MAC
                // address. Its models, dictionaries, lists and flags are copied onto that entry,
                // so the later limit checks and EquipmentSave work on fetched data.
                foreach (EquipmentSettingDataInfo data in getEqInfoList)
                {
                    foreach (EquipmentSettingDataModel item in _eqSettingInfoList)
                    {
                        if (item != null && data.RecorderInfo != null &&
                            item.MacAddress == data.RecorderInfo.MacAddress)
                        {
                            // A registered entry also needs the same online equipment id. On a
                            // mismatch the search moves on to the next entry instead of breaking,
                            // so another entry with the same MAC can still match.
                            if (item.IsRegistered)
                            {
                                //Solo el mismo dispositivo en línea.
                                if (item.OnLineEquipmentId != data.OnLineEquipmentId)
                                {
                                    continue;
                                }

                                // The fetched model takes the entry's existing EquipmentId, or 0
                                // when the entry had no recorder model, so the stored id survives
                                // the copy. EquipmentSave later reads RecorderInfo.EquipmentId for
                                // its camera refresh.
                                data.RecorderInfo.EquipmentId = item.RecorderInfo == null ? 0 : item.RecorderInfo.EquipmentId;
                                item.RecorderInfo = data.RecorderInfo;
                                item.DicChMicModel = data.DicChMicModel;
                                item.DicMicChannelCh = data.DicMicChannelCh;
                                item.PcMORInfoList = data.PcMORInfoList;
                                item.SetDataList = data.SetDataList;
                                item.SecureInfoData = data.SecureInfoData;
                                item.CipherInfoData = data.CipherInfoData;
                                item.IsChangeEquipment = data.IsChangeEquipment;
                                item.IsChangeImpactCamera = data.IsChangeImpactCamera;
                            }
                            else
                            {
                                // Unregistered entries are updated without the online id check;
                                // the copied fields are the same as in the registered branch.
                                data.RecorderInfo.EquipmentId = item.RecorderInfo == null ? 0 : item.RecorderInfo.EquipmentId;
                                item.RecorderInfo = data.RecorderInfo;
                                item.DicChMicModel = data.DicChMicModel;
                                item.DicMicChannelCh = data.DicMicChannelCh;
                                item.PcMORInfoList = data.PcMORInfoList;
                                item.SetDataList = data.SetDataList;
                                item.SecureInfoData = data.SecureInfoData;
                                item.CipherInfoData = data.CipherInfoData;
                                item.IsChangeEquipment = data.IsChangeEquipment;
                                item.IsChangeImpactCamera = data.IsChangeImpactCamera;
                            }
                            // The break ends the search after the first copy, so each fetched
                            // result is applied to at most one entry.
                            break;
                        }
                    }
                }

                #endregion

                #region Establezca el tamaño máximo del registro.

                // Tracks cameras counted toward the demo cap. It stays 0 in the commercial edition
                // and is only passed to CheckDeviceCountLite.
                int targetsCameraCount = 0; //Número de cámaras de destino para el registro

                foreach (var eqModel in _eqSettingInfoList)
                {
                    // RegistExcess is cleared on every entry before the limit checks recompute it,
                    // so flags from an earlier run do not exclude entries from saving.
                    eqModel.RegistExcess = false;
                }
                //Versión de demostración
                if (ConstantManager.Edition == ConstantManager.EditionType.DemoVersion)
                {
                    // The demo edition ignores the licence values and uses fixed caps of one
                    // recorder, sixteen cameras, four encoders and sixteen microphones.
                    recorderMax = 1;
                    cameraMax = 16;
                    encoderMax = 4;
                    micMax = 16;

                    // Maps each registered recorder's equipment id to its channel ids. Every
                    // recorder channel and every independent camera in the database adds one to
                    // targetsCameraCount; for example, one 4-channel recorder plus 10 independent
                    // cameras gives 14.
                    var eqIds = new Dictionary<int, List<string>>();

                    //Confirme la cantidad de canales ya registrados.
                    foreach (EquipmentModel model in equipmentList)
                    {
                        switch (model.EquipmentType)
                        {
                            case (int) MiscDefinition.DeviceEditor.EquipmentType.Recorder:
                                eqIds.Add(model.EquipmentId, new List<string>());
                                foreach (CameraModel camera in model.CameraList.Values)
                                {
                                    eqIds[model.EquipmentId].Add(camera.ChannelId.ToString());
                                    targetsCameraCount++;
                                }
                                break;
                            case (int) MiscDefinition.DeviceEditor.EquipmentType.IndependecyCamera:
                                targetsCameraCount++;
                                break;
                        }
                    }

                    // Only registered recorder entries with fetched data are rechecked here; new
                    // devices are handled by CheckDeviceCountLite further down.
                    var regisData = _eqSettingInfoList.Where(data => data.IsRegistered)
                        .Where(data => data.RecorderInfo != null).Where(
                            data => data.EquipmentType ==
                                    EquipmentSettingType.Recorder).ToList();

                    // eqIds is indexed by each entry's online equipment id, so that id must belong
                    // to a recorder in the database list; the indexer throws KeyNotFoundException
                    // otherwise. The branch taken depends on whether the fetched model has more
                    // channels than the stored recorder.
                    foreach (var item in regisData)
                    {
                        // En caso de que haya un grabador de destino para registrarse y sobreescribir
                        if (eqIds[item.OnLineEquipmentId].Count < item.RecorderInfo.CameraList.Count)
                        {
                            //Calcule el número de objetivos de registro.
                            targetsCameraCount -= eqIds[item.OnLineEquipmentId].Count;
                            // The stored channels are removed from the total before the fetched
                            // count is tested. Take a total of 14 that includes a stored 4-channel
                            // recorder now reporting 8 channels: 8 + (14 - 4) = 18 exceeds 16, so
                            // the entry is flagged. With 6 channels the total becomes 16 and is
                            // accepted.
                            if (item.RecorderInfo.CameraList.Count + targetsCameraCount > cameraMax)
                            {
                                // An existing Result text, such as a lookup error set by
                                // ConnectionCompleted, is kept. The over-limit text and
                                // highlighting are added only when no text is present.
                                if (item.Result == null || item.Result == string.Empty)
                                {
                                    item.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0007;
                                    item.ErrorColor = true;
                                    item.IsChecked = true;
                                    item.IsBold = true;
                                    // The warning dialog appears only when fetching without
                                    // saving, and it is shown through the window's Dispatcher.
                                    if (!_isSave)
                                        _window.Dispatcher.Invoke(
                                            new Action(
                                                () =>
                                                {
                                                    var caution = new ASMMessageBox(
                                                        SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0007, "",
                                                        MessageBoxButton.OK,
                                                        MessageBoxImage.Warning, MessageBoxResult.OK, _window);
                                                    caution.ShowDialog();
                                                }));
                                    isErrorExist = true; //Confirmación de dispositivo que no pudo ser adquirido.
                                }
                                // RegistExcess makes EquipmentSave skip this entry and keeps it
                                // out of the save trigger check. Its stored channels are added
                                // back so the total still reflects what remains registered.
                                item.RegistExcess = true;
                                // Calcula el número de cámaras de destino para el registro
                                targetsCameraCount += eqIds[item.OnLineEquipmentId].Count;
                            }
                            else
                            {
                                targetsCameraCount += item.RecorderInfo.CameraList.Count;
                            }
                        }
                        else
                        {
                            // En caso de sobrescribir
                            targetsCameraCount -= eqIds[item.OnLineEquipmentId].Count;
                            // When the fetched model has no more channels than the stored one, the
                            // stored count is swapped for the fetched count with no cap check,
                            // e.g. 14 - 4 + 2 = 12.
                            targetsCameraCount += item.RecorderInfo.CameraList.Count;

                        }
                    }
                }
                //Versión comercial
                else
                {
                    // The commercial edition uses the maxima resolved in the constructor from
                    // constants and licence key options.
                    recorderMax = _LicenceRecorderMax;
                    cameraMax = _LicenceCameraMax;
                    encoderMax = _LicenceEncoderMax;
                    micMax = _LicenceMicMax;
                }
                //No registrado nuevo
                var deviceCountList = new List<EquipmentSettingDataModel>();
                // New devices are unregistered entries that received fetched data. Entries whose
                // lookup failed have no recorder model and are not in this list.
                var newRegisData = _eqSettingInfoList.Where(data => !data.IsRegistered)
                    .Where(data => data.RecorderInfo != null).ToList();
                if (newRegisData.Count > 0)
                {
                    if (ConstantManager.Edition == ConstantManager.EditionType.DemoVersion)
                    {
                        // The demo check starts from the camera total computed above, so new
                        // devices compete for the cameras that registered recorders already use.
                        deviceCountList = CheckDeviceCountLite(equipmentList, newRegisData, recorderMax, cameraMax,
                            encoderMax, micMax, targetsCameraCount);
                    }
                    else
                    {
                        // The commercial check counts registered devices by type only and does not
                        // count recorder channels.
                        deviceCountList = CheckDeviceCount(equipmentList, newRegisData, recorderMax, cameraMax, encoderMax,
                            micMax);
                    }
                    //En caso de exceso.
                    foreach (EquipmentSettingDataModel settingInfo in _eqSettingInfoList)
                    {
                        // Registered entries are not flagged here; only the demo branch above can
                        // mark them as over the limit.
                        if (settingInfo.IsRegistered) continue;
                        bool registerd = false;

                        //Resultados para el dispositivo de destino de registro.
                        foreach (EquipmentSettingDataModel item in deviceCountList)
                        {
                            // An entry counts as allowed when it appears in the list returned by
                            // the limit check. Unregistered entries without fetched data never
                            // appear there, so they end up flagged too.
                            if (settingInfo == item)
                            {
                                registerd = true;
                            }
                        }
                        if (!registerd)
                        {
                            //Rellene solo cuando no haya habido un error antes.
                            if (settingInfo.Result == null || settingInfo.Result == string.Empty)
                            {
                                // Entries that already carry a lookup error keep their message,
                                // and only an empty Result is replaced with the over-limit text.
                                // RegistExcess is set in both cases.
                                settingInfo.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0007;
                                settingInfo.ErrorColor = true;
                                settingInfo.IsChecked = true;
                                settingInfo.IsBold = true;
                                if (!_isSave)
                                    _window.Dispatcher.Invoke(new Action(() =>
                                    {
                                        var caution = new ASMMessageBox(
                                            SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0007, "",
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Warning, MessageBoxResult.OK, _window);
                                        caution.ShowDialog();
                                    }));
                            }
                            settingInfo.RegistExcess = true;
                        }
                        else
                        {
                            // Each allowed entry shows its own completion dialog, using the
                            // message and icon that ConnectionCompleted set. In fetch-only mode
                            // this means one dialog per allowed device.
                            if (!_isSave)
                                _window.Dispatcher.Invoke(
                                    new Action(() =>
                                    {
                                        var caution = new ASMMessageBox(settingInfo.DialogMessage, "",
                                            MessageBoxButton.OK,
                                            settingInfo.Dialogimage, MessageBoxResult.OK, _window);
                                        caution.ShowDialog();
                                    }));
                        }
                    }
                }
                else
                {
                    // With no new devices, a single dialog shows the first entry's message unless
                    // an error was already reported. This indexes the first entry, so the list
                    // given to SetEquipmentInfo must not be empty on this path.
                    if (!_isSave && !isErrorExist)
                    {
                        _window.Dispatcher.Invoke(new Action(() =>
                        {
                            var caution = new ASMMessageBox(_eqSettingInfoList[0].DialogMessage, "",
                                MessageBoxButton.OK,
                                _eqSettingInfoList[0].Dialogimage, MessageBoxResult.OK, _window);
                            caution.ShowDialog();
                        }));
                    }
                }

                // The save steps run only when SetEquipmentInfo was called with isSave true.
                if (_isSave)
                {
                    //Si OK, borra Selecciona el modelo.
                    foreach (EquipmentSettingDataModel item in _eqSettingInfoList)
                    {
                        // The confirmation is asked once, for the first entry marked as a changed
                        // device. Cancel empties the search list and returns without saving and
                        // without calling the notification delegate.
                        if (!item.IsChangeEquipment) continue;
                        var caution = new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0010,
                            string.Empty,
                            MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel, _window);
                        caution.ShowDialog();
                        if (caution.Result == MessageBoxResult.Cancel)
                        {
                            _eqCtSearchParamList.Clear();
                            _totalDeviceCount = 0;
                            return;
                        }
                        break;
                    }
                    // Before saving, each entry's display name is copied into its model.
                    // Independent cameras and network microphones rename each channel, using
                    // FourStreamChName instead of CameraName when FourStreamMode equals Ordinal_1;
                    // recorders and any other type rename the equipment itself.
                    foreach (EquipmentSettingDataModel item in _eqSettingInfoList)
                    {
                        if (item.RecorderInfo == null) continue;
                        switch (item.EquipmentType)
                        {
                            case EquipmentSettingType.IndependenceCamera:
                            case EquipmentSettingType.NetworkMicrophone:
                                foreach (CameraModel cameraModel in item.RecorderInfo.CameraList.Values)
                                {
                                    if (cameraModel.FourStreamMode == (short) MiscDefinition.Item.ItemOrdinal.Ordinal_1)
                                    {
                                        cameraModel.FourStreamChName = item.CameraName;
                                    }
                                    else
                                    {
                                        cameraModel.CameraName = item.CameraName;
                                    }
                                }
                                break;
                            case EquipmentSettingType.Recorder:
                            default:
                                item.RecorderInfo.EquipmentName = item.CameraName;
                                break;
                        }
                    }
                    // Saving starts only if at least one entry has fetched data and is within the
                    // limits. Otherwise nothing is written, but the delegate is still called.
                    if (_eqSettingInfoList.Where(data => data.RecorderInfo != null && !data.RegistExcess).Count() > 0)
                    {
                        // The wait cursor is set before the save and restored only after the
                        // reboot progress work below.
                        var currentCursor = System.Windows.Forms.Cursor.Current;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        //Tratamiento de ahorrar.
                        EquipmentSave(_eqSettingInfoList);
                        ((MasterWindow) App.MasterWindow).HealthCheckRestart();
                        ((MasterWindow) App.MasterWindow).FailOverUpdate();

                        // Bw_DoWork is called directly with null arguments, so the reboot progress
                        // work runs on this thread before the cursor is restored and before the
                        // completion message appears.
                        var progress = new TimeLineRebootProgress(_window);
                        progress.Bw_DoWork(null, null);
                        System.Windows.Forms.Cursor.Current = currentCursor;
                        // Listeners are told about the RebootChild change after the save and the
                        // reboot work have finished.
                        NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);
                        var cautionResult = new ASMMessageBox(SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0002, "",
                            MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, _window);
                        cautionResult.ShowDialog();
                    }
                    // The delegate is raised after the save path whether or not anything was
                    // written.
                    if (_delegateNoticeCompletedGetInfo != null)
                        _delegateNoticeCompletedGetInfo();
                }
                else
                {
                    if (_delegateNoticeCompletedGetInfo != null)
                        _delegateNoticeCompletedGetInfo();
                }

                #endregion
            }

            // The search list and total are reset at the end, so the next SetEquipmentInfo call
            // starts with an empty search list.
            _eqCtSearchParamList.Clear();
            _totalDeviceCount = 0;
        }

        /// <summary>
        /// Confirme que el dispositivo se haya desplazado.
        /// </summary>
        /// <param name="getEqInfoList"></param>
        /// <returns></returns>
        private bool CheckEequipmentReplacement(List<EquipmentSettingDataInfo> getEqInfoList)
        {
            // Returns true when the user declines at least one replacement. In save mode no check
            // is made and false is returned.
            bool isChanged = false;
            if (!_isSave)
            {
                if (getEqInfoList != null)
                {
                    // For each fetched result with a recorder model, the registered entry with the
                    // same online id is compared. The same IP address and displayed catalog name
                    // but a different MAC address is treated as a replaced device.
                    foreach (EquipmentSettingDataInfo data in getEqInfoList)
                    {
                        if (data.RecorderInfo == null) continue;
                        foreach (EquipmentSettingDataModel item in _eqSettingInfoList)
                        {
                            if (!item.IsRegistered || item.OnLineEquipmentId != data.OnLineEquipmentId) continue;
                            if ((item.Source.IpAddress == data.RecorderInfo.IPAddress) &&
                                (item.Source.ModelName == data.RecorderInfo.DispCatalogName) &&
                                (!(item.Source.MacAddress == data.RecorderInfo.MacAddress)))
                            {
                                // Mostrar mensaje.
                                var caution = new ASMMessageBox(SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0009,
                                    string.Empty,
                                    MessageBoxButton.OKCancel,
                                    MessageBoxImage.Question, MessageBoxResult.Cancel, _window);
                                caution.ShowDialog();
                                // On OK the entry adopts the new MAC address, which lets the merge
                                // step in the completion handler match it, and ConnectionCompleted
                                // resets its result fields as a success.
                                if (caution.Result == MessageBoxResult.OK)
                                {
                                    item.MacAddress = data.RecorderInfo.MacAddress;
                                    //Equipo en línea que le permite manejar elementos físicos aunque el contenido de la lista sea un elemento físico diferente
                                    ConnectionCompleted(item, EquipmentCatalogSetting.ResultType.SUCCESS);
                                }
                                else // En caso de cancelar.
                                {
                                    // On Cancel the entry gets the replacement-failed result text,
                                    // and the true return makes the caller discard all fetched
                                    // data.
                                    isChanged = true;
                                    ConnectionCompleted(item,
                                        EquipmentCatalogSetting.ResultType.EQUIPMENT_REPLACEMENT_FAILED);
                                }
                            }
                            // The break is reached for the first registered entry with a matching
                            // online id whether or not its MAC differs, so each fetched result is
                            // compared with one entry only.
                            break;
                        }
                    }
                }
            }
            return isChanged;
        }

        #endregion

        #region 情報ファイル保存

        /// <summary>
        /// Ahorrar la información del dispositivo.
        /// </summary>
        /// <param name="eqSettingInfoList"></param>
        /// <param name="targetWindow"></param>
        public bool EquipmentSettingSave(List<EquipmentSettingDataModel> eqSettingInfoList, Window targetWindow)
        {
            // Saves an already prepared list directly; the cursor is restored on every path out of
            // the first try block. Returns false when the user cancels a prompt or the save
            // throws, and true otherwise.
            var currentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // _window is set here because EquipmentSave owns its audio-change dialog by this
                // field.
                _window = targetWindow;
                foreach (EquipmentSettingDataModel item in eqSettingInfoList)
                {
                    // As in the completion handler, one OK/Cancel prompt covers all changed
                    // devices, and Cancel returns false before anything is written.
                    if (!item.IsChangeEquipment) continue;
                    //Mostrar mensaje.
                    var caution = new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0010, string.Empty,
                        MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel, _window);
                    caution.ShowDialog();
                    if (caution.Result == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                    break;
                }
                foreach (EquipmentSettingDataModel item in eqSettingInfoList)
                {
                    // A second prompt is shown once if any entry is marked as changing an impact
                    // camera; Cancel here also stops before saving.
                    if (!item.IsChangeImpactCamera) continue;
                    //Mostrar mensaje.
                    var caution = new ASMMessageBox(SettingMessageResource.SETUP_SETTING_INNER_ADD_DEVICE_0003, string.Empty,
                        MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel, _window);
                    caution.ShowDialog();
                    if (caution.Result == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                    break;
                }

                // EquipmentSave skips entries without fetched data or flagged as over the limit.
                // Its count of saved devices is not used here.
                EquipmentSave(eqSettingInfoList);
            }
            catch (Exception ex)
            {
                // Any exception from the prompts or the save is logged with its message, the
                // cursor is restored and false is returned.
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, ex.Message);
                System.Windows.Forms.Cursor.Current = currentCursor;
                return false;
            }
            System.Windows.Forms.Cursor.Current = currentCursor;
            try
            {
                // The reboot notification and progress run after the cursor is restored.
                // Exceptions in this part are only logged, so the method still returns true once
                // the save has finished.
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);
                // The reboot progress starts only when the list contains at least one recorder
                // entry. This path calls Start, whereas the completion handler calls Bw_DoWork
                // directly.
                if (eqSettingInfoList.Count(data => data.EquipmentType == EquipmentSettingType.Recorder) > 0)
                {
                    var progress = new TimeLineRebootProgress(targetWindow);
                    progress.Start();
                }
                //Información de dispositivo protegida.
                var cautionResult = new ASMMessageBox(SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0002, "",
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, _window);
                cautionResult.ShowDialog();
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Ahorrar la información del dispositivo.
        /// </summary>
        /// <param name="eqSettingInfoList"></param>
        /// <returns>Número de dispositivos mantenidos</returns>
        private int EquipmentSave(List<EquipmentSettingDataModel> eqSettingInfoList)
        {
            // Set per independent camera when its stream mode requires the camera data to be
            // reworked further down.
            var changeResolutionLv = false; //Cambiaremos los Reslut de la unidad del Recorder.
            // Becomes true once a recorder with a PRIMARY4STREAM camera, or any network
            // microphone, is processed; it then enables the audio setting change at the end.
            bool is4linkCamera = false; //Confirmación de que la cámara 4link está registrada.
            // Counts entries whose add or update returned OK; nothing in this file uses the
            // returned value.
            int registCount = 0; //El número de dispositivos que han sido registrados.
            var data = new EquipmentSettingData();

            var equipmentList = new Collection<EquipmentModel>();
            // The database equipment list decides, through GetEditType, whether independent
            // cameras, encoders and microphones are added as new or overwritten; recorders decide
            // by IsRegistered instead.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentList);

            foreach (EquipmentSettingDataModel item in eqSettingInfoList)
            {
                //Limpieza del área externa.
                if (item.RecorderInfo == null || item.RegistExcess) continue;
                switch (item.EquipmentType)
                {
                    case EquipmentSettingType.Recorder:
                        EquipmentModel recorderInfo = item.RecorderInfo;
                        if (item.IsRegistered)
                        {
                            // A registered recorder is overwritten and an unregistered one is
                            // added. On OK the id from the by-ref model is written to the entry's
                            // online id and to its recorder model, so later steps use the database
                            // id.
                            if (data.SaveRecoderInfo(ref recorderInfo, EquipmentCatalogSetting.EditType.OVERWRITE,
                                    item.DicChMicModel, item.DicMicChannelCh, item.PcMORInfoList) ==
                                (int) MiscDefinition.Result.Common.OK)
                            {
                                item.OnLineEquipmentId = recorderInfo.EquipmentId;
                                item.RecorderInfo.EquipmentId = recorderInfo.EquipmentId;
                                item.IsRegistered = true;
                                registCount++;
                            }
                        }
                        else
                        {
                            if (data.SaveRecoderInfo(ref recorderInfo, EquipmentCatalogSetting.EditType.NEW,
                                    item.DicChMicModel, item.DicMicChannelCh, item.PcMORInfoList) ==
                                (int) MiscDefinition.Result.Common.OK)
                            {
                                item.OnLineEquipmentId = recorderInfo.EquipmentId;
                                item.RecorderInfo.EquipmentId = recorderInfo.EquipmentId;
                                item.IsRegistered = true;
                                registCount++;
                            }
                        }
                        //4 El registro de la flujo modelo.
                        if (!is4linkCamera)
                        {
                            // The scan for a PRIMARY4STREAM camera stops at the first match, and
                            // it is skipped entirely once an earlier recorder has matched.
                            foreach (var camId in item.RecorderInfo.CameraList)
                            {
                                var recModel = new CameraModel();
                                if (!item.RecorderInfo.CameraList.TryGetValue(camId.Key, out recModel) ||
                                    recModel.CompressType != MiscDefinition.VideoCompressFormat.PRIMARY4STREAM)
                                    continue;
                                is4linkCamera = true;
                                break;
                            }
                        }
                        break;
                    //Registrado por separado en cámaras y codificadores AD / EX
                    case EquipmentSettingType.IndependenceCamera:
                        // Reset for each independent camera, so a mode change on one device does
                        // not trigger the rework for the next.
                        changeResolutionLv = false;
                        if (DeviceSettingAssistant.GetEditType(equipmentList,
                                item.OnLineEquipmentId) == EquipmentCatalogSetting.EditType.NEW)
                        {
                            //Registrado recientemente
                            int beforeRecorderId = 0;
                            int beforeCameraId = 0;
                            if (
                                ASDBRemoteObjectManager.Instance.ASDB.AddIndependentEquipmentInfo(item.RecorderInfo,
                                    ref beforeRecorderId, ref beforeCameraId) == (int) MiscDefinition.Result.Common.OK)
                            {
                                // The add call returns the new equipment id by ref, and that id
                                // becomes both the entry's online id and the model's EquipmentId.
                                item.OnLineEquipmentId = beforeRecorderId;
                                item.RecorderInfo.EquipmentId = beforeRecorderId;
                                item.IsRegistered = true;
                                registCount++;
                            }
                            // A newly added camera with any FourStreamMode other than Ordinal_0
                            // triggers the rework.
                            if (item.RecorderInfo.FourStreamMode !=
                                (short) MiscDefinition.Item.ItemOrdinal.Ordinal_0)
                                changeResolutionLv = true;
                        }
                        else
                        {
                            //Sobreescribir
                            if (item.RecorderInfo.FourStreamMode !=
                                (short) MiscDefinition.Item.ItemOrdinal.Ordinal_0)
                            {
                                // The stored FourStreamMode is read before the update below writes
                                // the new one. Reading it afterwards would return the mode just
                                // written, and the comparison would not detect the change.
                                EquipmentModel after4LinkChange = null;
                                if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(item.OnLineEquipmentId,
                                        ref after4LinkChange) == (int) MiscDefinition.Result.Common.OK)
                                {
                                    if (after4LinkChange.FourStreamMode !=
                                        item.RecorderInfo.FourStreamMode)
                                        changeResolutionLv = true;
                                }
                            }

                            if (ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(item.RecorderInfo) ==
                                (int) MiscDefinition.Result.Common.OK)
                            {
                                item.IsRegistered = true;
                                registCount++;
                            }
                        }
                        //Registra la integración de FishEye de las cámaras de destino.
                        if (changeResolutionLv)
                        {
                            // The rework runs only when ConfirmEquipmentInfoUsageFromEnableCamera
                            // does not return OK. Cameras are then refreshed from the database by
                            // channel id, the existing FishEye rows are deleted and rebuilt (for
                            // all channels when FourStreamMode is Ordinal_1, for one otherwise),
                            // and CheckAllEnable runs last.
                            if (
                                ASDBRemoteObjectManager.Instance.ASDB
                                    .ConfirmEquipmentInfoUsageFromEnableCamera(item.RecorderInfo) !=
                                (int) MiscDefinition.Result.Common.OK) //Intentando modificar la resolución.
                            {
                                //FishEye Integración Más actualización y modificación de datos.
                                var camList = new Collection<CameraModel>();
                                ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(item.OnLineEquipmentId,
                                    ref camList);

                                foreach (var cam in camList)
                                {
                                    if (item.RecorderInfo.CameraList.ContainsKey(cam.ChannelId))
                                    {
                                        item.RecorderInfo.CameraList[cam.ChannelId] = cam;
                                    }
                                }

                                if (item.RecorderInfo.FourStreamMode ==
                                    (short) MiscDefinition.Item.ItemOrdinal.Ordinal_1)
                                {
                                    ASDBRemoteObjectManager.Instance.ASDB
                                        .DeleteEnableFishEyeCameraFromTable(item.RecorderInfo); //Datos individuales eliminados
                                    ASDBRemoteObjectManager.Instance.ASDB
                                        .AddFishEyeCameraChannelAll(item.RecorderInfo);
                                }
                                else
                                {
                                    ASDBRemoteObjectManager.Instance.ASDB
                                        .DeleteEnableFishEyeCameraFromTable(item.RecorderInfo); //Datos individuales eliminados
                                    //Editar datos para integrar FishEye
                                    ASDBRemoteObjectManager.Instance.ASDB.AddFishEyeCameraChannelOne(item.RecorderInfo);
                                }
                                ASDBRemoteObjectManager.Instance.ASDB.CheckAllEnable(item.RecorderInfo);
                            }
                        }
                        // For FourStreamMode Ordinal_1 the first camera in the list is checked;
                        // First() requires the camera list to have at least one entry.
                        if (item.RecorderInfo.FourStreamMode ==
                            (short) MiscDefinition.Item.ItemOrdinal.Ordinal_1)
                        {
                            //Buscar información de cámara de ID 1
                            if (ASDBRemoteObjectManager.Instance.ASDB
                                    .CheckCamId(
                                        item.RecorderInfo.CameraList.First().Value
                                            .CameraId) > (int) MiscDefinition.Result.Common.OK)
                            {
                                //Reajuste de grabación de Pantallazo Losa
                                ASDBRemoteObjectManager.Instance.ASDB.InitializeCameraIdSpecifiedCamera(
                                    item.RecorderInfo.CameraList.First().Value.CameraId);
                                //Establecer modelo de cámara con un modelo de 360 ° Fisheye Dcu De.
                                if ((item.RecorderInfo.CameraList.First().Value.PanTiltType ==
                                     MiscDefinition.Camera.ReverseType.FishEye360Dcu))
                                {
                                    // When the first camera has the FishEye360Dcu pan tilt type,
                                    // every channel is switched to FE360Dcu and the equipment is
                                    // updated again.
                                    foreach (var cameraModel in item.RecorderInfo.CameraList.Values)
                                    {
                                        cameraModel.PanTiltType = MiscDefinition.Camera.ReverseType.FE360Dcu;
                                    }
                                    ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(
                                        item.RecorderInfo);
                                }
                            }
                        }
                        //Borrar información de la cámara que ha bajado la resolución.(FishEye recorte)
                        if (ASDBRemoteObjectManager.Instance.ASDB
                                .CheckFishEyeCropInfo(item.RecorderInfo.CameraList.First().Value.CameraId))
                        {
                            // Crop information stored for the first camera is deleted when
                            // CheckFishEyeCropInfo reports that some exists.
                            ASDBRemoteObjectManager.Instance.ASDB
                                .DeleteFishEyeCropInfo(item.RecorderInfo.CameraList.First().Value
                                    .CameraId);
                        }

                        //Eliminar datos de desconexión.
                        DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(item);
                        break;
                    //Registrado por separado en cámaras y codificadores AD / EX
                    case EquipmentSettingType.IndependenceEncoder:
                        // The entry's PcMORInfoList is written with the matching edit type after
                        // the add or update, whether or not that call returned OK.
                        SortedList<int, List<PCMORSettingModel>> pcMorDic = item.PcMORInfoList;
                        if (DeviceSettingAssistant.GetEditType(equipmentList,
                                item.OnLineEquipmentId) == EquipmentCatalogSetting.EditType.NEW)
                        {
                            //Registrado recientemente
                            EquipmentModel equipmentModel = item.RecorderInfo;
                            if (ASDBRemoteObjectManager.Instance.ASDB.AddEquipmentInfo(ref equipmentModel) ==
                                (int) MiscDefinition.Result.Common.OK)
                            {
                                item.OnLineEquipmentId = equipmentModel.EquipmentId;
                                item.RecorderInfo.EquipmentId = equipmentModel.EquipmentId;
                                item.IsRegistered = true;
                                registCount++;
                            }
                            DeviceSettingAssistant.SetDbPCMORInfo(EquipmentCatalogSetting.EditType.NEW, equipmentModel,
                                pcMorDic);
                        }
                        else
                        {
                            //Sobreescribir
                            EquipmentModel equipmentModel = item.RecorderInfo;
                            if (ASDBRemoteObjectManager.Instance.ASDB.UpdateEquipmentInfo(ref equipmentModel) ==
                                (int) MiscDefinition.Result.Common.OK)
                            {
                                item.IsRegistered = true;
                                registCount++;
                            }
                            DeviceSettingAssistant.SetDbPCMORInfo(EquipmentCatalogSetting.EditType.OVERWRITE,
                                equipmentModel, pcMorDic);
                        }
                        //Eliminar datos de desconexión.
                        DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(item);
                        break;
                    //MIC NW
                    case EquipmentSettingType.NetworkMicrophone:
                        // New network microphones get both ids by ref. The camera id is stored on
                        // the first channel because the microphone settings step below looks the
                        // microphone up by it.
                        if (DeviceSettingAssistant.GetEditType(equipmentList, item.OnLineEquipmentId) ==
                            EquipmentCatalogSetting.EditType.NEW)
                        {
                            //Registrado recientemente
                            int recorderId = 0;
                            int camId = 0;
                            if (
                                ASDBRemoteObjectManager.Instance.ASDB.AddIndependentEquipmentInfo(item.RecorderInfo,
                                    ref recorderId, ref camId) == (int) MiscDefinition.Result.Common.OK)
                            {
                                item.OnLineEquipmentId = recorderId;
                                item.RecorderInfo.EquipmentId = recorderId;
                                item.IsRegistered = true;
                                //La identificación de la cámara integrada es la identificación de MIC.
                                item.RecorderInfo.CameraList.Values[0].CameraId = camId;
                                registCount++;
                            }
                        }
                        else
                        {
                            //Sobreescribir
                            if (
                                ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(item.RecorderInfo) ==
                                (int) MiscDefinition.Result.Common.OK)
                            {
                                item.IsRegistered = true;
                                registCount++;
                            }
                        }
                        // Any processed network microphone sets this flag, so the audio setting
                        // change is considered even when no four-stream recorder was saved.
                        is4linkCamera = true;
                        //Eliminar datos de desconexión.
                        DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(item);
                        break;
                }
                // Actualizar DataModel
                var cameraList = new Collection<CameraModel>();
                // After each saved entry, the camera list is read back from the database by
                // equipment id, and each channel present in the model is replaced with the stored
                // camera, so the entry carries database-assigned camera values.
                if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(item.RecorderInfo.EquipmentId, ref cameraList) ==
                    (int) MiscDefinition.Result.Common.OK)
                {
                    foreach (CameraModel camera in cameraList)
                    {
                        if (item.RecorderInfo.CameraList.ContainsKey(camera.ChannelId))
                        {
                            item.RecorderInfo.CameraList[camera.ChannelId] = camera;
                        }
                    }
                }
            }

            //Registrados MICs
            var equipmentIndependentList = new Collection<EquipmentModel>();
            // Independent cameras are loaded after all saves, so the microphone step can find the
            // camera each microphone is linked to.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(
                (int) MiscDefinition.DeviceEditor.EquipmentType.IndependecyCamera, ref equipmentIndependentList);

            foreach (var item in eqSettingInfoList)
            {
                if (item.RecorderInfo == null || item.RegistExcess) continue;
                if (item.EquipmentType != EquipmentSettingType.NetworkMicrophone) continue;
                EquipmentModel equipmentModel = null;
                // A CheckMicId result of OK takes the new-microphone path and creates settings
                // linked to the camera found by GetCameraModel; any other result updates the
                // existing settings.
                if (
                    ASDBRemoteObjectManager.Instance.ASDB.CheckMicId(item.RecorderInfo.CameraList.Values[0].CameraId) ==
                    (int) MiscDefinition.Result.Common.OK)
                {
                    //Micrófonos recién registrados.
                    var networkMicModel = new NetworkMicModel
                    {
                        LinkageCameraId = GetCameraModel(equipmentIndependentList, item, ref equipmentModel),
                        NetworkMicId = item.RecorderInfo.CameraList.Values[0].CameraId,
                        AVTimingRevision = item.NetworkMicInfoItemData.AvTiming
                    };
                    ASDBRemoteObjectManager.Instance.ASDB.SetNetworkMicSetting(networkMicModel);
                }
                else
                {
                    //Sobreescribir
                    var networkMicModel = new NetworkMicModel();
                    NetworkMicModel selectdMicConfig = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetSelectNetworkMicSetting(
                        item.RecorderInfo.CameraList.Values[0].CameraId, ref selectdMicConfig);
                    // The previously linked camera id is read from the stored settings, so
                    // GetSelectNetworkMicSetting must have returned an object here, since it is
                    // dereferenced.
                    int beforeCameraId = selectdMicConfig.LinkageCameraId;
                    networkMicModel.NetworkMicId = item.RecorderInfo.CameraList.Values[0].CameraId;
                    networkMicModel.LinkageCameraId = GetCameraModel(equipmentIndependentList, item, ref equipmentModel);
                    networkMicModel.AVTimingRevision = item.NetworkMicInfoItemData.AvTiming;
                    ASDBRemoteObjectManager.Instance.ASDB.UpdateNetworkMicSetting(networkMicModel);
                    EquipmentModel beforeEquipmentModel = null;
                    // Searches for the equipment that owns the previously linked camera. The break
                    // only leaves the camera loop, so the search continues through later
                    // equipment.
                    foreach (EquipmentModel model in equipmentIndependentList)
                    {
                        foreach (CameraModel camera in model.CameraList.Values)
                        {
                            if (camera.CameraId != beforeCameraId)
                            {
                                continue;
                            }
                            beforeEquipmentModel = model;
                            break;
                        }
                    }

                    // The previously linked equipment is set back to FE360Dcu before the newly
                    // linked one is marked below. When both are the same equipment, the later
                    // FishEye360Dcu update is the one that remains.
                    if (beforeEquipmentModel != null)
                    {
                        foreach (CameraModel camera in beforeEquipmentModel.CameraList.Values)
                        {
                            camera.PanTiltType = MiscDefinition.Camera.ReverseType.FE360Dcu;
                        }
                        ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(beforeEquipmentModel);
                    }
                }
                // equipmentModel is set only when GetCameraModel found the linked camera, so with
                // no linkage no camera type is changed.
                if (equipmentModel != null)
                {
                    foreach (CameraModel camera in equipmentModel.CameraList.Values)
                    {
                        camera.PanTiltType = MiscDefinition.Camera.ReverseType.FishEye360Dcu;
                    }
                    ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(equipmentModel);
                }
            }

            //Actualizar información de la configuración del dispositivo.
            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Device);
            // The static flag on MasterWindow is raised after the device settings notification.
            MasterWindow._dbUnsyncFlg = true;

            // Because of short-circuit evaluation, ChangeAudioSetting is called only when
            // is4linkCamera is true. The system notification and dialog follow only when it
            // returns true.
            if (is4linkCamera && DeviceSettingAssistant.ChangeAudioSetting())
            {
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);
                var caution = new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_CHANGED_AUDIO, "",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information, MessageBoxResult.OK, _window);
                caution.ShowDialog();
            }
            return registCount;
        }

        #endregion

        #region 進捗状況

        /// <summary>
        /// Haga la pintura de progreso de información adquirida.
        /// </summary>
        /// <param name="sender">Objeto de llamada.</param>
        /// <param name="e">Evento.</param>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports that arrive before the progress window exists are ignored.
            if (_progress == null) return;
            //El progreso se obtiene como un tanto por ciento.
            _progress.ProgressChange(e.ProgressPercentage);
            if (_isSave)
            {
                // In save mode each report advances the counter by one regardless of the
                // percentage, so the text counts reports; for example, the second report with
                // three entries shows "2/3".
                _deviceCount++;
                _progress.ProgressStringChange(GET_EQUIPMENT_INFO_SAVE_MESSAGE + _deviceCount + @"/" +
                                               _totalDeviceCount);
            }
        }

        #endregion

        /// <summary>
        /// Recibir la identificación de la cámara integrada.
        /// </summary>
        /// <param name="colEquipments"></param>
        /// <param name="dataModel"></param>
        /// <param name="eqModel"></param>
        /// <returns></returns>
        private int GetCameraModel(Collection<EquipmentModel> colEquipments, EquipmentSettingDataModel dataModel,
            ref EquipmentModel eqModel)
        {
            // Looks for the equipment that owns the camera id stored in the microphone's item
            // data. The break only ends the camera loop, so a later owner in the collection
            // replaces an earlier one.
            foreach (EquipmentModel model in colEquipments)
            {
                foreach (CameraModel camera in model.CameraList.Values)
                {
                    if (camera.CameraId != dataModel.NetworkMicInfoItemData.CameraId) continue;
                    eqModel = model;
                    break;
                }
            }
            // Returns the first camera id of the found equipment, which may differ from the
            // searched id when it has several channels, or 0 when nothing was found. eqModel keeps
            // its incoming value when no match exists.
            if (eqModel != null)
            {
                return eqModel.CameraList.Values[0].CameraId;
            }
            return 0;
        }

        #region 機器接続チェック情報結果設定

        /// <summary>
        /// Procesamiento cuando se completa la conexión.
        /// </summary>
        /// <param name="param">Pantalla de configuración del modelo.</param>
        /// <param name="result">Los resultados de indagar.</param>
        private void ConnectionCompleted(EquipmentSettingDataModel param,
            EquipmentCatalogSetting.ResultType result)
        {
            // Each result is logged as IP:port followed by the result value before the entry's
            // display fields are set.
            APLog.PrintEx("ASM300", APLog.LogLevel.Info,
                param.IpAddress + @":" + param.HttpPort + @" " +
                result);
            switch (result)
            {
                // Success and the listed restriction results are all treated as a successful
                // fetch: the Result text, icon, bold and check marks are cleared and the
                // completion message is prepared.
                case EquipmentCatalogSetting.ResultType.SUCCESS:
                case EquipmentCatalogSetting.ResultType.LACK_OF_PTZ_INFORMATION:
                case EquipmentCatalogSetting.ResultType.DEMONSTRATION_VERSION_DISP_LENGTH_RESTRICTION:
                case EquipmentCatalogSetting.ResultType.DEMONSTRATION_VERSION_CAMERA_RESTRICTION:
                case EquipmentCatalogSetting.ResultType.DEMONSTRATION_VERSION_ENCODER_RESTRICTION:
                    param.Result = string.Empty;
                    param.Icon = null;
                    param.IsBold = false;
                    param.IsChecked = false;
                    param.Dialogimage = MessageBoxImage.Information;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_COMPLETE;
                    break;
                // Failure results set ErrorColor, a Result text that the later limit checks will
                // not overwrite, and the dialog message and icon shown in fetch-only mode.
                case EquipmentCatalogSetting.ResultType.FAIL_CONNECTION:
                    param.ErrorColor = true;
                    param.Result = Resources.TAB_SET_0003_0003_0017;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED;
                    break;
                case EquipmentCatalogSetting.ResultType.ERROR_ADDRESS:
                    param.ErrorColor = true;
                    param.Result = Resources.TAB_SET_0003_0003_0018;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_APPARATUS;
                    break;
                case EquipmentCatalogSetting.ResultType.NG_RESPONSE:
                case EquipmentCatalogSetting.ResultType.ERROR_CATALOG:
                    param.ErrorColor = true;
                    param.Result = Resources.TAB_SET_0003_0003_0011;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED;
                    break;
                case EquipmentCatalogSetting.ResultType.AUTH_FAIL:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0005;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION;
                    break;
                case EquipmentCatalogSetting.ResultType.AUTHTYPEERROR:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION_TYPE;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION_TYPE;
                    break;
                case EquipmentCatalogSetting.ResultType.SYSTEM_ACCOUNT_LOCK:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO1 +
                                   System.Environment.NewLine + SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO2;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED;
                    break;

                // A camera lock is shown with an information icon rather than a warning.
                case EquipmentCatalogSetting.ResultType.CAMERA_LOCK:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0003;
                    param.Dialogimage = MessageBoxImage.Information;
                    param.DialogMessage = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0003;
                    break;

                case EquipmentCatalogSetting.ResultType.OVERWRITE_RESULT_FAILED:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0004;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED;
                    break;

                // Replacement failure and parameter acquisition share the same Result text but use
                // different dialog messages and icons.
                case EquipmentCatalogSetting.ResultType.EQUIPMENT_REPLACEMENT_FAILED:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0006;
                    param.Dialogimage = MessageBoxImage.Information;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_CHANGED_CATALOG;
                    break;
                // Multiple connections get the same text that the completion handler uses for
                // exceeding the registration limit.
                case EquipmentCatalogSetting.ResultType.MULTI_CONNECTION:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0007;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0007;
                    break;
                case EquipmentCatalogSetting.ResultType.PARAM_ACQUISION:
                    param.ErrorColor = true;
                    param.Result = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0006;
                    param.Dialogimage = MessageBoxImage.Warning;
                    param.DialogMessage = SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_APPARATUS;
                    break;
                // Any other result leaves the entry's fields as they were.
                default:
                    break;
            }
        }

        #endregion
        /// <summary>
        /// Conteo de dispositivos registrados para la versión de demostración (nivel de reclutamiento de grabador 1)
        /// </summary>
        /// <param name="equipmentList">Lista de dispositivos registrados</param>
        /// <param name="targets">Dispositivos objetivos para el registro</param>
        /// <param name="recorderMax">Límite de grabadores</param>
        /// <param name="cameraMax">Límite de cámaras</param>
        /// <param name="encoderMax">Límite de codificadores</param>
        /// <param name="micMax">Límite MIC de red</param>
        /// <param name="camera">Número de cámaras ya contadas</param>
        /// <returns>Listado de dispositivos limitados</returns>
        private List<EquipmentSettingDataModel> CheckDeviceCountLite(Collection<EquipmentModel> equipmentList,
            List<EquipmentSettingDataModel> targets, int recorderMax, int cameraMax, int encoderMax, int micMax, int camera)
        {
            // Returns the new devices allowed under the demo caps. camera starts as the total
            // computed in the completion handler and grows as recorders and cameras are accepted.
            int recorderCount = 0;
            int encoderCount = 0;
            int micCount = 0;
            var exceptionDevice = new List<EquipmentSettingDataModel>();  //Objetivos de registro de dispositivos no limitados
            var eqIds = new Dictionary<int, List<string>>();//Verdadero id.recorder + id.ch
            var cameraAList = new List<string>();
            List<string> encoderList = new List<string>();
            List<string> networkMicrophonList = new List<string>();
            //Tratamiento para la carga de dispositivos registrados en la actualidad.
            foreach (EquipmentModel model in equipmentList)
            {
                switch (model.EquipmentType)
                {
                    case (int) MiscDefinition.DeviceEditor.EquipmentType.Recorder:
                        // Registered recorders are counted. Independent cameras, encoders and
                        // microphones are recorded by IP address plus HTTP port, so a new entry at
                        // the same address can be recognised as an overwrite.
                        eqIds.Add(model.EquipmentId, new List<string>());
                        recorderCount++;
                        foreach (CameraModel item in model.CameraList.Values)
                        {
                            eqIds[model.EquipmentId].Add(item.IPAddress + item.HttpPortNo);
                        }
                        break;
                    case (int) MiscDefinition.DeviceEditor.EquipmentType.IndependecyCamera:
                        cameraAList.Add(model.IPAddress + model.HttpPortNo);
                        break;
                    case (int) MiscDefinition.DeviceEditor.EquipmentType.IndependenceEncoder:
                        encoderList.Add(model.IPAddress + model.HttpPortNo);
                        encoderCount++;
                        break;
                    case (int) MiscDefinition.DeviceEditor.EquipmentType.NetworkMicrophone:
                        networkMicrophonList.Add(model.IPAddress + model.HttpPortNo);
                        micCount++;
                        break;
                }
            }

            //No contiene la IP del registrante ya registrada en la lista de dispositivos registrados (en el tratamiento del ingreso).
            foreach (var item in targets)
            {
                switch (item.EquipmentType)
                {
                    case EquipmentSettingType.Recorder:
                        // A recorder is accepted only while fewer than recorderMax recorders exist
                        // and its channels still fit. With camera at 10 and a 4-channel recorder,
                        // 14 is within 16, so it is accepted and camera becomes 14; a second
                        // recorder then fails the recorder cap of one.
                        if (recorderCount < recorderMax) //Rá hasta que se alcance el límite de grabadoras registrables.
                        {
                            int dereCount = 0;
                            foreach (var item2 in item.RecorderInfo.CameraList.Values)
                            {
                                dereCount++;
                            }
                            dereCount += camera;
                            if (dereCount <= cameraMax) //Reclutamiento que no alcanza el límite de cámaras registrable
                            {
                                exceptionDevice.Add(item);
                                camera = dereCount;
                                recorderCount++;
                            }
                        }
                        break;
                    case EquipmentSettingType.IndependenceCamera:
                        // An independent camera is accepted while camera is below the cap. An
                        // address that is already registered adds no camera, so two entries at a
                        // registered address both pass without raising the count.
                        if (camera < cameraMax) //Debe ser pre- se alcanza el límite del registrante receptor.
                        {
                            exceptionDevice.Add(item);
                            if (!cameraAList.Contains(item.IpAddress + item.HttpPort))
                            {
                                //Sólo si no se puede sobreescribir.
                                camera++;
                            }
                        }
                        break;
                    case EquipmentSettingType.IndependenceEncoder:
                        // Encoders and microphones follow the same rule against their own caps and
                        // address lists.
                        if (encoderCount < encoderMax)  //Debe ser pre- se alcanza el límite del registrador del receptor.
                        {
                            exceptionDevice.Add(item);
                            if (!encoderList.Contains(item.IpAddress + item.HttpPort))
                            {
                                //Sólo si no se puede sobreescribir.
                                encoderCount++;
                            }

                        }
                        break;
                    case EquipmentSettingType.NetworkMicrophone:
                        if (micCount < micMax)  //Debe ser pre- se alcanza el límite del registrante receptor.
                        {
                            exceptionDevice.Add(item);
                            if (!networkMicrophonList.Contains(item.IpAddress + item.HttpPort))
                            {
                                //Sólo si no se puede sobreescribir.
                                micCount++;
                            }

                        }
                        break;
                }
            }
            return exceptionDevice;
        }

        /// <summary>
        /// Número de dispositivos registrados para versiones comerciales
        /// </summary>
        /// <param name="equipmentList">Lista de dispositivos registrados</param>
        /// <param name="targets">Dispositivos objetivo para el registro.</param>
        /// <param name="recorderMax">Límite de grabadores</param>
        /// <param name="cameraMax">Límite de cámaras</param>
        /// <param name="encoderMax">Límite de codificadores</param>
        /// <param name="micMax">Límite MIC de red</param>
        /// <returns>Listado de dispositivos limitados</returns>
        private List<EquipmentSettingDataModel> CheckDeviceCount(Collection<EquipmentModel> equipmentList,
            List<EquipmentSettingDataModel> targets, int recorderMax, int cameraMax, int encoderMax, int micMax)
        {
            // Counts registered devices by type, then accepts unregistered targets in list order
            // while their type is below its cap.
            int recorderCount = 0;
            int cameraCount = 0;
            int encoderCount = 0;
            int micCount = 0;
            var exceptionDevice = new List<EquipmentSettingDataModel>();  //Objetivos de registro de dispositivos no limitados

            //Tratamiento para la carga de dispositivos registrados en la actualidad.
            foreach (EquipmentModel model in equipmentList)
            {
                switch (model.EquipmentType)
                {
                    case (int) MiscDefinition.DeviceEditor.EquipmentType.Recorder: recorderCount++; break;
                    case (int) MiscDefinition.DeviceEditor.EquipmentType.IndependecyCamera: cameraCount++; break;
                    case (int)MiscDefinition.DeviceEditor.EquipmentType.IndependenceEncoder: encoderCount++; break;
                    case (int)MiscDefinition.DeviceEditor.EquipmentType.NetworkMicrophone: micCount++; break;
                }
            }

            foreach (var item in targets)
            {
                switch (item.EquipmentType)
                {
                    case EquipmentSettingType.Recorder:
                        // For example, with a recorder cap of 2 and one registered recorder, the
                        // first new recorder is accepted and raises the count to 2, and the next
                        // one is rejected.
                        if (!item.IsRegistered && recorderCount < recorderMax) //Rá hasta que se alcance el límite de grabadoras registrables.
                        {
                                exceptionDevice.Add(item);
                                recorderCount++;
                        }
                        break;
                    case EquipmentSettingType.IndependenceCamera:
                        if (!item.IsRegistered && cameraCount < cameraMax) //Hasta que se alcance el límite de cámaras registrables
                        {
                            exceptionDevice.Add(item);
                            cameraCount++;
                        }
                        break;
                    case EquipmentSettingType.IndependenceEncoder:
                        if (!item.IsRegistered && encoderCount < encoderMax)  //Hasta el límite de codificadores registrables
                        {
                            exceptionDevice.Add(item);
                            encoderCount++;

                        }
                        break;
                    case EquipmentSettingType.NetworkMicrophone:
                        if (!item.IsRegistered && micCount < micMax)  //Hasta el límite MIC de red registrable
                        {
                            exceptionDevice.Add(item);
                            micCount++;
                        }
                        break;
                }
            }
            // The returned list holds the allowed devices; the caller flags every other
            // unregistered entry as over the limit.
            return exceptionDevice;

        }
    }
}
