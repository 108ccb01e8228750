/*
 * Kinds of option controls: slider, checkbox and two button styles.
 */
namespace Foundation.Lobby.Models
{
    public enum OptionType
    {
        Slider,
        CheckBox,
        Button,
        ButtonRed,
    }
}
