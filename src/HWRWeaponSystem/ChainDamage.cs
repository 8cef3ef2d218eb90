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
			
		}

		void OnEnable(){
			// actived is set only after Start's call, so the first enable doesn't run chainDamage
			// twice.
			if (actived) {
				chainDamage ();
			}
		}

	}
}
