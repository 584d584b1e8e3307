/*
 * Converts values between Java and C#. Dates cross as strings through the Java DateHelper class
 * and Impl.DateHelper, so both sides must agree on one string format. Arrays are unpacked with a
 * per-element converter, and enums are matched by constant name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RalneVan.Android
{
	static class AndroidHelper
	{
		private static AndroidJavaClass _javaDateHelper;
		private static AndroidJavaClass JavaDateHelper
		{
			// The Java class handle is created on first use and then reused from the static field.
			get { return _javaDateHelper ?? (_javaDateHelper = new AndroidJavaClass("net.ralnevan.androidsdk.common.DateHelper")); }
		}

		public static DateTime ConvertDateTime(AndroidJavaObject o)
		{
			var dateString = JavaDateHelper.CallStatic<string>("stringFromDate", o);
			return Impl.DateHelper.DateFromString(dateString);
		}

		public static AndroidJavaObject ConvertDateTime(DateTime date)
		{
			var dateString = Impl.DateHelper.StringFromDate(date);
			return JavaDateHelper.CallStatic<AndroidJavaObject>("dateFromString", dateString);
		}

		public static List<T> ConvertArray<T>(AndroidJavaObject androidArray, Func<AndroidJavaObject, T> converter)
		{
			var nativeObjects = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(androidArray.GetRawObject());
			var list = new List<T>(nativeObjects.Length);
			foreach (var obj in nativeObjects)
			{
				list.Add(converter(obj));
			}
			return list;
		}

		public static T FromAndroidEnum<T>(AndroidJavaObject obj) where T : struct
		{
			var valueString = obj.Call<string>("toString");
			// Case is ignored, so a Java constant such as PURCHASED parses into a C# member named
			// Purchased.
			return (T)Enum.Parse(typeof(T), valueString, true);
		}

		public static AndroidJavaObject ToAndroidEnum<T>(string javatype, T value) where T : struct
		{
			return ToAndroidEnum(new AndroidJavaClass(javatype), value);
		}

		public static AndroidJavaObject ToAndroidEnum<T>(AndroidJavaClass cls, T value) where T : struct
		{
			var enumClass = new AndroidJavaClass("java.lang.Enum");
			// java.lang.Enum.valueOf is case-sensitive, so the C# member name from ToString must
			// equal the Java constant name exactly.
			return enumClass.CallStatic<AndroidJavaObject>("valueOf", cls, value.ToString());
		}
	}
}
