/*
 * Sends camera settings over HTTP. SendCgi opens one HttpConnection for the camera, maps each
 * named parameter list to a CGI path through CgiPaths, and hands each list with its path to
 * SendCgiForEquipmentSetting.Send. A channel number at the end of a list name is moved into a ch
 * parameter before the path lookup. An unknown name stops the loop at once with an exception.
 * Requests the camera refuses are gathered and reported together after every list has been tried.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Sends a camera's settings: each CGI list of DeviceSettingAssistant.GetCameraCgiList becomes
    /// one request to the camera's CGI of that name.
    /// </summary>
    public class CameraAdvancedSetting
    {
        /// <summary>Camera CGI path of each CGI list name.</summary>
        public static readonly IDictionary<string, string> CgiPaths = new Dictionary<string, string>
        {
            { DeviceSettingAssistant.Camera_Setting_Basic_Cgi, "/cgi-bin/set_basic" },
            { DeviceSettingAssistant.Camera_Setting_Camfunc_Cgi, "/cgi-bin/set_camfunc" },
            { DeviceSettingAssistant.Camera_Setting_Adjust_Cgi, "/cgi-bin/set_adjust" },
            { DeviceSettingAssistant.Camera_Setting_CamCtrl_Cgi, "/cgi-bin/set_camctrl" },
            { DeviceSettingAssistant.Camera_Setting_H264_Cgi, "/cgi-bin/set_h264" },
            { DeviceSettingAssistant.Camera_Setting_H264_2_Cgi, "/cgi-bin/set_h264_2" },
            { DeviceSettingAssistant.Camera_Setting_H264_3_Cgi, "/cgi-bin/set_h264_3" },
            { DeviceSettingAssistant.Camera_Setting_H264_4_Cgi, "/cgi-bin/set_h264_4" },
            { DeviceSettingAssistant.Camera_Setting_Mpeg_Cgi, "/cgi-bin/set_mpeg4" },
            { DeviceSettingAssistant.Camera_Setting_Mpeg_2_Cgi, "/cgi-bin/set_mpeg4_2" },
            { DeviceSettingAssistant.Camera_Setting_Mpeg_3_Cgi, "/cgi-bin/set_mpeg4_3" },
            { DeviceSettingAssistant.Camera_Setting_Mpeg_4_Cgi, "/cgi-bin/set_mpeg4_4" },
            { DeviceSettingAssistant.Camera_Setting_Change_H264_Mpeg_Cgi, "/cgi-bin/set_stream_mode" },
            { DeviceSettingAssistant.Camera_Setting_Change_Langtxt_Cgi, "/cgi-bin/set_langtxt" },
            { DeviceSettingAssistant.Camera_Setting_Vmdarea_Cgi, "/cgi-bin/set_vmdarea" },
            { DeviceSettingAssistant.Camera_Setting_Setdata_Cgi, "/cgi-bin/setdata" },
            { DeviceSettingAssistant.Camera_Setting_RegAddr_Cgi, "/cgi-bin/set_regaddr" },
            { DeviceSettingAssistant.Camera_Setting_ImagePattern_Cgi, "/cgi-bin/set_imagepattern" },
            { DeviceSettingAssistant.Camera_Setting_ImageMode_Cgi, "/cgi-bin/set_imagemode" },
        };

        /// <summary>
        /// Matched case-sensitively (ordinal), and only its last occurrence in a list name counts.
        /// </summary>
        private const string ChannelSuffix = "_Ch";

        /// <summary>
        /// Sends every non-empty CGI list to the camera. A list named with a channel ("..._ChN",
        /// see DeviceSettingAssistant.CreateCgiListForEachChannel) goes to that channel (ch=N).
        /// </summary>
        /// <exception cref="InvalidOperationException">a CGI name is unknown or the camera refused a request</exception>
        public void SendCgi(Dictionary<string, Dictionary<string, string>> cgis, string ipAddress, int port, string userId, SecureString password,
            bool useProxy, string proxyAddress, int proxyPort, bool ssl, HttpConnection.AuthenticationType authentication)
        {
            // With no lists, nothing is sent and no connection object is created.
            if (cgis == null)
            {
                return;
            }
            HttpConnection connection = new HttpConnection(ipAddress, port, proxyAddress, proxyPort, useProxy, userId, password, ssl, authentication);
            List<string> refused = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> cgi in cgis)
            {
                // Null or empty lists are skipped, so they neither send a request nor count as
                // refused.
                if (cgi.Value == null || cgi.Value.Count == 0)
                {
                    continue;
                }
                string name = cgi.Key;
                // Copied so that adding ch below never changes the caller's dictionary.
                Dictionary<string, string> parameters = new Dictionary<string, string>(cgi.Value);
                int index = name.LastIndexOf(ChannelSuffix, StringComparison.Ordinal);
                int channel;
                // index > 0 keeps a name that starts with the suffix whole. NumberStyles.None
                // accepts digits only, so a tail of "3" passes but "-3", " 3" or "x" do not. For
                // example, "Name_Ch3" becomes "Name" with ch=3, while "Name_Chx" is looked up
                // unchanged. A ch already in the list is overwritten.
                if (index > 0 && int.TryParse(name.Substring(index + ChannelSuffix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out channel))
                {
                    name = name.Substring(0, index);
                    parameters["ch"] = channel.ToString(CultureInfo.InvariantCulture);
                }
                string path;
                if (!CgiPaths.TryGetValue(name, out path))
                {
                    // Thrown before the remaining lists are tried; requests already sent in this
                    // call are not undone.
                    throw new InvalidOperationException("Unknown camera CGI: " + cgi.Key);
                }
                if (!SendCgiForEquipmentSetting.Send(connection, path, parameters))
                {
                    // The original key, suffix included, is kept so the message names the exact
                    // list.
                    refused.Add(cgi.Key);
                }
            }
            if (refused.Count > 0)
            {
                // Raised only after every list was tried. The message names the camera by address
                // and port and lists each refused key, separated by commas.
                throw new InvalidOperationException(ipAddress + ":" + port + " refused " + string.Join(", ", refused));
            }
        }
    }
}
