/*
 * Destinations a published message can be sent to, including buffered variants.
 */
namespace Foundation.Lobby.Models
{
    public enum NetworkTarget
    {
        All,

        AllBuffered,

        Others,

        OthersBuffered,

        Authority,
    }
}
