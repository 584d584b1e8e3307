/*
 * Holds a ping result copied from a Java response object: the isOk flag and the getTime value
 * converted by AndroidHelper.ConvertDateTime. A null Java object yields null instead of a
 * response.
 */
using System;
using RalneVan.Reachability;
using UnityEngine;

namespace RalneVan.Android.Reachability
{
    internal class PingResponse : IPingResponse
    {
        private bool Ok { set; get; }
        private DateTime Time { set; get; }

        public static IPingResponse FromAndroidJavaObject(AndroidJavaObject obj)
        {
            if (obj == null) return null;
            PingResponse response = new PingResponse();
            response.Ok = obj.Call<bool>("isOk");
            response.Time = AndroidHelper.ConvertDateTime(obj.Call<AndroidJavaObject>("getTime"));
            return response;
        }
    }
}
