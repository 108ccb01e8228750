/*
 * An empty class with no members, so it holds no state.
 */
namespace Foundation.Core
{
    public class ObservableMessage { }
}
