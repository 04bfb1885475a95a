// Stand-in for the database service of the server PC (ASDBRemoteObject): system settings, CAL servers, mail.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    public sealed partial class AsdbService
    {
        public int GetSystemInfo(ref BasicSettingModel basicSetting)
        {
            return GetSetting(ref basicSetting);
        }

        public int UpdateSystemInfo(BasicSettingModel basicSetting)
        {
            return SetSetting(basicSetting);
        }

        public int GetSystemSetting(ref SystemSettingModel systemSetting)
        {
            // the HTTP proxy is the one the communication settings keep (UpdateNetworkInfo)
            NetworkSettingModel network = null;
            GetSetting(ref network);
            int result = GetSetting(ref systemSetting);
            systemSetting.HttpProxyAddress = network.HttpProxyAddress;
            systemSetting.HttpProxyPortNo = network.HttpProxyPortNo;
            return result;
        }

        public int GetCalSetting(ref List<CalServerSettingModel> calServers)
        {
            lock (_data.Lock)
            {
                calServers = _data.CalServers.All();
                return OK;
            }
        }

        public int SetCalSetting(List<CalServerSettingModel> calServers)
        {
            lock (_data.Lock)
            {
                foreach (CalServerSettingModel server in calServers ?? new List<CalServerSettingModel>())
                {
                    if (!_data.CalServers.Update(server))
                    {
                        _data.CalServers.Insert(server);
                    }
                }
                _data.Touch();
                return OK;
            }
        }

        public int DeleteCalSetting(List<CalServerSettingModel> calServers)
        {
            lock (_data.Lock)
            {
                List<int> ids = (calServers ?? new List<CalServerSettingModel>()).Select(s => s.CalServerID).ToList();
                _data.CalServers.DeleteWhere(s => ids.Contains(s.CalServerID));
                _data.Touch();
                return OK;
            }
        }

        public int SetPCMORSettingData(List<PCMORSettingModel> settings)
        {
            lock (_data.Lock)
            {
                foreach (PCMORSettingModel setting in settings ?? new List<PCMORSettingModel>())
                {
                    _data.PcMorSettings[setting.CameraID] = AsdbData.Copy(setting);
                }
                _data.Touch();
                return OK;
            }
        }

        public int DeletePCMORSettingData(int cameraId)
        {
            lock (_data.Lock)
            {
                if (!_data.PcMorSettings.Remove(cameraId))
                {
                    return ERR;
                }
                _data.Touch();
                return OK;
            }
        }

        public int GetExternalConnectionInfo(ref ExternalConnInfoSettingModel externalConnection)
        {
            return GetSetting(ref externalConnection);
        }

        public int SetExternalConnectionInfo(ExternalConnInfoSettingModel externalConnection)
        {
            return SetSetting(externalConnection);
        }

        public int GetNetworkInfoSetting(ref NetworkSettingModel networkSetting)
        {
            return GetSetting(ref networkSetting);
        }

        public int UpdateNetworkInfo(NetworkSettingModel networkSetting)
        {
            return SetSetting(networkSetting);
        }

        public int GetMaxMonitorSetting(ref MaxMonitorSettingModel maxMonitorSetting)
        {
            return GetSetting(ref maxMonitorSetting);
        }

        public int GetLiveMonitorInfo(ref LiveMonitorSettingModel liveMonitorSetting)
        {
            return GetSetting(ref liveMonitorSetting);
        }

        public int GetDispTextSetting(ref DispTextSettingModel dispTextSetting)
        {
            return GetSetting(ref dispTextSetting);
        }

        public int UpdateDispTextSetting(DispTextSettingModel dispTextSetting)
        {
            return SetSetting(dispTextSetting);
        }

        public int GetPerformanceInfo(out PerformanceSettingModel performanceSetting)
        {
            performanceSetting = null;
            return GetSetting(ref performanceSetting);
        }

        public int UpdatePerformanceInfo(PerformanceSettingModel performanceSetting)
        {
            return SetSetting(performanceSetting);
        }

        public int GetErrorInfoSetting(out ErrorSettingModel errorSetting)
        {
            errorSetting = null;
            return GetSetting(ref errorSetting);
        }

        public int UpdateErrorInfo(ErrorSettingModel errorSetting)
        {
            return SetSetting(errorSetting);
        }

        public int GetDownLoadSetting(ref DownLoadSettingModel downloadSetting)
        {
            return GetSetting(ref downloadSetting);
        }

        public int GetTimelineServerSetting(ref TimelineServerSettingModel timelineServerSetting)
        {
            return GetSetting(ref timelineServerSetting);
        }

        public int GetMailSetting(ref Collection<MailSettingData> mailSettings)
        {
            lock (_data.Lock)
            {
                mailSettings = new Collection<MailSettingData>(_data.Mails.All());
                return OK;
            }
        }

        public int AddMailSetting(MailSettingData mail)
        {
            if (mail == null || string.IsNullOrEmpty(mail.MailAddr))
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (_data.Mails.Where(m => string.Equals(m.MailAddr, mail.MailAddr, StringComparison.OrdinalIgnoreCase)).Count > 0)
                {
                    return ERR;
                }
                mail.MailID = 0;
                _data.Mails.Insert(mail);
                _data.Touch();
                return OK;
            }
        }

        public int UpdateMailSetting(MailSettingData mail)
        {
            if (mail == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (!_data.Mails.Update(mail))
                {
                    return ERR;
                }
                _data.Touch();
                return OK;
            }
        }

        public int DeleteMailSetting(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                _data.Mails.DeleteWhere(m => idList.Contains(m.MailID));
                _data.Touch();
                return OK;
            }
        }

        public int GetDBSyncDt(ref DateTime syncDateTime)
        {
            lock (_data.Lock)
            {
                syncDateTime = _data.LastUpdate;
                return OK;
            }
        }

        public void ASMServiceManagerReboot()
        {
            _state.RestartAsmServices();
        }
    }
}
