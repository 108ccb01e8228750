using UnityEngine;

/// <summary>
/// A model coloured from the image of m_ImageTarget; m_Change is true while it waits for a new
/// capture.
/// </summary>
public class TextureObject : MonoBehaviour
{
    public GameObject m_ImageTarget;
    public bool m_Change = true;

    void Awake()
    {
        if (TextureObjectManager.Instance != null)
        {
            TextureObjectManager.Instance.m_TextureObjects.Add(this);
        }
    }

    void OnDestroy()
    {
        if (TextureObjectManager.Instance != null)
        {
            TextureObjectManager.Instance.m_TextureObjects.Remove(this);
        }
    }

    public void ChangeTexture(Texture texture)
    {
        renderer.material.mainTexture = texture;
    }
}
