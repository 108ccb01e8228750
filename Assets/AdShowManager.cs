/*
 * Keeps adverts gathered from ActivateHelper.GetAds and shows them one at a time in a RawImage
 * with their text. One coroutine refetches the list and starts image downloads every
 * ChangeAdInterval seconds. Another rotates the shown advert on the same interval. The close
 * button only hides the image until the next rotation shows it again.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;


//广告对象
public class AdItem
{
    public AdItem(string imageUrl,string imageContent)
    {
        this.ImageUrl = imageUrl;
        this.ImageContent = imageContent;
    }

    public string ImageUrl { get; private set; }
    public string ImageContent { get; private set; }
    public Texture Image { get; set; }
}

public class AdShowManager : MonoBehaviour
{
    public RawImage rawImage;
    public Text text;
    public Button closeButton;

    public float ChangeAdInterval = 30;
    private int adIndex;

    /// <summary>
    /// Keyed by the record's object id, so a record returned by several fetches is stored once.
    /// </summary>
    private Dictionary<string, AdItem> adItems = new Dictionary<string, AdItem>();

    public AdItem CurrentAdItem { get; private set; }

    private void Start()
    {
        ActivateHelper.OnGetAdvert += OnGetAdvert;

        closeButton.onClick.AddListener(OnClick_Close);

        StartCoroutine("GetAdverting");
        StartCoroutine("ShowAd");

        // Hides the image at start; it first appears after one full interval.
        OnClick_Close();
    }

    private void OnDestroy()
    {
        ActivateHelper.OnGetAdvert -= OnGetAdvert;
    }

    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    private void OnClick_Close()
    {
        if (rawImage.gameObject.activeSelf)
        {
            rawImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取到广告事件
    /// </summary>
    /// <param name="objectId"></param>
    /// <param name="imageUrl"></param>
    /// <param name="imageContent"></param>
    private void OnGetAdvert(string objectId,string imageUrl, string imageContent)
    {
        if (adItems.ContainsKey(objectId))
        {
            return;
        }

        AdItem item = new AdItem(imageUrl,imageContent);
        adItems.Add(objectId, item);
    }


    private IEnumerator GetAdverting()
    {
        ActivateHelper.GetAds();

        while (true)
        {
            // GetAds answers later, so records received after a pass are downloaded on the next
            // pass, ChangeAdInterval seconds on. An item whose image is still null because its
            // download failed or is pending is requested again.
            foreach (var item in adItems.Values)
            {
                if (item.Image == null)
                {
                    StartCoroutine(DownloadImage(item));
                }
            }
            yield return new WaitForSeconds(ChangeAdInterval);
            ActivateHelper.GetAds();
        }
    }

    /// <summary>
    /// 下载广告图片
    /// </summary>
    /// <returns></returns>
    private IEnumerator DownloadImage(AdItem item)
    {
        // A random delay of 0 to 1 second spreads out downloads started in the same pass.
        float wait=Random.Range(0,1f);
        yield return new WaitForSeconds(wait);
        
        WWW www = new WWW(item.ImageUrl);
        yield return www;
        if (www.error == null)
        {
            //下载完成之后获得纹理
            item.Image = www.texture;
        }

        // If this advert is already on show, its texture is swapped in when the download ends.
        if (CurrentAdItem == item)
        {
            rawImage.texture = item.Image;
        }
        www.Dispose();
    }

    /// <summary>
    /// 广告展示
    /// </summary>
    IEnumerator ShowAd()
    {
        while (true)
        {
            yield return new WaitForSeconds(ChangeAdInterval);

            if (adItems.Count > 0)
            {
                //重置下标
                if (adIndex >= adItems.Count)
                {
                    adIndex = 0;
                }
                //获取下一个广告
                CurrentAdItem = adItems.ElementAt(adIndex).Value;

                // The texture may still be null here if its download has not finished.
                rawImage.texture = CurrentAdItem.Image;
                text.text = CurrentAdItem.ImageContent;

                if (!rawImage.gameObject.activeSelf)
                {
                    rawImage.gameObject.SetActive(true);
                }

                adIndex++;
            }
        }
    }
}
