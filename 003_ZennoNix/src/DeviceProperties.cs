/// <summary>
/// Classifies the device by Unity's GPU name: isDeveiceWeak returns true when graphicsDeviceName
/// contains Adreno together with 200 or 205, or contains PowerVR SGX 530, 535 or 540;
/// isDeveiceMedium returns false.
/// </summary>
public static class DeviceProperties
{
	public static bool isDeveiceWeak()
	{
		if((UnityEngine.SystemInfo.graphicsDeviceName.Contains("Adreno") && UnityEngine.SystemInfo.graphicsDeviceName.Contains("200")) ||
			(UnityEngine.SystemInfo.graphicsDeviceName.Contains("Adreno") && UnityEngine.SystemInfo.graphicsDeviceName.Contains("205")) ||
			UnityEngine.SystemInfo.graphicsDeviceName.Contains("PowerVR SGX 530") ||
			UnityEngine.SystemInfo.graphicsDeviceName.Contains("PowerVR SGX 535") ||
			UnityEngine.SystemInfo.graphicsDeviceName.Contains("PowerVR SGX 540")) return true;
		return false;
	}
	
	public static bool isDeveiceMedium()
	{
		return false;
	}
}
