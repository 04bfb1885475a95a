using System;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>Applies a database saved by an older version: what it finds about the equipment it cannot take over.</summary>
    public class SqlApplyOldDatabaseSetting
    {
        /// <summary>A recorder and camera (with the group or map it is used in) named in a database being applied.</summary>
        [Serializable]
        public class RecorderCameraInfo
        {
            /// <summary>ID of the recorder ("--" as name when the camera stands alone).</summary>
            public string recorderId = string.Empty;

            /// <summary>Name of the recorder.</summary>
            public string recorderName = string.Empty;

            /// <summary>Catalog name of the recorder.</summary>
            public string recorderCatalogName = string.Empty;

            /// <summary>Name of the camera.</summary>
            public string cameraName = string.Empty;

            /// <summary>Catalog name of the camera.</summary>
            public string cameraCatalogName = string.Empty;

            /// <summary>Group the camera is shown in.</summary>
            public string groupName = string.Empty;

            /// <summary>Map the camera is placed on.</summary>
            public string mapName = string.Empty;
        }
    }
}
