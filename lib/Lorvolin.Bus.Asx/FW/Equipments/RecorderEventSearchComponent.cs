using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Event search on a recorder over its HTTP interface:
    /// GET /cgi-bin/event_search?ch=1,2&amp;from=yyyyMMddHHmmss&amp;to=yyyyMMddHHmmss&amp;kind=SITE,VMD&amp;text=...
    /// and GET /cgi-bin/vmd_search?ch=1&amp;from=...&amp;to=...&amp;sens=5,5,0,0&amp;mask=10 (times in GMT), both answered
    /// <c>COUNT=n</c> and, for each event i, <c>TIMEi</c> (GMT), <c>CHi</c>, <c>KINDi</c>, <c>TEXTi</c>, <c>STREAMi</c>.
    /// </summary>
    public class RecorderEventSearchComponent : IEventSearch
    {
        /// <summary>Path of the event search.</summary>
        public const string EVENT_SEARCH_CGI = "/cgi-bin/event_search";

        /// <summary>Path of the motion detection search.</summary>
        public const string VMD_SEARCH_CGI = "/cgi-bin/vmd_search";

        private readonly EquipmentModel _recorder;
        private readonly HttpConnection _connection;

        /// <summary>Creates the search of a registered recorder.</summary>
        public RecorderEventSearchComponent(EquipmentModel recorder)
        {
            this._recorder = recorder;
            this._connection = EquipmentConnection.Create(recorder);
        }

        /// <summary>Events of cameras between two times.</summary>
        /// <exception cref="InvalidOperationException">the recorder gave no answer or refused the search</exception>
        public Collection<RecEventInfo> SearchEvents(int[] cameraCh, AsDateTime from, AsDateTime to, string[] eventKinds, string text)
        {
            string path = string.Format(CultureInfo.InvariantCulture, "{0}?ch={1}&from={2:yyyyMMddHHmmss}&to={3:yyyyMMddHHmmss}&kind={4}&text={5}",
                EVENT_SEARCH_CGI, string.Join(",", cameraCh ?? new int[0]), from.Gmt, to.Gmt,
                Uri.EscapeDataString(string.Join(",", eventKinds ?? new string[0])), Uri.EscapeDataString(text ?? string.Empty));
            return this.Search(path);
        }

        /// <summary>Motion detections of a camera between two times.</summary>
        /// <exception cref="InvalidOperationException">the recorder gave no answer or refused the search</exception>
        public Collection<RecEventInfo> SearchVmd(int cameraCh, AsDateTime from, AsDateTime to, int[] sensitivity, int maskInterval)
        {
            string path = string.Format(CultureInfo.InvariantCulture, "{0}?ch={1}&from={2:yyyyMMddHHmmss}&to={3:yyyyMMddHHmmss}&sens={4}&mask={5}",
                VMD_SEARCH_CGI, cameraCh, from.Gmt, to.Gmt, string.Join(",", sensitivity ?? new int[0]), maskInterval);
            return this.Search(path);
        }

        private Collection<RecEventInfo> Search(string path)
        {
            var events = new Collection<RecEventInfo>();
            string text;
            HttpStatusCode? status = this._connection.Get(path, out text);
            if (status != HttpStatusCode.OK)
            {
                string reason = status == null ? "no answer" : status.ToString();
                APLog.Print("RecorderEventSearchComponent", APLog.LogLevel.WARN, "Search() " + reason);
                throw new InvalidOperationException("The recorder " + this._recorder.IPAddress + " was not searched: " + reason);
            }
            var answer = new CgiAnswer(text);
            int count = answer.GetInt("COUNT");
            for (int i = 1; i <= count; i++)
            {
                DateTime gmt;
                if (!DateTime.TryParseExact(answer.GetString("TIME" + i), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out gmt))
                {
                    continue;
                }
                events.Add(new RecEventInfo
                {
                    Time = EquipmentManager.FromGmt(this._recorder, gmt),
                    CameraCh = answer.GetInt("CH" + i),
                    EventKind = answer.GetString("KIND" + i, string.Empty),
                    Text = answer.GetString("TEXT" + i, string.Empty),
                    Stream = answer.GetInt("STREAM" + i, 1),
                });
            }
            return events;
        }
    }
}
