namespace Lorvolin.Bus.Asx.Logic.SMRemoteObject
{
    /// <summary>
    /// The service manager of the server PC, reached over .NET Remoting as
    /// SMRemoteObjectManager.Instance.DBMaintenance: starts and stops the timeline and HTTP server services
    /// and runs the database maintenance jobs.
    /// </summary>
    public interface IDBMaintenance
    {
        /// <summary>Whether the timeline server service is stopped.</summary>
        bool StopCheckTimeLineServerService();

        /// <summary>Starts the timeline server service.</summary>
        void StartTimeLineServerService();

        /// <summary>Stops the timeline server service.</summary>
        void StopTimeLineServerService();

        /// <summary>Stops and starts the timeline server service.</summary>
        void ReStartTimeLineServerService();

        /// <summary>Whether the HTTP server service (external connection) is stopped.</summary>
        bool StopCheckHttpServerService();

        /// <summary>Starts the HTTP server service.</summary>
        void StartHttpServerService();

        /// <summary>Stops the HTTP server service.</summary>
        void StopHttpServerService();

        /// <summary>Stops and starts the HTTP server service.</summary>
        void ReStartHttpServerService();

        /// <summary>Stops and starts the ASM services (database, control and timeline services); false when they did not come up.</summary>
        bool RestartASMServices();

        /// <summary>Saves the database into the file (with the time it was taken); 0 when saved.</summary>
        int SaveDBData(string filePath);

        /// <summary>Replaces the database with the one saved in the file; 0 when done (GetRestoreReport tells what was left out).</summary>
        int LoadDBData(string filePath);

        /// <summary>Returns the database to its initial data; 0 when done.</summary>
        int InitializeDBData();

        /// <summary>Takes over the master data saved in the file (database synchronization); 0 when done.</summary>
        int SyncDBData(string filePath);

        /// <summary>Saves the timeline data into the file; 0 when saved.</summary>
        int SaveTLDBData(string filePath);

        /// <summary>Replaces the timeline data with the data saved in the file; 0 when done.</summary>
        int LoadTLDBData(string filePath);

        /// <summary>What the last LoadDBData could not take over.</summary>
        RestoreReport GetRestoreReport();

        /// <summary>Whether the ASM services run.</summary>
        bool CheckASMServices();

        /// <summary>Cancels a running save of the master data.</summary>
        void SaveDBDataCancel();

        /// <summary>Cancels a running synchronization of the master data.</summary>
        void SyncDBDataCancel();

        /// <summary>Returns the database to the initial data of the Lite licence.</summary>
        void InitDBDataForLite();

        /// <summary>The time (yyyyMMddHHmmssfff) the master data saved in the file was taken; empty when the file holds none.</summary>
        void GetSyncDBDt(string filePath, ref string syncDateTime);
    }
}
