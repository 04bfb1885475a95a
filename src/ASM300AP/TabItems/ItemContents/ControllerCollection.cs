using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// The camera numbers the controllers (CU950, external keyboards) call cameras by, in number order.
    /// </summary>
    public class ControllerCollection
    {
        /// <summary>
        /// Highest camera number a controller can send.
        /// </summary>
        public const int MAX_CAMERA_NUMBER = 999;

        /// <summary>
        /// Direction of a search.
        /// </summary>
        public enum SearchDirection
        {
            /// <summary>Towards higher numbers.</summary>
            Forward,
            /// <summary>Towards lower numbers.</summary>
            Reverse,
        }

        private static readonly ControllerCollection _instance = new ControllerCollection();
        private SortedDictionary<int, int> _numbers;

        /// <summary>
        /// The collection of the program.
        /// </summary>
        public static ControllerCollection Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Forgets the numbers read, so that the next search reads them again (after the settings change).
        /// </summary>
        public void Reset()
        {
            _numbers = null;
        }

        /// <summary>
        /// Sets the numbers (number to camera id).
        /// </summary>
        public void Load(IDictionary<int, int> numbers)
        {
            _numbers = new SortedDictionary<int, int>(numbers);
        }

        /// <summary>
        /// Number of the camera next to the given camera; the numbers wrap round.
        /// </summary>
        /// <param name="cameraId">Camera shown now.</param>
        /// <param name="direction">Which way to go.</param>
        /// <returns>The camera number, or 0 when no camera has a number.</returns>
        public int Search(int cameraId, SearchDirection direction)
        {
            if (_numbers == null)
            {
                Load(ReadNumbers());
            }
            var numbers = new List<int>(_numbers.Keys);
            if (numbers.Count == 0)
            {
                return 0;
            }
            int current = -1;
            for (int i = 0; i < numbers.Count; i++)
            {
                if (_numbers[numbers[i]] == cameraId)
                {
                    current = i;
                    break;
                }
            }
            if (current < 0)
            {
                return direction == SearchDirection.Forward ? numbers[0] : numbers[numbers.Count - 1];
            }
            int next = direction == SearchDirection.Forward ? current + 1 : current - 1;
            if (next >= numbers.Count)
            {
                next = 0;
            }
            else if (next < 0)
            {
                next = numbers.Count - 1;
            }
            return numbers[next];
        }

        private static Dictionary<int, int> ReadNumbers()
        {
            var numbers = new Dictionary<int, int>();
            List<ControllerCameraNumberSettingModel> list;
            if (ASDBRemoteObjectManager.Instance.ASDB.GetControllerCameraNumberList(out list) == 0 && list != null)
            {
                foreach (ControllerCameraNumberSettingModel number in list)
                {
                    numbers[number.CameraNumber] = number.CameraId;
                }
            }
            return numbers;
        }
    }
}
