// Stand-in for Unity's bridge to Android Java classes (AndroidJavaClass, AndroidJavaObject).
// The device is not rebuilt: this plain one has no SIM and no mobile network, and its default
// time zone is this machine's.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string method, params object[] args) { return (T)Answer(method); }
		public T CallStatic<T>(string method, params object[] args) { return (T)Answer(method); }
		public T GetStatic<T>(string field) { return (T)Answer(field); }

		object Answer(string member)
		{
			switch (member)
			{
				case "currentActivity": return new AndroidJavaObject("android.app.Activity");
				case "TELEPHONY_SERVICE": return "phone";
				case "getSystemService": return new AndroidJavaObject("android.telephony.TelephonyManager");
				case "getSimCountryIso": case "getNetworkCountryIso": return "";
				case "getPhoneType": return 0;
				case "PHONE_TYPE_CDMA": return 2;
				case "getDefault": return new AndroidJavaObject("java.util.TimeZone");
				case "getID": return TimeZoneInfo.Local.Id;
			}
			throw new InvalidOperationException(className + " has no member " + member);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
