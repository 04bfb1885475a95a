// Stand-in for the database service of the server PC: one table of the stand-in's in-memory database.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>Rows of one kind by their integer key; rows are stored and handed out as copies.</summary>
    public sealed class Table<T> where T : class
    {
        private readonly SortedDictionary<int, T> _rows = new SortedDictionary<int, T>();
        private readonly Func<T, int> _getKey;
        private readonly Action<T, int> _setKey;

        public Table(Func<T, int> getKey, Action<T, int> setKey)
        {
            _getKey = getKey;
            _setKey = setKey;
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        /// <summary>Copies of every row, in key order.</summary>
        public List<T> All()
        {
            return _rows.Values.Select(AsdbData.Copy).ToList();
        }

        /// <summary>Copies of the rows that match.</summary>
        public List<T> Where(Func<T, bool> match)
        {
            return _rows.Values.Where(match).Select(AsdbData.Copy).ToList();
        }

        /// <summary>A copy of the row with the key; null when there is none.</summary>
        public T Get(int key)
        {
            T row;
            return _rows.TryGetValue(key, out row) ? AsdbData.Copy(row) : null;
        }

        public bool Contains(int key)
        {
            return _rows.ContainsKey(key);
        }

        /// <summary>Inserts a row: a key of 0 (or one in use) is replaced by the next free key, written into the row.</summary>
        public int Insert(T row)
        {
            int key = _getKey(row);
            if (key <= 0 || _rows.ContainsKey(key))
            {
                key = NextKey();
                _setKey(row, key);
            }
            _rows[key] = AsdbData.Copy(row);
            return key;
        }

        /// <summary>Replaces the row with the row's key; false when there is none.</summary>
        public bool Update(T row)
        {
            int key = _getKey(row);
            if (!_rows.ContainsKey(key))
            {
                return false;
            }
            _rows[key] = AsdbData.Copy(row);
            return true;
        }

        public bool Delete(int key)
        {
            return _rows.Remove(key);
        }

        /// <summary>Deletes the rows that match; the number deleted.</summary>
        public int DeleteWhere(Func<T, bool> match)
        {
            List<int> keys = _rows.Where(pair => match(pair.Value)).Select(pair => pair.Key).ToList();
            keys.ForEach(key => _rows.Remove(key));
            return keys.Count;
        }

        /// <summary>Changes the stored rows that match in place.</summary>
        public void Change(Func<T, bool> match, Action<T> change)
        {
            foreach (T row in _rows.Values.Where(match).ToList())
            {
                change(row);
            }
        }

        public void Clear()
        {
            _rows.Clear();
        }

        public int NextKey()
        {
            return _rows.Count == 0 ? 1 : _rows.Keys.Max() + 1;
        }
    }
}
