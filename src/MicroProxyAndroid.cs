/*
 * Forwards each IMicroNative call to a Java object through Unity's Java bridge. The object is
 * created in ClearAlarmAndInit, so that method has to run before the other two.
 */
using RV;
using UnityEngine;

public class MicroProxyAndroid : IMicroNative
{
	AndroidJavaObject microProxy;

	public MicroProxyAndroid()
	{
	}

	public void ClearAlarmAndInit(string microUrl)
	{
		microProxy = new AndroidJavaObject("com.telrenex.microsupport.MicroNative");
		microProxy.Call("ClearAlarmAndInit", microUrl);
	}

	public void OnApplicationGoBackgroundFocus()
	{
		microProxy.Call("OnApplicationGoBackgroundFocus");
	}

	public void CachePackForUpload(string json, bool sendToServer)
	{
		microProxy.Call("CachePackForUpload", json, sendToServer);
	}
}
