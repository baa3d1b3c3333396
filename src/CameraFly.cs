/*
 * Fetches a page from a public time service and turns the Unix seconds it carries into a local
 * DateTime.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System;

public class CameraFly : MonoBehaviour
{
    public DateTime GetNetworkTime()
    {
        string url = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2";
        string result=GetWebClient(url);
        // The ten characters after the first '=' are taken as the seconds count.
        string timeStamp = result.Split(new char[] { '=' })[1].Substring(0, 10);

        return GetTime(timeStamp);
    }

    private string GetWebClient(string url)
    {
        string result = string.Empty;
           using WebClient webClient = new WebClient();
        Stream s = webClient.OpenRead(url);
         using StreamReader read = new StreamReader(s, System.Text.Encoding.GetEncoding("utf-8"));
         result = read.ReadToEnd();
         s.Close();
         return result;
    }
    private DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros turns seconds into 100-nanosecond ticks; for example, 1 second
        // becomes 10000000 ticks, which are added to the local-time epoch.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);

    }

   
}
