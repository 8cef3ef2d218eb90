/*
 * Holds the selected index into WeaponLists. SwitchWeapon steps it and wraps, so with two weapons
 * it goes 0, 1, 0. LaunchWeapon clones the selected prefab at this object's world position and
 * rotation.
 */
using UnityEngine;

namespace HWRWeaponSystem
{
	public class WeaponController : MonoBehaviour
	{
		public GameObject[] WeaponLists;
		public int CurrentWeapon;

		public void SwitchWeapon()
		{
			CurrentWeapon = (CurrentWeapon + 1) % WeaponLists.Length;
		}

		public void LaunchWeapon()
		{
			GameObject launched = Instantiate(WeaponLists[CurrentWeapon]);
			launched.transform.position = transform.position;
			launched.transform.eulerAngles = transform.eulerAngles;
		}

		// Sent by TankMover.M134.
		void M134()
		{
			CurrentWeapon = System.Array.FindIndex(WeaponLists, w => w.name == "M134");
		}
	}
}
