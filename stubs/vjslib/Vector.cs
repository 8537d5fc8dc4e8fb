// Stands in for the J# runtime (vjslib): java.util.Vector over a list, the members the project calls.
using System.Collections.Generic;

namespace java.util
{
    public class Vector
    {
        private readonly List<object> items = new List<object>();

        public int size() { return items.Count; }
        public object elementAt(int index) { return items[index]; }
        public object firstElement() { return items[0]; }
        public object lastElement() { return items[items.Count - 1]; }
        public void addElement(object obj) { items.Add(obj); }
        public void setElementAt(object obj, int index) { items[index] = obj; }
        public void removeElementAt(int index) { items.RemoveAt(index); }
        public void removeAllElements() { items.Clear(); }
    }
}
