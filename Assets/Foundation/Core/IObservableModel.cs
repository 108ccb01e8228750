/*
 * Contract for a model that publishes binding updates by member name, reads member values and runs
 * named commands, each with an optional parameter.
 */
using System;

namespace Foundation.Core
{
    public interface IObservableModel
    {
        event Action<ObservableMessage> OnBindingUpdate;
        void RaiseBindingUpdate(string memberName, object paramater);
        object GetValue(string memberName);
        object GetValue(string memberName, object paramater);
        void Command(string memberName);
        void Command(string memberName, object paramater);
    }
}
