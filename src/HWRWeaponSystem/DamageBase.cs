/*
 * Holds the tags a damage may target; the list is empty, not null, until set.
 */
using UnityEngine;

namespace HWRWeaponSystem
{
	public class DamageBase : MonoBehaviour
	{
		public string[] TargetTag = new string[0];
	}
}
