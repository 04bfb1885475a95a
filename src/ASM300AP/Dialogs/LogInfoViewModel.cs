/*
 * Wraps a log entry record for display and binding. The constructor copies the readable and
 * writable public properties of a source LogInfoModel onto the new instance by reflection, after
 * which the View* strings are filled through setters that raise PropertyChanged. ViewIcon is
 * recomputed on each read from equipment and camera validity, the logged-on user's camera
 * partition and play permission, a "Recorder" type check, a network mic check and RepFlag, using
 * GetCameraParentID to pick which equipment id is checked. IsForgetResultRegisteration is derived
 * from the stored result and report strings and has no setter, so bindings learn of its changes
 * only through RaisedIsForgetResultRegisterationPropertyChanged.
 */
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Equipments.NetworkMic;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    public class LogInfoViewModel : LogInfoModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Command category name that ViewIcon passes to QueryCommandCategory.
        /// </summary>
        private const string CATEGORY_TYPE_PLAY = "play";
        /// <summary>
        /// Exact string that IsForgetResultRegisteration compares against; null or an empty string
        /// does not match it.
        /// </summary>
        private const string SPACE = " ";

        /// <summary>
        /// Each backing field is written only by its matching property setter, so every assignment
        /// raises PropertyChanged.
        /// </summary>
        private string _viewAlarmDateTime;
        private string _viewDayOfWeek;
        private string _viewAlarmType;
        private string _viewCameraName;
        private string _viewReport;
        private string _viewSex;
        private string _viewAge;
        private string _viewGroup;
        private string _viewCountry;
        private string _viewResult;

        public LogInfoViewModel(LogInfoModel source)
            : base()
        {
            // A null source leaves the instance with the defaults from the base constructor.
            if (source != null)
            {
                // Properties come from the source's runtime type, and values are assigned as they
                // are, so reference-type values end up shared between the source and this
                // instance.
                foreach (PropertyInfo info in source.GetType().GetProperties())
                {
                    // Get-only properties are skipped because they cannot be assigned.
                    if (info.CanRead && info.CanWrite)
                    {
                        info.SetValue(this, info.GetValue(source));
                    }
                }
            }
        }

        /// <summary>
        /// Raised IsForgetResultRegisteration property changed.
        /// </summary>
        public void RaisedIsForgetResultRegisterationPropertyChanged()
        {
            // Needed because IsForgetResultRegisteration is computed and neither the ViewResult
            // nor the ViewReport setter raises a notification for it.
            this.OnPropertyChanged("IsForgetResultRegisteration");
        }

        /// <summary>
        /// Determines whether [is valid equipment and camera] [the specified equipment identifier].
        /// </summary>
        /// <param name="equipmentId">The equipment identifier.</param>
        /// <param name="cameraId">The camera identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is valid equipment and camera] [the specified equipment identifier]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValidEquipmentAndCamera(int equipmentId, int cameraId)
        {
            // All four checks must pass, and && short-circuits, so the permission lookups run only
            // for an equipment id that is valid and has a camera key. The equipment id and the
            // camera id are each looked up in the user's EnableCameras under their own target
            // kind.
            if (EquipmentManager.IsValidEquipmentId(equipmentId)
                    && EquipmentManager.GetCameraKeyFromId(equipmentId, cameraId) != null
                    && PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains((int)CameraPartition.TargetKind.EQUIPMENT_ID, equipmentId)
                    && PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains((int)CameraPartition.TargetKind.CAMERA_ID, cameraId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Get CameraPerentID
        /// </summary>
        /// <returns>int</returns>
        private int GetCameraParentID()
        {
            // By default the entry's own equipment id is the camera's parent.
            int equipmentId = base.EquipmentId;

            // When the entry's equipment id is an FM server id, the parent is looked up from the
            // camera id instead. For example, if EquipmentId is an FM server id, the result is
            // GetEquipmentID(CameraId); otherwise EquipmentId is returned unchanged.
            if (FMServerDataManager.Instance.CheckFMServerID(base.EquipmentId))
            {
                equipmentId = FMServerDataManager.Instance.GetEquipmentID(base.CameraId);
            }
            return equipmentId;
        }

        /// <summary>
        /// Gets a value indicating whether this instance can run video.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can run video; otherwise, <c>false</c>.
        /// </value>
        public bool ViewIcon
        {
            get
            {
                // The resolved parent id is used for both the validity check and the Type lookup,
                // while the camera id stays the entry's own CameraId.
                int equipmentId = GetCameraParentID();
                bool visible = false;
                // The conditions short-circuit from left to right. String == compares values, so a
                // null returned by GetInfo yields false rather than throwing. Nothing raises
                // PropertyChanged for ViewIcon, so a binding sees a new value only when it reads
                // the property again.
                if (IsValidEquipmentAndCamera(equipmentId, base.CameraId) == true
                    && PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_PLAY) == true
                    && "Recorder" == EquipmentManager.Instance.GetInfo(equipmentId, "Type", null)
                    && MicInfoManager.Instance.CheckNetworkMic(base.CameraId) == false
                    && base.RepFlag == true)
                {
                    visible = true;
                }
                return visible;
            }
        }

        /// <summary>
        /// Gets ViewAlarmDateTime
        /// </summary>
        public string ViewAlarmDateTime
        {
            get
            {
                return _viewAlarmDateTime;
            }
            set
            {
                _viewAlarmDateTime = value;
                // The explicit name equals what CallerMemberName would supply from inside this
                // setter.
                OnPropertyChanged("ViewAlarmDateTime");
            }
        }

        /// <summary>
        /// Gets ViewDayOfWeek
        /// </summary>
        public string ViewDayOfWeek
        {
            get
            {
                return _viewDayOfWeek;
            }
            set
            {
                _viewDayOfWeek = value;
                OnPropertyChanged("ViewDayOfWeek");
            }
        }

        /// <summary>
        /// Gets ViewAlarmType
        /// </summary>
        public string ViewAlarmType
        {
            get
            {
                return _viewAlarmType;
            }
            set
            {
                _viewAlarmType = value;
                OnPropertyChanged("ViewAlarmType");
            }
        }

        /// <summary>
        /// Gets ViewCameraName
        /// </summary>
        public string ViewCameraName
        {
            get
            {
                return _viewCameraName;
            }
            set
            {
                _viewCameraName = value;
                OnPropertyChanged("ViewCameraName");
            }
        }

        /// <summary>
        /// Gets ViewReport
        /// </summary>
        public string ViewReport
        {
            get
            {
                return _viewReport;
            }
            set
            {
                _viewReport = value;
                OnPropertyChanged("ViewReport");
            }
        }

        /// <summary>
        /// Gets ViewSex
        /// </summary>
        public string ViewSex
        {
            get
            {
                return _viewSex;
            }
            set
            {
                _viewSex = value;
                OnPropertyChanged("ViewSex");
            }
        }

        /// <summary>
        /// Gets ViewAge
        /// </summary>
        public string ViewAge
        {
            get
            {
                return _viewAge;
            }
            set
            {
                _viewAge = value;
                OnPropertyChanged("ViewAge");
            }
        }

        /// <summary>
        /// Gets ViewGroup
        /// </summary>
        public string ViewGroup
        {
            get
            {
                return _viewGroup;
            }
            set
            {
                _viewGroup = value;
                OnPropertyChanged("ViewGroup");
            }
        }

        /// <summary>
        /// Gets ViewCountry
        /// </summary>
        public string ViewCountry
        {
            get
            {
                return _viewCountry;
            }
            set
            {
                _viewCountry = value;
                OnPropertyChanged("ViewCountry");
            }
        }

        /// <summary>
        /// Gets ViewResult
        /// </summary>
        public string ViewResult
        {
            get
            {
                return _viewResult;
            }
            set
            {
                _viewResult = value;
                OnPropertyChanged("ViewResult");
            }
        }

        /// <summary>
        /// Gets IsForgetResultRegisteration
        /// </summary>
        public bool IsForgetResultRegisteration
        {
            get
            {
                // The result is false whenever _viewResult is not exactly a single space. When it
                // is a single space, the result is true unless _viewReport is also a single space.
                // For example, result " " with report "abc" gives true, result " " with report " "
                // gives false, and a null result gives false.
                bool retVal = true;

                if (this._viewResult == SPACE)
                {
                    if (this._viewReport == SPACE)
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }

                return retVal;
            }
        }

        #region パブリック イベント

        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected メソッド

        /// <summary>Raises the PropertyChanged event.</summary>
        /// <param name="propertyName">The property name.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional reads the handler once, so nothing is invoked when there are no
            // subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
