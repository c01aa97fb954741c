// Stand-in for the Android device behind Unity's Java bridge: the calls that CheckForTablet makes,
// down to getMetrics, which fills a DisplayMetrics object from the screen the host sets in Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { }

		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

		/// <summary>The activity, its window manager and its display: each call hands on the next object.</summary>
		public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(methodName); }

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "getMetrics") return;
			Dictionary<string, object> metrics = ((AndroidJavaObject)args[0]).fields;
			metrics["widthPixels"] = Screen.width;
			metrics["heightPixels"] = Screen.height;
			metrics["densityDpi"] = (int)Screen.dpi;
			metrics["density"] = metrics["scaledDensity"] = Screen.dpi / 160;
			metrics["xdpi"] = metrics["ydpi"] = Screen.dpi;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
	}
}
