// Stand-in for the database service of the server PC: a row of its user table.
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
/// <summary>A user of the stand-in's user table: the account and its rights.</summary>
    [Serializable]
    public sealed class UserRecord
    {
        public UserRecord()
        {
            EnableEquipments = new List<int>();
            EnableCameras = new List<int>();
        }

        public UserDataModel User { get; set; }

        /// <summary>Password in the stored form (DBCommon.StringToTDes).</summary>
        public string Password { get; set; }

        /// <summary>End of the password's validity; null when it does not end.</summary>
        public DateTime? PasswordLimit { get; set; }

        /// <summary>Days a new password is valid; 0 when passwords do not expire.</summary>
        public int PasswordValidDays { get; set; }

        /// <summary>Equipments given to the user; with EnableCameras empty the user has no partition.</summary>
        public List<int> EnableEquipments { get; set; }

        /// <summary>Cameras given to the user.</summary>
        public List<int> EnableCameras { get; set; }
    }
}
