/*
 * Spawns ChainObject at up to NumberChain targets tagged with any TargetTag that lie within
 * Distance and ahead, once in Start and again on each later re-enable.
 */
using UnityEngine;

namespace HWRWeaponSystem{
	public class ChainDamage : DamageBase {

		public GameObject ChainObject;

		public int NumberChain = 5;
		public int Distance = 100;
		public float Direction = 0.5f;

		private bool actived;


		void Awake ()
		{
			
		}

		// Use this for initialization
		void Start () {
			chainDamage();

			actived = true;
		}
		
		void chainDamage () {
			int chained = 0;
			foreach (string tag in TargetTag) {
				foreach (GameObject target in GameObject.FindGameObjectsWithTag (tag)) {
					Vector3 direction = target.transform.position - transform.position;
					// The dot of the unit offset and forward is the cosine of their angle, so 0.5
					// admits targets within 60 degrees.
					if (chained < NumberChain && direction.magnitude <= Distance && Vector3.Dot (direction.normalized, transform.forward) >= Direction) {
						Instantiate (ChainObject).transform.position = target.transform.position;
						chained++;
					}
				}
			}
		}

		void OnEnable(){
			if (actived) {
				chainDamage ();
			}
		}

	}
}
