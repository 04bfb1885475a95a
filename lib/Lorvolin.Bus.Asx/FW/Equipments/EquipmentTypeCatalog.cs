/*
 * Maps an equipment catalog name to what the program knows of that model. A fixed table pairs each
 * name pattern with a "key=value;..." information string, and both are turned once into anchored,
 * case-insensitive regexes and dictionaries. Find tries the patterns in table order and wraps the
 * first match's items in a new EquipmentType, returning null for a name it does not know.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The equipment models the program works with, matched by catalog name.
    /// Models are matched in order; the first pattern that matches the whole catalog name wins.
    /// </summary>
    internal static class EquipmentTypeCatalog
    {
        /// <summary>Catalog-name pattern and the model's information ("key=value;...").</summary>
        private static readonly string[][] MODELS =
        {
            new[] { @"WJ-ND300.*", "Type=Recorder;IconType=ND300;CapabilityInfo=False" },
            new[] { @"WJ-ND400.*", "Type=Recorder;IconType=ND400;CapabilityInfo=False" },
            new[] { @"WJ-HD600.*", "Type=Recorder;IconType=HD600;CapabilityInfo=False" },
            new[] { @"WJ-HD3\d\d.*", "Type=Recorder;IconType=HD300;CapabilityInfo=False" },
            new[] { @"WJ-NV200.*", "Type=Recorder;IconType=NV200;CapabilityInfo=False" },
            new[] { @"WJ-NX100.*", "Type=Recorder;IconType=NX100;CapabilityInfo=False;Mp4Download=True" },
            new[] { @"WJ-NX200.*", "Type=Recorder;IconType=NX200;CapabilityInfo=False;Mp4Download=True" },
            new[] { @"WJ-NX300.*", "Type=Recorder;IconType=NX300;CapabilityInfo=False;Mp4Download=True" },
            new[] { @"WJ-NX400.*", "Type=Recorder;IconType=NX400;CapabilityInfo=False;Mp4Download=True" },
            new[] { @"WJ-NXL?\d{3}.*", "Type=Recorder;IconType=NX400;CapabilityInfo=False;Mp4Download=True" },
            new[] { @"WJ-GXE\d{3}.*", "Type=Encoder;IconType=ENCODER;CapabilityInfo=False;DefaultPanTiltType=0;DefaultCompressType=3;DefaultStreamType=1;DefaultResolutionType=1;DefaultFrameRate=30;ResolutionTypes=1,8,10,15,16" },
            new[] { @"WJ-GXD\d{3}.*", "Type=Decoder;IconType=DECODER;CapabilityInfo=False;DefaultPanTiltType=0;DefaultCompressType=3;DefaultStreamType=1;DefaultResolutionType=1;DefaultFrameRate=30;ResolutionTypes=1,8,10,15,16" },
            new[] { @"ASF9\d\d.*", "Type=FMServer;IconType=FMSERVER;CapabilityInfo=False" },
            new[] { @"POS.*", "Type=POS;IconType=POS;CapabilityInfo=False" },
            new[] { @"WV-SMR\d+.*", "Type=NetworkMic;IconType=MIC;CapabilityInfo=False;DefaultPanTiltType=0" },
            new[] { @"WV-S[A-Z]*6\d{3}.*", "Type=Camera;IconType=PTZ;CapabilityInfo=True;AutoTracking=True;Mp4Download=True;DefaultPanTiltType=1;SwivelControl=True;DefaultCompressType=3;DefaultStreamType=1;DefaultResolutionType=1;DefaultFrameRate=30;ResolutionTypes=1,8,10,15,16" },
            new[] { @"WV-X6\d{3}.*", "Type=Camera;IconType=PTZ;CapabilityInfo=True;AutoTracking=True;Mp4Download=True;DefaultPanTiltType=1;SwivelControl=True;DefaultCompressType=3;DefaultStreamType=1;DefaultResolutionType=1;DefaultFrameRate=30;ResolutionTypes=1,8,10,15,16" },
            new[] { @"WV-.*", "Type=Camera;IconType=CAMERA;CapabilityInfo=True;AutoTracking=False;Mp4Download=True;DefaultPanTiltType=0;SwivelControl=False;DefaultCompressType=3;DefaultStreamType=1;DefaultResolutionType=1;DefaultFrameRate=30;ResolutionTypes=1,8,10,15,16" },
        };

        /// <summary>
        /// Built once, when the class is first used: each pattern is wrapped as ^(?:pattern)$ so it
        /// must match the whole name, ignoring case, and each information string is split at ';'
        /// and then at '=', so "ResolutionTypes=1,8,10,15,16" keeps "1,8,10,15,16" as one value.
        /// </summary>
        private static readonly List<KeyValuePair<Regex, Dictionary<string, string>>> _models = MODELS
            .Select(m => new KeyValuePair<Regex, Dictionary<string, string>>(
                new Regex("^(?:" + m[0] + ")$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant),
                m[1].Split(';').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1])))
            .ToList();

        /// <summary>The model a catalog name names, or null when the program does not know it.</summary>
        public static EquipmentType Find(string catalogName)
        {
            // A null or empty name matches nothing.
            if (string.IsNullOrEmpty(catalogName))
            {
                return null;
            }
            // The order decides the result: "WV-SMR10" reaches the NetworkMic pattern before the
            // catch-all "WV-.*", and "WJ-NX100" gets IconType NX100 before the broader
            // "WJ-NXL?\d{3}.*" pattern would give it NX400.
            foreach (var model in _models)
            {
                // Surrounding spaces are ignored, so " wv-x6531n " is tried as "wv-x6531n" and,
                // with case ignored, matches "WV-X6\d{3}.*" as a PTZ camera. It misses the pattern
                // above that one because that pattern needs an S after "WV-".
                if (model.Key.IsMatch(catalogName.Trim()))
                {
                    // The name kept is the one passed, untrimmed. EquipmentType copies the
                    // dictionary, so callers cannot change the shared table through it.
                    return new EquipmentType(catalogName, model.Value);
                }
            }
            // A name of only spaces also ends here: trimmed to "", it cannot match, because every
            // pattern starts with literal text.
            return null;
        }
    }
}
