/*
 * Reference screen height for layout ratios; the device is fixed to IPHONE here, so a 1136-pixel
 * screen gives 1136 / 640 = 1.775.
 */
using UnityEngine;

public class DeviceConfig {
	
	private enum Device { IPHONE, IPAD };
	private static Device device = Device.IPHONE;
	
	public static int GetHeight(){
		if(device == Device.IPHONE) return 640;
		else if(device == Device.IPAD) return 768;
		return 640;
	}
	
	public static float GetHightRatio(float screenH){
		return screenH / GetHeight();
	}
	
}
