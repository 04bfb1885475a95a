using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Writes the operation log of what the user does on the monitors, with the screen it was done on and
    /// the equipment and camera it was done to.
    /// </summary>
    public static class CommonControlEvent
    {
        private const string FORM_MAIN = "OPE_LOG_FORMNAME_MAIN";
        private const string FORM_FULLSCREEN = "OPE_LOG_FORMNAME_FULLSCREEN";
        private const string FORM_MAP = "OPE_LOG_FORMNAME_MAP";
        private const string FORM_LIVE = "OPE_LOG_FORMNAME_LIVEMAIN";

        /// <summary>Writes the operation on the camera, done on the operation monitor or in full-screen mode.</summary>
        public static void OperationLogWriterLap(string logMessage, int equipmentID, int cameraID, bool fullScreen)
        {
            OperationLogWriter.Write(logMessage, equipmentID, cameraID, fullScreen ? FORM_FULLSCREEN : FORM_MAIN);
        }

        /// <summary>Writes the operation on the camera, done in full-screen mode, on the map or on a live monitor.</summary>
        public static void OperationLogWriterLap(string logMessage, int equipmentID, int cameraID, bool fullScreen, bool map, bool live)
        {
            OperationLogWriter.Write(logMessage, equipmentID, cameraID, FormName(fullScreen, map, live));
        }

        /// <summary>
        /// Writes the operation done on the operation monitor whose data is given, for the camera of its selected area,
        /// or for every camera shown when allInfo is set; equipment and camera tell which of the two the log names.
        /// </summary>
        public static void OperationLogWriterLap(string logMessage, bool equipment, bool camera, bool allInfo, OperationContentData data)
        {
            OperationLogWriterLap(logMessage, equipment, camera, allInfo, data, false);
        }

        /// <summary>As the one above; fullScreen names the full-screen form even when the monitor does not know it is full screen.</summary>
        public static void OperationLogWriterLap(string logMessage, bool equipment, bool camera, bool allInfo, OperationContentData data, bool fullScreen)
        {
            if (data == null)
            {
                if (!camera)
                {
                    OperationLogWriter.Write(logMessage, 0, 0, fullScreen ? FORM_FULLSCREEN : FORM_MAIN);
                }
                return;
            }
            string form = FormName(fullScreen || data._flgFullScreenForm, false, data.TabId != 0);
            if (allInfo)
            {
                foreach (var area in data._areaInfo)
                {
                    if (area.imageInfo.cameraID == 0)
                    {
                        continue;
                    }
                    OperationLogWriter.Write(logMessage, equipment ? area.imageInfo.equipmentID : 0, camera ? area.imageInfo.cameraID : 0, form);
                }
                return;
            }

            int equipmentID = 0;
            int cameraID = 0;
            if (data._selectArea >= 0 && data._selectArea < data._areaInfo.Length)
            {
                var selected = data._areaInfo[data._selectArea].imageInfo;
                equipmentID = equipment ? selected.equipmentID : 0;
                cameraID = selected.cameraID;
            }
            // nothing is written for a camera operation while no camera is selected
            if (camera && cameraID == 0)
            {
                return;
            }
            OperationLogWriter.Write(logMessage, equipmentID, camera ? cameraID : 0, form);
        }

        private static string FormName(bool fullScreen, bool map, bool live)
        {
            if (fullScreen)
            {
                return FORM_FULLSCREEN;
            }
            if (map)
            {
                return FORM_MAP;
            }
            return live ? FORM_LIVE : FORM_MAIN;
        }
    }
}
