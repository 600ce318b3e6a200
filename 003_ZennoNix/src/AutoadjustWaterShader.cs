/*
 * Swaps the shader on MaterialToTweak at startup by device class: the low-end shader for weak
 * devices, and for medium ones only when LowendShaderForMidDevices is set, otherwise the high-end
 * one.
 */
using UnityEngine;

public class AutoadjustWaterShader : MonoBehaviour {

    public Material MaterialToTweak;

    public Shader LowEndShader;
    public Shader HighEndShader;
    public bool LowendShaderForMidDevices = false;

	void Start () {
        if (DeviceProperties.isDeveiceWeak())
        {
            MaterialToTweak.shader = LowEndShader;
        }
        else if (DeviceProperties.isDeveiceMedium() && LowendShaderForMidDevices)
        {
            MaterialToTweak.shader = LowEndShader;            
        }            
        else
        {
            MaterialToTweak.shader = HighEndShader;
        }
	}
}
