/*
 * Draws randomly placed splat textures over the screen with immediate-mode GUI while its state is
 * active. Splats live in one static list shared by all instances, cleared on every enter and
 * leave. AddEffectItem, reached through the static Instance by CameraSplatEffectItem, plays a
 * sound and adds one splat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SplatEffectItem
{
    public SplatEffectItem(float posX, float posY, float width, float height, Texture2D texture)
    {
        this.PosX = posX;
        this.PosY = posY;
        this.Width = width;
        this.Height = height;
        this.SplatTexture = texture;
    }

    public float PosX { get; private set; }
    public float PosY { get; private set; }
    public float Width { get; private set; }
    public float Height { get; private set; }
    public Texture2D SplatTexture { get; private set; }
}

public class CameraSplatEffectAction : GameStateAction
{
    public AudioClip effectClip;
    public Texture2D[] splatTextures;

    public float slideSpeed = 0.4f;
    public int maxSplatNum = 3;
    public float minSize = 32;
    public float maxSize = 256;

    private static List<SplatEffectItem> splatEffectItems = new List<SplatEffectItem>();

    /// <summary>
    /// Set in Awake, so it points at the last instance to wake.
    /// </summary>
    public static CameraSplatEffectAction Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    protected override void OnEnter()
    {
        splatEffectItems.Clear();
    }

    protected override void OnLeave()
    {
        splatEffectItems.Clear();
    }

    void OnGUI()
    {
        if (!Active||splatEffectItems.Count==0)
        {
            return;
        }

        foreach (var item in splatEffectItems)
        {
            GUI.DrawTexture(new Rect(item.PosX, item.PosY, item.Width, item.Height), item.SplatTexture);
        }
    }

    public void AddEffectItem()
    {
        //随机生成一个参数
        float x = Random.Range(0f, Screen.width);
        float y = Random.Range(0f, Screen.height);
        Texture2D texture = splatTextures[Random.Range(0, splatTextures.Length)];
        float width = Random.Range(minSize, maxSize);
        // Height keeps the texture's aspect ratio: a 128 by 64 texture drawn 200 wide is 100 high.
        // x and y are the top-left corner, so a splat can run past the screen edge.
        float height = width * ((float)texture.height / texture.width);

        //播放声音
        UnitySingleton<SoundManager>.Instance.Play(effectClip);

        splatEffectItems.Add(new SplatEffectItem(x, y, width, height, texture));
    }
}
