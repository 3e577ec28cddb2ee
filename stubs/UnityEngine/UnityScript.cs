// Plain stand-in for UnityScript's Array, not the engine's own: a list of objects that grows when set.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items;
        public Array() { items = new List<object>(); }
        public Array(object[] values) { items = new List<object>(values); }
        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
