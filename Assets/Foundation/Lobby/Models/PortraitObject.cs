/*
 * Defines where a portrait image comes from, and an interface pairing that source kind and its
 * parameter with the loaded texture.
 */
using UnityEngine;

namespace Foundation.Lobby.Models
{
    public enum PortraitType
    {
        None,
        Resource,
        Url,
        Gavatar,
        Encoded
    }
    public interface IPortraitObject
    {
        PortraitType PortraitType { get; }
        string PortraitParamater { get; }
        Texture2D Portrait { get; set; }
    }
}
