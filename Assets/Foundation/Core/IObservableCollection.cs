/*
 * Contract for a collection that raises events on add, remove and clear and lists its items as
 * plain objects.
 */
using System;
using System.Collections.Generic;

namespace Foundation.Core
{
    public interface IObservableCollection
    {
        event Action<object> OnObjectAdd;
        event Action<object> OnObjectRemove;
        event Action OnClear;
        IEnumerable<object> GetObjects();
    }
}
