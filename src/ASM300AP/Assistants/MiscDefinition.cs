namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Codes the device editor reads from and writes to the database.
    /// </summary>
    public static class MiscDefinition
    {
        /// <summary>Codes of the device editor.</summary>
        public static class DeviceEditor
        {
            /// <summary>Kind of a registered equipment (EquipmentModel.EquipmentType).</summary>
            public enum EquipmentType
            {
                Recorder = 0,
                IndependecyCamera = 1,
                IndependenceEncoder = 2,
                NetworkMicrophone = 4,
            }
        }

        /// <summary>Ordinals of numbered items.</summary>
        public static class Item
        {
            /// <summary>First and second item.</summary>
            public enum ItemOrdinal
            {
                Ordinal_0 = 0,
                Ordinal_1 = 1,
            }
        }

        /// <summary>Results of the database calls.</summary>
        public static class Result
        {
            /// <summary>Result common to the calls.</summary>
            public enum Common
            {
                OK = 0,
            }
        }

        /// <summary>Video compression formats beyond CompressType.</summary>
        public static class VideoCompressFormat
        {
            /// <summary>Primary stream of a camera sending four streams (CameraModel.CompressType).</summary>
            public const int PRIMARY4STREAM = 8;
        }

        /// <summary>Camera codes.</summary>
        public static class Camera
        {
            /// <summary>Camera types of the 360 degree fisheye cameras (CameraModel.PanTiltType).</summary>
            public static class ReverseType
            {
                /// <summary>360 degree fisheye camera as the recorder reports it.</summary>
                public const int FishEye360Dcu = 26;

                /// <summary>360 degree fisheye camera as the program registers it.</summary>
                public const int FE360Dcu = 27;
            }
        }
    }
}
