using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Logic.SMRemoteObject
{
    /// <summary>
    /// The program's part of a database save and restore and what the last restore reported: the service
    /// manager saves the database into the file, SaveDBDataLocal then adds this PC's settings files to it
    /// (progress 50 to 100), and RestoreLocalFiles writes them back when the file is loaded; the restore
    /// report comes from the service manager.
    /// </summary>
    public class DatabaseMaintenance : IDisposable
    {
        /// <summary>Element of a saved file holding this PC's settings files.</summary>
        public const string LOCAL_FILES_ELEMENT = "LocalFiles";

        /// <summary>Progress when the local part begins.</summary>
        public const int LOCAL_START_PERCENT = 50;

        private readonly object _lock = new object();
        private string _saveFilePath;
        /// <summary>
        /// Volatile because the save thread writes it while other threads read it without the lock.
        /// </summary>
        private volatile int _progress = 100;
        private RestoreReport _report;
        private bool _disposed;

        /// <summary>Progress of SaveDBDataLocal (50 to 100; 100 when nothing runs).</summary>
        public int Progress
        {
            get { return _progress; }
        }

        /// <summary>Equipments the last restore took over without a log-on ID.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> GetTargetList
        {
            get { return Report.TargetList; }
        }

        /// <summary>Equipments the last restore left out.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> OtherEquipmentList
        {
            get { return Report.OtherEquipmentList; }
        }

        /// <summary>Group entries the last restore removed with a left-out equipment.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> OtherEquipmentGroupList
        {
            get { return Report.OtherEquipmentGroupList; }
        }

        /// <summary>Map entries the last restore removed with a left-out equipment.</summary>
        public List<SqlApplyOldDatabaseSetting.RecorderCameraInfo> OtherEquipmentMapList
        {
            get { return Report.OtherEquipmentMapList; }
        }

        /// <summary>The log-on ID the last restore gave to equipments without one.</summary>
        public string EquipmentLoginId
        {
            get { return Report.EquipmentLoginId; }
        }

        /// <summary>Whether the last restore took over an equipment without a usable log-on ID.</summary>
        public bool EquipmentLoginIdDisableFlag
        {
            get { return Report.EquipmentLoginIdDisableFlag; }
        }

        /// <summary>The file the next SaveDBDataLocal completes.</summary>
        public void SetSaveFilePath(string filePath)
        {
            lock (_lock)
            {
                _saveFilePath = filePath;
                // A new save drops the cached report, so the next read asks the service manager
                // again.
                _report = null;
            }
        }

        /// <summary>Adds this PC's settings files (the folder of the setting SettingsINIFilePath) to the saved file,
        /// on a thread of its own; Progress runs from 50 to 100.</summary>
        public void SaveDBDataLocal()
        {
            string path;
            // The path is copied under the lock, so a later SetSaveFilePath cannot change a save
            // already running.
            lock (_lock)
            {
                path = _saveFilePath;
            }
            // Set before the thread starts, so a poll right after the call sees 50 and not the 100
            // of an earlier run.
            _progress = LOCAL_START_PERCENT;
            Thread thread = new Thread(() => AddLocalFiles(path)) { IsBackground = true, Name = "SaveDBDataLocal" };
            thread.Start();
        }

        /// <summary>
        /// Writes the settings files SaveDBDataLocal added to the saved file back into this PC's settings folder;
        /// false when they could not be written.
        /// </summary>
        public static bool RestoreLocalFiles(string path)
        {
            try
            {
                string settingsFolder = SettingsFolder();
                // A file without the local part writes nothing and still returns true.
                foreach (XElement file in XDocument.Load(path).Root.Elements(LOCAL_FILES_ELEMENT).Elements("File"))
                {
                    Directory.CreateDirectory(settingsFolder);
                    // Only the file name of the stored name is used, so every file lands directly
                    // in the settings folder.
                    File.WriteAllBytes(Path.Combine(settingsFolder, Path.GetFileName((string)file.Attribute("Name"))), Convert.FromBase64String(file.Value));
                }
                return true;
            }
            catch (Exception ex)
            {
                APLog.Print("DatabaseMaintenance", APLog.LogLevel.ERROR, "Local settings not restored: " + ex.Message);
                return false;
            }
        }

        /// <summary>Sets the worker to save the timeline data into the file (the worker fails when the save does).</summary>
        public void SaveTLDBData(string filePath, BackgroundWorker worker)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }
            // Declared first so the lambda can refer to itself when it unsubscribes.
            DoWorkEventHandler handler = null;
            handler = (sender, e) =>
            {
                // The handler removes itself, so running the same worker again does not repeat
                // this save.
                worker.DoWork -= handler;
                if (worker.WorkerReportsProgress)
                {
                    worker.ReportProgress(10);
                }
                int result = SMRemoteObjectManager.Instance.DBMaintenance.SaveTLDBData(filePath);
                if (result != 0)
                {
                    // BackgroundWorker passes this exception to RunWorkerCompleted as its Error.
                    throw new IOException("The timeline data could not be saved (" + result + "): " + filePath);
                }
                if (worker.WorkerReportsProgress)
                {
                    worker.ReportProgress(100);
                }
            };
            worker.DoWork += handler;
        }

        public void Dispose()
        {
            _disposed = true;
        }

        private RestoreReport Report
        {
            get
            {
                lock (_lock)
                {
                    if (_disposed)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }
                    if (_report == null)
                    {
                        // A null answer is cached as an empty report, so the list properties never
                        // return from a null report.
                        _report = SMRemoteObjectManager.Instance.DBMaintenance.GetRestoreReport() ?? new RestoreReport();
                    }
                    return _report;
                }
            }
        }

        private void AddLocalFiles(string path)
        {
            try
            {
                string settingsFolder = SettingsFolder();
                // A missing settings folder gives an empty list, and the saved file then gets an
                // empty local part.
                List<string> files = Directory.Exists(settingsFolder) ? Directory.GetFiles(settingsFolder).ToList() : new List<string>();
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return;
                }
                XDocument saved = XDocument.Load(path);
                XElement local = new XElement(LOCAL_FILES_ELEMENT);
                for (int i = 0; i < files.Count; i++)
                {
                    local.Add(new XElement("File", new XAttribute("Name", Path.GetFileName(files[i])),
                        Convert.ToBase64String(File.ReadAllBytes(files[i]))));
                    // Dividing by one more than the file count keeps the loop below 100, and
                    // finally sets 100 at the end. With 3 files the steps are 62, 75 and 87.
                    _progress = LOCAL_START_PERCENT + (100 - LOCAL_START_PERCENT) * (i + 1) / (files.Count + 1);
                }
                // Any earlier local part is removed first, so saving into the same file twice
                // leaves one element and a restore writes each file only once.
                saved.Root.Elements(LOCAL_FILES_ELEMENT).Remove();
                saved.Root.Add(local);
                saved.Save(path);
            }
            catch (Exception ex)
            {
                APLog.Print("DatabaseMaintenance", APLog.LogLevel.ERROR, "Local settings not saved: " + ex.Message);
            }
            finally
            {
                // Progress ends at 100 on success, early return and failure alike, so a caller
                // polling it always sees the end; a failure only shows in the log.
                _progress = 100;
            }
        }

        /// <summary>This PC's settings folder (the setting SettingsINIFilePath beside the program).</summary>
        private static string SettingsFolder()
        {
            // Without the setting the folder is the program's own folder.
            string folder = ConstantManager.Instance.CheckKey("SettingsINIFilePath") ? ConstantManager.Instance.GetAsString("SettingsINIFilePath") : string.Empty;
            return Path.Combine(ConstantManager.GetAssemblyPath(), folder);
        }
    }
}
