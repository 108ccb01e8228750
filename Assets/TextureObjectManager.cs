using System.Collections.Generic;

/// <summary>
/// Holds every TextureObject; each one adds itself when it wakes.
/// </summary>
public class TextureObjectManager : UnitySingleton<TextureObjectManager>
{
    public List<TextureObject> m_TextureObjects = new List<TextureObject>();

    public void ResetAllTarget()
    {
        foreach (var item in m_TextureObjects)
        {
            item.m_Change = true;
        }
    }
}
