/*
 * Wraps the cloud calls for device activation and adverts, and hands results back through static
 * fields and callbacks. Start checks this device's unique identifier and sets IsActivate.
 * AddActivateLog registers a key for a device, leaves a prompt in LastPromptMsg and then fires
 * OnAddActivateLog. GetAds fires OnGetAdvert once per advert record, and AdPost uploads an image
 * and then saves a record that points at it. AddActivateLog, IsActivateDevice, AdPost and GetAds
 * each return at once, and their outcome arrives later inside a task continuation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AVOSCloud;
using System.Threading.Tasks;




public class ActivateHelper : MonoBehaviour
{
    public enum AddActivateLogResult
    {
        TimeOut = 0,
        OK = 1,
        NO = 2
    }


    /// <summary>
    /// Raised once per advert record found by GetAds, with the record's object id, the absolute URL
    /// of its image file and its text.
    /// </summary>
    public static System.Action<string, string, string> OnGetAdvert;

    public static System.Action<string, AddActivateLogResult> OnAddActivateLog = null;

    /// <summary>
    /// Set by IsActivateDevice: true only for an exact "success" reply and false for any other
    /// reply. A faulted call leaves it as it was.
    /// </summary>
    public static bool IsActivate = false;


    /// <summary>
    /// Holds the prompt of the last AddActivateLog call; it is written before OnAddActivateLog
    /// fires, so a handler can read it.
    /// </summary>
    public static string LastPromptMsg;

    void Start()
    {
        IsActivateDevice (SystemInfo.deviceUniqueIdentifier);
    }

	public static void AddActivateLog(string activateKey, string deviceId)
	{
        // Cleared first so that outcomes which set no prompt do not show the one from an earlier
        // call.
        LastPromptMsg = string.Empty;

		Dictionary<string,object> dict = new Dictionary<string, object> ();
		dict.Add ("activateId", activateKey);
		dict.Add ("activateDeviceId", deviceId);
		Task<string> task=AVCloud.CallFunctionAsync<string> ("AddActivateLog", dict);
		task.ContinueWith (t=>
		{
			if (t.IsFaulted)
			{
				Debug.Log ("AddActivateLog is faulted.");
                LastPromptMsg = string.Format("激活失败，无网络连接或者连接超时");
                AddActivateLogNotify(activateKey, AddActivateLogResult.NO);
				return;
			}

			string result=t.Result;
			Debug.Log("AddActivateLog result:" + result);



            // A reply that starts with neither prefix fires no notification and leaves the prompt
            // empty.
            string successPrefix = "success:";
            string errorPrefix="error:";
            // The reply is matched by its prefix. For "success:2" the parsed count 2 is raised to
            // 3 for the prompt. A count that does not parse still reports OK, with an empty
            // prompt.
            if (result.IndexOf(successPrefix) == 0)
            {
                int count;
                if (int.TryParse(result.Substring(successPrefix.Length), out count))
                {
                    count = count + 1;
                    LastPromptMsg = string.Format("激活成功，该激活码已经激活了{0}个设备。", count);
                }
                AddActivateLogNotify(activateKey, AddActivateLogResult.OK);
            }
            else if (result.IndexOf(errorPrefix) == 0)
            {
                int errorType;
                // Codes 1, 2 and 3 each pick their own failure prompt. Any other code, or one that
                // does not parse, leaves the prompt empty but still reports NO.
                if (int.TryParse(result.Substring(errorPrefix.Length), out errorType))
                {
                    if (errorType == 1)
                    {
                        LastPromptMsg = string.Format("激活失败，该激活码超出限制。");
                    }
                    else if (errorType == 2)
                    {
                        LastPromptMsg = string.Format("激活失败，该激活码无效");
                    }
                    else if (errorType == 3)
                    {
                        LastPromptMsg = string.Format("激活失败，未知原因不能保存该设备的激活。");
                    }
                }
                AddActivateLogNotify(activateKey, AddActivateLogResult.NO);
            }
        });
	}


    /// <summary>
    /// Raises OnAddActivateLog when a handler is attached; with none attached, the result is
    /// dropped.
    /// </summary>
    public static void AddActivateLogNotify(string activateKey,AddActivateLogResult result)
    {
        if (OnAddActivateLog != null)
        {
            OnAddActivateLog(activateKey, result);
        }
    }

    public static void IsActivateDevice(string deviceId)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("activateDeviceId", deviceId);
        Task<string> task = AVCloud.CallFunctionAsync<string>("HasActivateDeviceId", dict);
        task.ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                Debug.Log("AddActivateLog is faulted.");
                return;
            }

            string result = t.Result;
            Debug.Log("IsActivateDevice result:" + result);
            if (result == "success")
            {
                IsActivate = true;
            }
            else
            {
                IsActivate = false;
            }
            
        });
    }


    public static void AdPost(string imagePath,string imageIntr)
    {
        // The stored file takes only the name part of the local path, so "ads/a.png" is stored as
        // "a.png".
        AVFile file = AVFile.CreateFileWithLocalPath(System.IO.Path.GetFileName(imagePath), imagePath);
        file.SaveAsync().ContinueWith(t =>
        {
            // The advert record is saved only after the upload succeeds, because it needs the
            // uploaded file's ObjectId.
            if (!t.IsFaulted)
            {
                string fileId = file.ObjectId;


                //保存Avos数据
                AVObject ads = new AVObject("Ads");
                ads["AdImage"] = fileId;
                ads["AdText"] = imageIntr;
                ads.SaveAsync().ContinueWith(s =>
                {
                    if (s.IsFaulted)
                    {
                        Debug.LogException(s.Exception);
                        return;
                    }
                    Debug.Log("AdPost Success!");
                }

                );
            }
            else
            {
                Debug.Log(t.Exception.Message);
                Debug.LogException(t.Exception);
            }
        });
    }


    public static void GetAds()
    {

        // At most ten records are fetched, in no order set here.
        AVQuery<AVObject> query = new AVQuery<AVObject>("Advert")
            .Limit(10);

        query.FindAsync().ContinueWith(t =>
        {
            // A failed query returns silently and raises no callback.
            if (t.IsFaulted)
            {
                return;
            }

            IEnumerable<AVObject> results = t.Result;
            foreach (var obj in results)
            {
                string objectId=obj.ObjectId;
                // Each record must hold a file under imageFile; that file's URL is passed on as an
                // absolute string.
                AVFile file = obj.Get<AVFile>("imageFile");
                string content = obj.Get<string>("imageContent");

                if (OnGetAdvert != null)
                {
                    OnGetAdvert(objectId, file.Url.AbsoluteUri, content);
                }
            }
        });
    }
}
