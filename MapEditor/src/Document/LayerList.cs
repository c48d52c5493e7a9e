/*
 * A list of layers that wraps a List<Layer> and raises events when layers are added, removed or
 * reordered, so views can mirror the map's layer order. Additions are announced after the layer is
 * in the list and removals before it leaves, so a handler can read the affected layer at the given
 * index and sees a count that includes it. Replacing a layer through the indexer raises no event.
 */
using System;

namespace MapEditor.Document
{
    public class LayerList : System.Collections.Generic.IList<Layer>
    {
        #region Fields

        public event LayerAddedEventHandler LayerAdded;
        public event LayerDeletedEventHandler LayerDeleted;
        public event LayerMovedEventHandler LayerMoved;

        #endregion
        #region Methods

        /// <summary>
        /// Removes first and then inserts, so newIndex counts positions in the shortened list:
        /// moving index 0 of [A, B, C] to 2 gives [B, C, A]. The event carries both indexes.
        /// </summary>
        public void MoveLayer(int index, int newIndex)
        {
            Layer movingLayer = _layers[index];

            _layers.RemoveAt(index);
            _layers.Insert(newIndex, movingLayer);

            if (LayerMoved != null)
            {
                LayerMoved(this, new LayerMovedEventArgs(index, newIndex));
            }
        }

        #endregion

        #region IList Members

        public int IndexOf(Layer item)
        {
            return _layers.IndexOf(item);
        }

        #endregion
        #region IList Members

        public void Insert(int index, Layer item)
        {
            _layers.Insert(index, item);
            if (LayerAdded != null)
            {
                LayerAdded(this, new LayerAddedEventArgs(index));
            }
        }

        #endregion
        #region IList Members

        public void RemoveAt(int index)
        {
            if (LayerDeleted != null)
            {
                LayerDeleted(this, new LayerDeletedEventArgs(index));
            }
            _layers.RemoveAt(index);
        }

        #endregion
        #region IList Members

        public Layer this[int index]
        {
            get
            {
                return _layers[index];
            }
            set
            {
                // Throws on null before touching the list.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _layers[index] = value;
            }
        }

        #endregion
        #region ICollection<Layer> Members

        public void Add(Layer item)
        {
            // The new layer's index is the count before adding.
            int insertAt = _layers.Count;
            _layers.Add(item);
            if (LayerAdded != null)
            {
                LayerAdded(this, new LayerAddedEventArgs(insertAt));
            }
        }

        #endregion

        #region ICollection<Layer> Members

        public void Clear()
        {
            if (LayerDeleted != null)
            {
                // One event per layer, in ascending index order, while every layer is still
                // present; the list is emptied only after all of them.
                for (int i=0; i<this.Count; ++i)
                {
                    LayerDeleted(this, new LayerDeletedEventArgs(i));
                }
            }
            _layers.Clear();
        }

        #endregion
        #region ICollection<Layer> Members

        public bool Contains(Layer item)
        {
            return _layers.Contains(item);
        }

        #endregion
        #region ICollection<Layer> Members

        public void CopyTo(Layer[] array, int arrayIndex)
        {
            _layers.CopyTo(array, arrayIndex);
        }

        #endregion
        #region ICollection<Layer> Members

        public int Count
        {
            get
            {
                return _layers.Count;
            }
        }

        #endregion
        #region ICollection<Layer> Members

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion
        #region ICollection<Layer> Members

        /// <summary>
        /// Returns false and raises nothing when the layer is not found; otherwise removal goes
        /// through RemoveAt so LayerDeleted is raised.
        /// </summary>
        public bool Remove(Layer item)
        {
            int index = this.IndexOf(item);
            if (index != -1)
            {
                this.RemoveAt(index);
                return true;
            }
            return false;
        }

        #endregion
        #region IEnumerable<Layer> Members

        /// <summary>
        /// Hands out the inner list's enumerator, so adding or removing layers while enumerating
        /// throws InvalidOperationException.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Layer> GetEnumerator()
        {
            return _layers.GetEnumerator();
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _layers.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Holds the layers in index order; every member reads or changes the layers only through
        /// this field.
        /// </summary>
        private System.Collections.Generic.List<Layer> _layers = new System.Collections.Generic.List<Layer>();
    }
}
