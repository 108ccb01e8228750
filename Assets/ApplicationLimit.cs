/*
 * Limits how long or how often the application may run. Start counts this launch and quits if the
 * system date is earlier than the last run's. It then loads the last limit saved in PlayerPrefs
 * over the inspector values. Finally it starts Query, which fetches the limit for appName from the
 * server and saves it, and Limit, which applies the limit after limitInterval seconds.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// 应用限制
/// </summary>
public class ApplicationLimit : MonoBehaviour
{
    /// <summary>
    /// 应用限制类型
    /// </summary>
    public enum LimitType
    {
        NoLimit = 0,
        /// <summary>
        /// 日期限制
        /// </summary>
        DateLimit = 1,
        /// <summary>
        /// 打开次数限制
        /// </summary>
        OpenCountLimit = 2,
    }


    public const string LimitUrl = "http://limits.example/limit?name=";

    public const string OpenCountKey = "OpenCount";
    public const string LastRunDateKey = "LastRunDate";
    public const string LastLimitTypeKey = "LastLimitType";
    public const string LastLimitValueKey = "LastLimitValue";

    public string appName;
    public LimitType limitType;
    public string limitValue;

    /// <summary>
    /// Seconds before the limit is first checked, and between date checks.
    /// </summary>
    public float limitInterval = 60;

    /// <summary>
    /// 打开次数
    /// </summary>
    private int openCount;

    void Start()
    {
        // openCount includes the current launch, so the first run stores 1.
        openCount = PlayerPrefs.HasKey(OpenCountKey) ? PlayerPrefs.GetInt(OpenCountKey) : 0;
        openCount++;
        PlayerPrefs.SetInt(OpenCountKey, openCount);

        // Only dates are compared, since Today carries no time of day; running again later on the
        // same day passes.
        System.DateTime now = System.DateTime.Today;
        if (PlayerPrefs.HasKey(LastRunDateKey))
        {
            System.DateTime lastRunDate = System.DateTime.Parse(PlayerPrefs.GetString(LastRunDateKey));
            //如果修改时间了需要退出
            if (now < lastRunDate)
            {
                Debug.LogError("Modify date,quit");
                Application.Quit();
                return;
            }
        }

        //保存该日期为上次登录日期
        PlayerPrefs.SetString(LastRunDateKey, now.ToString());


        if (PlayerPrefs.HasKey(LastLimitTypeKey))
        {
            // Saved values take precedence over the inspector, so the last fetched limit still
            // applies when the server cannot be reached.
            limitType = (LimitType)PlayerPrefs.GetInt(LastLimitTypeKey);
            
        }

        if (PlayerPrefs.HasKey(LastLimitValueKey))
        {
            limitValue = PlayerPrefs.GetString(LastLimitValueKey);
        }


        if (!string.IsNullOrEmpty(appName))
        {
            StartCoroutine("Query");
        }

        StartCoroutine("Limit");
    }

    /// <summary>
    /// 查询限制信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator Query()
    {
        string url=LimitUrl + appName;
        WWW www = new WWW(url);
        yield return www;

        // A network error, or a body that is exactly "error", keeps the current limit.
        if (string.IsNullOrEmpty(www.error) && www.text != "error")
        {
            string limitJsoText=ModifyJsonText(www.text);

            JsonData data = JsonMapper.ToObject<JsonData>(limitJsoText);
            
            // The JSON must carry type and value as strings; type is parsed to an int and cast to
            // LimitType.
            int type = int.Parse((string)data["type"]);
            limitType = (LimitType)type;
            limitValue = (string)data["value"];

            PlayerPrefs.SetInt(LastLimitTypeKey, type);
            PlayerPrefs.SetString(LastLimitValueKey, limitValue);
        }
        else
        {
            Debug.LogWarning(string.Format("{0} get error.",url));
        }
    }

    /// <summary>
    /// 限制策略
    /// </summary>
    /// <returns></returns>
    private IEnumerator Limit()
    {
        //等待
        yield return new WaitForSeconds(limitInterval);

        //如果限制类型为日期限制
        if (limitType == LimitType.DateLimit)
        {
            // limitType is read once, after the first wait. A Query reply that arrives later
            // changes the kind of limit only from the next launch, though a new date value is
            // picked up on the next pass because it is parsed each time.
            while (true)
            {
                System.DateTime date1 = System.DateTime.Parse(limitValue);
                //当前日期
                System.DateTime date2 = System.DateTime.Today;
                //计算时间
                System.TimeSpan span = date1 - date2;

                //如果小与0 则退出
                if (span.Days < 0)
                {
                    // Quits once the limit date has passed: a limit of yesterday gives Days of -1,
                    // while a limit of today gives 0 and keeps running.
                    ApplicationExit.Quit();
                }

                yield return new WaitForSeconds(limitInterval);
            }
        }
        //如果次数限制
        else if (limitType == LimitType.OpenCountLimit)
        {
            // Checked once per launch. With a value of 5, the fifth launch (openCount 5) quits; a
            // value that does not parse imposes no limit.
            int maxOpenCount;
            //如果获取打开次数成功
            if (int.TryParse(limitValue, out maxOpenCount))
            {
                //如果打开次数达到最大，退出
                if (openCount >= maxOpenCount)
                {
                    ApplicationExit.Quit();
                }
            }
        }
    }

    /// <summary>
    /// 修改返回的Json字符串
    /// 服务器返回的JsonData时会将双引号全部转译成 &quot;
    /// 所以我们需要手动的对字符串处理，并转译成无争议的双引号
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private string ModifyJsonText(string text)
    {
        //替换掉&quot
        string result = text.Replace("&quot;", "\"");
        return result;
    }
}
