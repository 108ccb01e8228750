/*
 * Captures the screen and unwraps the area of an image target into a 512×512 texture. On the first
 * trackables-updated callback it requests RGBA8888 frames from the camera device once.
 * GetCameraImage takes a screenshot. GetTargetImage walks a grid of points over the target's
 * rectangle in the XZ plane around the origin. Each point is projected through ARMainCamera and
 * bilinearly sampled from that screenshot.
 */
using UnityEngine;
using Vuforia;

public class PicTextureHelper : UnitySingleton<PicTextureHelper>
{
    public Camera ARMainCamera;

    /// <summary>
    /// Set after the first SetFrameFormat call, so the format is requested only once.
    /// </summary>
    private bool registeredFormat = false;
    private Image.PIXEL_FORMAT pixelFormat = Image.PIXEL_FORMAT.RGBA8888;

    void Start()
    {
        if (ARMainCamera == null)
        {
            ARMainCamera = Camera.main;
        }

        QCARBehaviour qcarBehaviour = (QCARBehaviour)FindObjectOfType(typeof(QCARBehaviour));
        if (qcarBehaviour)
        {
            qcarBehaviour.RegisterTrackablesUpdatedCallback(OnTrackablesUpdated);
        }
    }

    public void OnTrackablesUpdated()
    {
        if (!registeredFormat)
        {
            CameraDevice.Instance.SetFrameFormat(pixelFormat, true);
            registeredFormat = true;
        }
    }

    public Texture2D GetCameraImage()
    {
        return GetCameraImageByScreenshot();
    }

    public Texture2D GetCameraImageByCameraDvevice()
    {
        Image image = CameraDevice.Instance.GetCameraImage(pixelFormat);
        if (image == null)
        {
            Debug.Log(pixelFormat + " image is not available yet");
            return null;
        }
        var texture = new Texture2D(544, 544, TextureFormat.RGB24, false);
        image.CopyToTexture(texture);
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// 对屏幕进行截图
    /// </summary>
    /// <returns></returns>
    public Texture2D GetCameraImageByScreenshot()
    {
        // Sized to the full screen so screen-space pixel coordinates index it directly; it must
        // run after rendering finishes.
        var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);

        tex.Apply();
        return tex;
    }

    /// <summary>
    /// 生成目标物体材质图片
    /// </summary>
    public Texture2D GetTargetImage(Texture2D cameraTexture, Vector2 imageSize)
    {
        // The corners are used unchanged as world positions; a size of (2, 1) gives (-1, 0, -0.5)
        // and (1, 0, 0.5).
        var pointTL = new Vector3(-imageSize.x / 2, 0, -imageSize.y / 2);
        var pointBR = new Vector3(imageSize.x / 2, 0, imageSize.y / 2);

        var texture = new Texture2D(512, 512, TextureFormat.RGB24, true);

        texture.SetPixels(GetPointsColor(cameraTexture, pointTL, pointBR, 512, 512));

        texture.Apply();
        return texture;
    }

    public Color[] GetPointsColor(Texture2D cameraTexture, Vector3 pointTL, Vector3 pointBR, int width, int height)
    {
        Color[] colors = new Color[width * height];

        var index = 0;

        //ImageTarget的长高
        var x = pointBR.x - pointTL.x;
        var z = pointBR.z - pointTL.z;

        //目标图的宽度比
        var px = x / width;
        //目标图的高度比
        var pz = z / height;

        //逐点赋值
        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                //根据目标图的宽高比换算成在ImageTarget中的点
                var p = pointTL + new Vector3(j * px, 0, i * pz);
                //根据点取值
                colors[index] = GetPointColor(cameraTexture, p);

                index++;
            }
        }

        return colors;
    }

    public Color GetPointColor(Texture2D cameraTexture, Vector3 point)
    {
        //将点投射到摄像机屏幕
        var screenPoint = ARMainCamera.WorldToScreenPoint(point);

        var bottomLeft = cameraTexture.GetPixel((int)screenPoint.x, (int)screenPoint.y);

        // Bilinear filtering: two blends along X on adjacent rows, then one along Y. At x = 10.25,
        // bottomRow is 75% pixel 10 and 25% pixel 11.
        var bottomRow = bottomLeft + (screenPoint.x - (int)screenPoint.x) * (cameraTexture.GetPixel((int)screenPoint.x + 1, (int)screenPoint.y) - cameraTexture.GetPixel((int)screenPoint.x, (int)screenPoint.y));

        var topLeft = cameraTexture.GetPixel((int)screenPoint.x, (int)screenPoint.y + 1);

        var topRow = topLeft + (screenPoint.x - (int)screenPoint.x) * (cameraTexture.GetPixel((int)screenPoint.x + 1, (int)screenPoint.y + 1) - cameraTexture.GetPixel((int)screenPoint.x, (int)screenPoint.y + 1));

        // The final blend runs along Y; a fraction of 0.5 averages the two rows.
        return bottomRow + (screenPoint.y - (int)screenPoint.y) * (topRow - bottomRow);
    }

}
