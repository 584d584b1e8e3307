/*
 * Static helper that passes a page id to a Java utility class to open a Facebook page.
 */
using UnityEngine;

namespace RalneVan.Android
{
    public class SdkUtilsAndroid
    {
        public static void OpenFacebookPage(string pageId)
        {
            const string className = "net.ralnevan.androidsdk.common.SdkUtils";
            var o = new AndroidJavaClass(className);
            o.CallStatic("openFacebookPage", pageId);
        }
    }
}
