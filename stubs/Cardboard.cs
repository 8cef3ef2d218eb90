// Stand-in for the Cardboard SDK's VR rig, a device that is not rebuilt here: it holds the flags and messages that the scene reaches.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
	public static Cardboard Controller;
	public bool directRender = true;
	public bool VRModeEnabled = true;

	void Awake()
	{
		Controller = this;
	}

	void vrMODEonOFF()
	{
		VRModeEnabled = !VRModeEnabled;
	}

	void Recenter()
	{
		GetComponentInChildren(typeof(CardboardHead)).transform.localEulerAngles = new Vector3(0, 0, 0);
	}
}

public class CardboardHead : MonoBehaviour
{
	public bool weaponsUp;

	void WeaponON() { weaponsUp = true; }
	void WeaponOFF() { weaponsUp = false; }
}
