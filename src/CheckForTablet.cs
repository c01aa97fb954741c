/*
 * Reads the Android default display's metrics through JNI into public fields at Start; isTablet
 * then works out the screen diagonal in inches and stores 1 or 0 in the static IsTablet, so it
 * must run after Start.
 */
using UnityEngine;

[System.Serializable]
public class CheckForTablet : MonoBehaviour
{
	public float Density = 0;  
	public int DensityDPI = 0;
	
	public int HeightPixels= 0;
	public int WidthPixels= 0;
	
	public float ScaledDensity= 0;
	
	public float XDPI= 0;
	public float YDPI= 0;  
	
	[System.NonSerialized]
	public static int IsTablet = 0;
	
	// Use this for initialization
	void Start () 
	{
		AndroidJavaClass unityPlay = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaClass dispMet = new AndroidJavaClass("android.util.DisplayMetrics");
		AndroidJavaObject dispZ = new AndroidJavaObject("android.util.DisplayMetrics");
		
		AndroidJavaObject currentActivity = unityPlay.GetStatic <AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowServ = currentActivity.Call <AndroidJavaObject>("getWindowManager");       
		AndroidJavaObject display = windowServ.Call <AndroidJavaObject>("getDefaultDisplay");          
		
		// getMetrics fills dispZ in place, so the reads below must follow it.
		display.Call ("getMetrics", dispZ);
		
		
		Density = dispZ.Get<float> ("density");  
		DensityDPI = dispZ.Get<int> ("densityDpi");
		
		HeightPixels = dispZ.Get<int> ("heightPixels");
		WidthPixels = dispZ.Get<int> ("widthPixels");
		
		ScaledDensity = dispZ.Get<float> ("scaledDensity");
		
		XDPI = dispZ.Get<float> ("xdpi");
		YDPI = dispZ.Get<float> ("ydpi");
	}
	
	public void isTablet()
	{
		 // Pixels over DPI gives inches per side; before Start both are 0, giving NaN, so the test
		 // below fails and IsTablet becomes 0.
		 float x = WidthPixels / XDPI;
		 float y = HeightPixels  / YDPI;
	 
		 float screenInches = ( x * x ) + (y * y);
		 screenInches = Mathf.Sqrt (screenInches );
	   
		 // Example: 1080 by 1920 pixels at 400 DPI gives 2.7 and 4.8 inches and a diagonal of
		 // about 5.5, so IsTablet is 1.
		 if( screenInches >5) IsTablet = 1;	
		 else IsTablet = 0;	
	}

}
