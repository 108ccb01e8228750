/*
 * Contract for a binding element that exposes a context, holds a model and receives binding
 * messages.
 */
using Foundation.Core;
using UnityEngine;

namespace Foundation.Core.Databinding
{
    public interface IBindingElement
    {
        BindingContext Context { get; }
        IObservableModel Model { get; set; }
        void OnBindingMessage(ObservableMessage message);
    }
}
